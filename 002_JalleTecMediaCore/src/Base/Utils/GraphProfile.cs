using System;
using System.Collections.Generic;
using System.Xml;

namespace JalleTec.Media.Core.Base.Utils
{
    /// <summary>
    /// A graph read from an XML profile:
    /// &lt;GraphProfile&gt;&lt;Filter Id="" Name="" Guid=""&gt;&lt;Param Guid="" Value="" Name=""/&gt;
    /// &lt;Connection DownStream="" SourcePin="0" SinkPin="0"/&gt;&lt;/Filter&gt;...&lt;/GraphProfile&gt;
    /// </summary>
    public class GraphProfile
    {
        public GraphProfile(string file)
        {
            File = file;
            FilterItems = new List<FilterItem>();
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(file);
            foreach (XmlElement f in doc.DocumentElement.SelectNodes("Filter"))
            {
                var item = new FilterItem(f.GetAttribute("Name"), new Guid(f.GetAttribute("Guid")));
                if (f.HasAttribute("Id"))
                {
                    item.Id = f.GetAttribute("Id");
                }
                foreach (XmlElement p in f.SelectNodes("Param"))
                {
                    item.Params.Add(new FilterParam(new Guid(p.GetAttribute("Guid")), p.GetAttribute("Value"), p.GetAttribute("Name")));
                }
                foreach (XmlElement c in f.SelectNodes("Connection"))
                {
                    item.DownStreamConnectionList.Add(new DownStreamConnection(c.GetAttribute("DownStream"),
                        int.Parse(c.GetAttribute("SourcePin")), int.Parse(c.GetAttribute("SinkPin"))));
                }
                FilterItems.Add(item);
            }
        }

        public string File { get; private set; }

        public List<FilterItem> FilterItems { get; private set; }

        public List<FilterItem> GetEndFilters()
        {
            return FilterItem.GetEndFilterItems(FilterItems);
        }
    }
}
