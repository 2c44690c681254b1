using com.renvoto.gameplus;
using Framework;
using Test;

namespace Game
{	
	public class MyMiscClient : GpMiscClient
	{
		override public void onAppGoesToBackground()
		{
		}
		
		/**
		   Notifies the application it just went back to foreground.
		 */
		override public void onAppReturnsToForeground()
		{
		}
	}
}
