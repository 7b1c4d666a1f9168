using Garleza.Utilities;

namespace Garleza.Helpers.Demultiplexers
{
	/// <summary>
	/// Adds nothing to Demuxer and inherits all its behaviour.
	/// </summary>
	public class PullDemuxer : Demuxer
	{
	}
}
