/*
 * The root window transform registers itself as Window.stage, wraps the "_root" scene object and
 * places it at BillCamera.wLB in x and z.
 */
using UnityEngine;

namespace Framework
{
	public class WndTransformStage : WndTransform
	{
		public WndTransformStage(IWindow _stage) : base(null, "stage", -1)
		{
			Window.stage = this;
			window = _stage;
			transform = GameObject.Find("_root").transform;
			transform.position = new Vector3(BillCamera.wLB.x, -75, BillCamera.wLB.z);
			createStaticChilds();
		}

		public override bool isOnStage
		{get{return true;}}
	}
}
