/*
 * Touch zone that both dispatches touches and hit-tests points, and carries an id and its IWindow.
 */
namespace Framework
{
	public interface ITouchZone : ITouchDispatcher, IHitTest
	{
		object id { get; }
		IWindow window { get; }
	}
}
