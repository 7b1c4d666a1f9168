namespace Garleza.Utilities 
{
    using System;

    /// <summary>Summary description for Filter.</summary>
    public partial class Filter : IConnectable, System.IDisposable
	{
		private bool bDisposed=false;
        protected unsafe IBaseFilter* m_pBaseFilter = null;

        public static unsafe implicit operator IBaseFilter* (Filter fltr)
        {
            return fltr.m_pBaseFilter;
        }
        
		/// <summary>
		/// Gives the filter's interface pointer as an IntPtr so it can be handed to code that takes
		/// an untyped pointer. The pointer comes back null when no filter is held.
		/// </summary>
		public unsafe IntPtr GetIUnknown
		{
			get
			{
				IntPtr pIUnknown=new IntPtr();
				void* pPtr=(void*)(IUnknown*)(m_pBaseFilter);
				pIUnknown=new IntPtr(pPtr);
				return pIUnknown;
			}
		}

		/// <summary>A filter that holds no native filter yet.</summary>
		public Filter()
		{
		}

		/// <summary>Creates the filter registered under the class id.</summary>
		public Filter(ref Guid clsid)
		{
			unsafe
			{
				int hr = DirectShowNative.Com.CoCreateInstance(clsid, out m_pBaseFilter);
				if (hr < 0)
					throw new ApplicationException(String.Format(
						"ERROR: Filter can not be constructed.\n Error code is 0x{0:X}", hr));
			}
		}

		internal unsafe Filter(IBaseFilter* filter)
		{
			m_pBaseFilter = filter;
		}

		public unsafe string Name
		{
			get { return m_pBaseFilter->QueryFilterName(); }
		}

		/// <summary>The graph the filter was added to, or null.</summary>
		public unsafe Graph OwnerGraph
		{
			get
			{
				IGraphBuilder* graph = m_pBaseFilter->QueryFilterGraph();
				return graph == null ? null : new Graph(graph);
			}
		}

		public System.Collections.ArrayList GetPinList()
		{
			System.Collections.ArrayList pinList = new System.Collections.ArrayList();
			unsafe
			{
				foreach (IPin* pin in m_pBaseFilter->EnumPins())
					pinList.Add(new Pin(pin));
			}
			return pinList;
		}

		public override System.Collections.ArrayList GetInputPinList()
		{
			return GetPinList(Pin.tPinDirection.InputPin);
		}

		public override System.Collections.ArrayList GetOutputPinList()
		{
			return GetPinList(Pin.tPinDirection.OutputPin);
		}

		System.Collections.ArrayList GetPinList(Pin.tPinDirection direction)
		{
			System.Collections.ArrayList pinList = new System.Collections.ArrayList();
			foreach (Pin pin in GetPinList())
			{
				if (pin.Direction == direction)
					pinList.Add(pin);
			}
			return pinList;
		}

		public virtual void Dispose()
		{
			unsafe
			{
				if (!bDisposed)
				{
					m_pBaseFilter = null;
					bDisposed = true;
				}
			}
		}
	}
}
