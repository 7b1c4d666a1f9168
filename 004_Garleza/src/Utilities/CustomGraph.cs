/*
 * An abstract base over Graph whose subclasses supply filter creation, graph building and
 * interface queries. Dispose resets the graph first, then disposes the base at most once, and the
 * two events are raised under the instance lock.
 */
namespace Garleza.Utilities 
{
    using System.Runtime.CompilerServices;

    /// <summary>Summary description for CustomGraph.</summary>
    public abstract class CustomGraph : Graph
	{
		private bool bDisposed = false;

        public override void Dispose()
		{
			// This runs before the disposed check, so overrides of ResetGraph must tolerate
			// repeated Dispose calls.
			this.ResetGraph();
			if (!bDisposed) 
			{
				base.Dispose();
				bDisposed = true;
			}
		}

		public virtual void ResetGraph()
		{
		}

        protected abstract void CreateFilters();

        protected abstract void BuildGraph();

        protected abstract void QueryInterfaces();

        public delegate void InitializingEventHandler();

        public virtual event InitializingEventHandler Initializing;

        /// <summary>
        /// Synchronized holds the instance lock for the whole call, so concurrent raises run one
        /// after another.
        /// </summary>
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
        protected virtual void raise_Initializing()
        {
            if (Initializing != null)
            {
                Initializing();
            }
        }

        public delegate void InitializedEventHandler();

        public virtual event InitializedEventHandler Initialized;

        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
        protected virtual void raise_Initialized()
        {
            if (Initialized != null)
            {
                Initialized();
            }
        }
    }
}
