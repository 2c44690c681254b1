/*
 * Single hook onAddedToStage, the counterpart of IRemovedFromStage.onRemovedFromStage.
 */
namespace Framework
{
    public interface IAddedToStage
    {
        void onAddedToStage();
    }
}
