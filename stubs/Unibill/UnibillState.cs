// Stand-in for the Unibill plugin's UnibillState: the result Unibiller.onBillerReady hands on.
public enum UnibillState
{
	SUCCESS,
}
