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
    }
}
