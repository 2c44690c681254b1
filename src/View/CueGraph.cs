/*
 * Sends the cue's display commands for attaching, angle and tension, and plays the shot. shootAnim
 * tweens the tension from the last set force down to 0 with a duration of 0.1. When the tween
 * ends, onHitTime performs the hit in the physics world and signals the end of the turn.
 */
using System;
using UnityEngine;
using Phys;
using Framework;
using Game;
using Bill.Game;
using Interaction;
using Shared;
using Framework.Tweener;

namespace View
{
	public class CueGraph
	{
		private PhysWorld world;
		/// <summary>
		/// Force from the last setForce call; the shot animation starts from this value.
		/// </summary>
		private float lastForce;
		
		public CueGraph(PhysWorld _world)
		{
			world = _world;
		}
		
		public void destroy()
		{
			// The running shot tween is removed before the world reference is cleared, because its
			// end callback uses world.
			Tweener.removeTween(setPos1d);
			world = null;
			setRotation(0);
		}
		
		public void attach(MyVector2D _pos)
		{
			FW.dispatchCmd(CmdCueAttachBall.init(_pos.x, _pos.y));
		}

		public void setRotation(float _ang)
		{
			FW.dispatchCmd(CmdCueAngleChanged.init(_ang));
		}
		
		public void setForce(float _force)
		{
			lastForce = _force;
			// Tension is the force divided by 1700, the same scale that setPos1d uses.
			FW.dispatchCmd(CmdCueTensionChanged.init(_force/1700f));
		}
		
		//анимация + удар:
		public void shootAnim(EventCtrlShoot _ev)
		{
			Tweener.addTween(new TweenParams(lastForce, 0, 0.1f, Framework.Tweener.Transition.Type.LINEAR, setPos1d, null, onHitTime, _ev));
		}
		
		//анимация кия
		private void setPos1d(float _val, object _params = null)
		{
			FW.dispatchCmd(CmdCueTensionChanged.init(_val/1700f));
		}
		
		//завершилась анимация кия - удар шарика
		private void onHitTime(object _params = null)
		{
			EventCtrlShoot evShoot = _params as EventCtrlShoot;
			// Spin offsets are scaled by 2.2, the same factor ShootAi applies to its spin vector.
			world.doHit(evShoot.id, evShoot.angle, evShoot.force, new MyVector2D(evShoot.dx*2.2f, evShoot.dy*2.2f), FW.getTimeSecs());
			FW.dispatchCmd(CmdNTurnEnds.init(true));
		}
	}
}
