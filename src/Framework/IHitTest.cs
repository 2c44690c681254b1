/*
 * Tests a screen-space point for a hit and lets the owner dispose of the tester through destroy.
 */
namespace Framework
{
    public interface IHitTest
    {
		bool hitTest(float _xScr, float _yScr);
		void destroy();
    }
}
