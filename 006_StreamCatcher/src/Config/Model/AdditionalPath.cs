using System;

namespace StreamCatcher.Config.Model
{
    /// <summary>
    /// Dieses Objekt enthält einen zusätzlichen Pfad. AdditionalPath kann aktiv mit der Property Active geschaltet
    /// werden.
    /// </summary>
    public class AdditionalPath
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public AdditionalPath()
        {

        }

        /// <summary>
        /// Active = true, wenn dieser Pfad aktiv ist.
        /// </summary>
        public bool Active { get; set; }
        
        /// <summary>
        /// Der Pfad selbst.
        /// </summary>
        public String Path { get; set; }
    }
}
