/*
 * Holds no fields or behaviour, and its constructor is empty.
 */
using Framework;
using Framework.Tweener;

namespace GuiView
{
	public class AiSwapWnd {
	
	public AiSwapWnd()
	{
		
	}
	
}
}
