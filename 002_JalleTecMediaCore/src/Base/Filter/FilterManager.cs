using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.Utils;
using JalleTec.Media.Core.Base.Utils;

namespace JalleTec.Media.Core.Base.Filter
{
    public delegate void SyncCallDelegate();

    /// <summary>Where the program keeps filters of its own that are not registered with the system.</summary>
    public class FilterLocator
    {
        public FilterLocator(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; private set; }
    }

    /// <summary>Creates DirectShow filters by class id and configures them from filter parameters.</summary>
    public class FilterManager
    {
        /// <summary>The parameters that carry the file a sink writes to.</summary>
        private static readonly Guid[] FileNameParams =
        {
            new Guid("55627137-036f-49f0-a7f3-80542a0f0d7e"), new Guid("4ca841f6-9677-4d23-b0bc-d033bb96d8a4")
        };

        private static readonly Guid VMR7 = new Guid("b87beb7b-8d29-423f-ae4d-6582c10175ac");
        private static readonly Guid VMR9 = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");

        private static FilterManager mInstance;

        private FilterManager()
        {
        }

        public static FilterManager GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new FilterManager();
            }
            return mInstance;
        }

        public FilterLocator FilterLocator { get; set; }

        public IBaseFilter CreateFilter(FilterItem item)
        {
            // Parameters are applied inside CreateMCFilter first, and the configurator runs last.
            IBaseFilter filter = CreateMCFilter(item.Guid, item.Params);
            if (item.Configurator != null)
            {
                item.Configurator.Configure(filter);
            }
            return filter;
        }

        public IBaseFilter CreateMCFilter(Guid clsid, List<FilterParam> parameters)
        {
            // The filter is created through a throwaway graph and removed again, so the caller
            // gets a filter in no graph, free to be added under its own name.
            IGraphBuilder scratch = (IGraphBuilder)new FilterGraph();
            IBaseFilter filter = FilterGraphTools.AddFilterFromClsid(scratch, clsid, clsid.ToString());
            scratch.RemoveFilter(filter);
            ConfigureMCFilter(filter, parameters);
            return filter;
        }

        public void ConfigureMCFilter(IBaseFilter filter, List<FilterParam> parameters)
        {
            // A null list leaves the filter unchanged.
            if (parameters == null)
            {
                return;
            }
            foreach (FilterParam p in parameters)
            {
                // Only the file-name parameters are applied, and only to filters that implement
                // IFileSinkFilter; all other parameters are skipped.
                if (Array.IndexOf(FileNameParams, p.Guid) >= 0 && filter is IFileSinkFilter)
                {
                    DsUtils.CheckHR(((IFileSinkFilter)filter).SetFileName(p.Value, null));
                }
            }
        }

        public void ConfigureAviMux(ref IBaseFilter mux, List<FilterParam> parameters)
        {
            ConfigureMCFilter(mux, parameters);
        }

        public IBaseFilter CreateVMR7(Control owner, bool windowless)
        {
            // Created like any other filter by class id, with no parameters.
            return CreateMCFilter(VMR7, null);
        }

        public IBaseFilter CreateVMR9(Control owner, bool windowless)
        {
            return CreateMCFilter(VMR9, null);
        }
    }
}
