namespace Garleza.Utilities 
{
    using System;
    using System.Threading;
    
    /// <summary>
    /// Summary description for Graph.
    /// </summary>
    public partial class Graph : System.IDisposable
    {
        #region Private Member Variables
        
        private bool bDisposed = false;
        private unsafe IGraphBuilder* m_pGraph = null;
        protected MediaSeeking m_pMediaSeeking = null;
        protected MediaControl m_pMediaControl = null;
        protected MediaEvent m_pMediaEvent = null;
        
        #endregion

        #region Conversion operators
        
        public static unsafe implicit operator IGraphBuilder* (Graph graph)
        {
            return graph.m_pGraph;
        }

        public static MediaSeeking op_MediaSeeking(Graph graph)
        {
            return graph.m_pMediaSeeking;
        }

        public static MediaControl op_MediaControl(Graph graph)
        {
            return graph.m_pMediaControl;
        }

        public static MediaEvent op_MediaEvent(Graph graph)
        {
            return graph.m_pMediaEvent;
        }

        public MediaSeeking ToMediaSeeking()
        {
            return Graph.op_MediaSeeking(this);
        }

        public MediaControl ToMediaControl()
        {
            return Graph.op_MediaControl(this);
        }

        public MediaEvent ToMediaEvent()
        {
            return Graph.op_MediaEvent(this);
        }
        
        #endregion

        #region Public Methods (3)

        /// <returns>tGraphState.graphNone - if <c>MediaControl</c> not initialized</returns>
        public tGraphState GetGraphState(int timeout)
        {
            unsafe
            {
                // Without a media control the graph counts as not built, and graphNone is returned
                // rather than an exception.
                if (m_pMediaControl == null)
                {
                    return tGraphState.graphNone;
                }

                return m_pMediaControl.GetState(timeout);
            }
        }

        public virtual void RemoveDisconnectedFilters(
            )
        {
            unsafe
            {
                System.Collections.ArrayList arrFilters = null;
                System.Collections.ArrayList arrPins = null;
                Filter pFilter = null;
                Pin pPin = null;

                arrFilters = new System.Collections.ArrayList();
                GetFilterList(arrFilters);

                // Each filter whose pins are all unconnected is removed from the graph; a filter
                // with no pins at all is kept, since the empty check skips it.
                for(int i = 0; i < arrFilters.Count; ++i)
                {
                    pFilter = (arrFilters[i] as Filter);
                    arrPins = pFilter.GetPinList();

                    // A filter without pins would otherwise reach the removal step, because j
                    // equals Count when Count is zero.
                    if (arrPins.Count <= 0)
                    {
                        continue;
                    }

                    int j;
                    for(j = 0; j < arrPins.Count; ++j)
                    {
                        pPin = (arrPins[j] as Pin);
                        if (pPin.IsConnected)
                            break;
                    }
                    
                    //There are no connected pins found
                    if (j == arrPins.Count)
                    {
                        RemoveFilter(pFilter);
                    }
                }
            }
        }

        /// <summary>Waits for GraphBuilder 'operation completed' signal</summary>
        public virtual void WaitForOperationCompleted()
        {
            unsafe
            {
                // Polls until the graph leaves the intermediate state, checking every 100 ms with
                // a 100 ms state timeout, so each round can take up to about 200 ms. There is no
                // overall limit, and m_pMediaControl must already be set.
                while (m_pMediaControl.GetState(100) == tGraphState.graphIntermediate)
                    Thread.Sleep(100);
            }
        }

        #endregion

        #region Graph building

        /// <summary>Creates a filter graph manager with its control, event and seeking interfaces.</summary>
        public Graph()
        {
            unsafe
            {
                IGraphBuilder* graph;
                int hr = DirectShowNative.Com.CoCreateInstance(DirectShowNative.Com.CLSID_FilterGraph, out graph);
                if (hr < 0)
                    throw new ApplicationException(String.Format(
                        "ERROR: Graph can not be constructed.\n Error code is 0x{0:X}", hr));
                Attach(graph);
            }
        }

        /// <summary>Wraps a graph that exists already, such as the one a filter belongs to.</summary>
        internal unsafe Graph(IGraphBuilder* graph)
        {
            Attach(graph);
        }

        unsafe void Attach(IGraphBuilder* graph)
        {
            m_pGraph = graph;
            m_pMediaControl = new MediaControl(graph);
            m_pMediaEvent = new MediaEvent(graph);
            m_pMediaSeeking = new MediaSeeking(graph);
        }

        public virtual void Dispose()
        {
            unsafe
            {
                if (!bDisposed)
                {
                    m_pMediaSeeking.Dispose();
                    m_pMediaEvent.Dispose();
                    m_pMediaControl.Dispose();
                    m_pGraph = null;
                    bDisposed = true;
                }
            }
        }

        /// <summary>Adds the filter under the given name; throws when the graph refuses it.</summary>
        public void AddFilter(Filter filter, string name)
        {
            unsafe
            {
                int hr = m_pGraph->AddFilter(filter, name);
                if (hr < 0)
                    throw new ApplicationException(String.Format(
                        "ERROR: Filter can not be added to the graph.\n Error code is 0x{0:X}", hr));
            }
        }

        public void RemoveFilter(Filter filter)
        {
            unsafe
            {
                m_pGraph->RemoveFilter(filter);
            }
        }

        /// <summary>Adds a wrapper of each filter in the graph to the list.</summary>
        public void GetFilterList(System.Collections.ArrayList filterList)
        {
            unsafe
            {
                foreach (IBaseFilter* filter in m_pGraph->EnumFilters())
                    filterList.Add(new Filter(filter));
            }
        }

        /// <summary>Breaks the pin's link, on both of its ends.</summary>
        public void Disconnect(Pin pin)
        {
            unsafe
            {
                Pin connectedPin = pin.GetConnectedPin();
                m_pGraph->Disconnect(pin);
                if (connectedPin != null)
                    m_pGraph->Disconnect(connectedPin);
            }
        }

        /// <summary>
        /// Sets from when to when the filter's pins of the category (and of the major type, unless
        /// it is empty) deliver; returns the HRESULT.
        /// </summary>
        protected int ControlStream(ref Guid category, ref Guid type, Filter filter, long start, long stop)
        {
            unsafe
            {
                Garleza.Capture.Native.ICaptureGraphBuilder2* builder;
                int hr = DirectShowNative.Com.CoCreateInstance(DirectShowNative.Com.CLSID_CaptureGraphBuilder2, out builder);
                if (hr >= 0)
                    hr = builder->SetFiltergraph(m_pGraph);
                if (hr >= 0)
                    hr = builder->ControlStream(category, type, filter, &start, &stop, 0, 0);
                return hr;
            }
        }

        #endregion
    }
}
