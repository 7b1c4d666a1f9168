namespace Garleza.Helpers
{
	using Garleza.Utilities;

	/// <summary>
	/// Base class for sink filters (not renderers)
	/// </summary>
	public class SinkFilter : Filter
	{
	}
}
