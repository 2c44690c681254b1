/*
 * List item that can be asked to redraw itself through onRedraw.
 */
namespace Framework
{
    public interface IRedrawableListItem
    {
        void onRedraw();
    }
}
