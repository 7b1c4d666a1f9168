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
	}
}
