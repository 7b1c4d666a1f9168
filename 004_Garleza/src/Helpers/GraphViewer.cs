/*
 * Holds a native viewer pointer and a flags enum of viewer modes whose values are separate,
 * combinable bits.
 */
using System;


namespace Garleza.Helpers
{
    public class GraphViewer
    {
        unsafe IElGView * m_pElGView = null;

        [FlagsAttribute]
        public enum tGraphViewerModes {
            NoEdit = 0,
            Edit = 1,

            OnOwner = 2,
            Menu = 4,
            ToolBar = 8,
            SeekBar = 16,
            StatusBar = 32,
        }
    }
}
