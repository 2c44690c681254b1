/*
 * Base for GUI elements: an enable switch plus read access to the element's IGuiTransform.
 */
namespace Framework 
{
	public interface IGuiElement
	{
		bool enabled {get;set;}
		IGuiTransform trnsfrm {get;}
	}
}
