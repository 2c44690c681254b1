/*
 * Single hook onRemovedFromStage, paired with IAddedToStage.onAddedToStage.
 */
namespace Framework
{
    public interface IRemovedFromStage
    {
        void onRemovedFromStage();
    }
}
