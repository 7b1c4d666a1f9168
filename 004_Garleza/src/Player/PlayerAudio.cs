using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Garleza.Utilities;
using Garleza.Utilities.Exceptions;

namespace Garleza.Player 
{
	/// <summary>
	/// Предоставляет средства для работу со звуковым потоком.
	/// </summary>
	[Description("PlayerAudio")]
	public class PlayerAudio : Component 
	{
        /// <summary>
        /// Holds the reverse of Mute: true means the sound is off.
        /// </summary>
        private bool muteOff;
        private int currentVolume;
        
		private unsafe IBasicAudio * basicAudio;

        /// <summary>
        /// Имеет значение истина, если поток не выключен.
        /// </summary>
		public bool Mute 
		{
			// Returns true when the sound is not switched off.
			[return: MarshalAs(UnmanagedType.U1)]
			get {return !muteOff;}
		}
	}
}
