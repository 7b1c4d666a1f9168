using Microsoft.VisualC;

namespace Garleza.Utilities
{
	/// <summary>
	/// A PayloadType enumeration indicates to which DirectShow stream type belongs current multiplexing filter or 
	/// demultiplexing pin.
	/// </summary>
	public enum PayloadType
	{
		/// <summary>
		/// The unknown value 0x999 sits far from the sequential values starting at 0, so it never
		/// clashes with a real payload type.
		/// </summary>
		payload_UNKNOWN = 0x999,
		payload_MP1S = 0,
		payload_MP2P,
		payload_MP2T
	}
	
	/// <summary>
	/// A TransportType enumeration indicates transport protocol currently used by filter.
	/// </summary>
	public enum TransportType
	{
		/// <summary>
		/// As for payload types, the unknown value 0x999 is kept clear of the sequential transport
		/// values.
		/// </summary>
		transport_UNKNOWN = 0x999,
		transport_UDP = 0,
		transport_RTP,
		transport_TCP,
		transport_TCP_rtp,
	}
}
