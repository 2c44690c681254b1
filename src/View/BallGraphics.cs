/*
 * Passes physics ball events on to the view as commands. Creating a ball adds it, position updates
 * move it, and a ball going into a pocket during a real hit is moved to its final position and
 * then deleted with a direction toward that pocket. destroy unsubscribes and empties the view's
 * balls.
 */
using Phys;
using Framework;

namespace View
{
	public class BallGraphics
	{
		private PhysWorld world;

		public BallGraphics(PhysWorld _world)
		{
			world = _world;
			world.addEventListener<EventBallPosition>(onBallPosition);
			world.addEventListener<EventBallInside>(onBallInside);
			world.addEventListener<EventBallCreated>(onBallCreated);
		}
		
		public void destroy()
		{
			world.removeEventListener<EventBallPosition>(onBallPosition);
			world.removeEventListener<EventBallInside>(onBallInside);
			world.removeEventListener<EventBallCreated>(onBallCreated);
			FW.dispatchCmd(CmdIBallsEmpty.init());
		}
	
		void onBallPosition(EventBallPosition _ev)
		{
			// Ball ids are sent to the view as strings.
			string id = _ev.id.ToString();
			FW.dispatchCmd(CmdIBallSetPos.init(id, _ev.x, _ev.y));
		}

		void onBallInside(EventBallInside _ev)
		{
			// Only the hit state counts, so pocket events from other states, such as AI trials,
			// leave the view unchanged.
			if (_ev.state == PhysState.PHYS_STATE_HIT)
			{
				FW.dispatchCmd(CmdIBallSetPos.init(_ev.id.ToString(), _ev.posX, _ev.posY));
				float dx = 0;
				float dy = 0;
				// Pocket ids other than p1 to p6 leave both offsets at 0.
				switch (_ev.id2)
				{
					// top left:
					case "p1":
						dx = -1;
						dy = -1;
						break;
							
					// top center:
					case "p2":
						dx = 0;
						dy = -1;
						break;
						
					// top right
					case "p3":
						dx = 1;
						dy = -1;
						break;
						
					// bottom right:
					case "p4":
						dx = 1;
						dy = 1;
						break;
						
					// bottom center:
					case "p5":
						dx = 0;
						dy = 1;
						break;
						
					// bottom left:
					case "p6":
						dx = -1;
						dy = 1;
						break;
				}
				FW.dispatchCmd(CmdIBallDel.init(_ev.id.ToString(), dx, dy));
			}
		}

		void onBallCreated(EventBallCreated _ev)
		{
			FW.dispatchCmd(CmdIBallAdd.init(_ev.id.ToString()));
		}
	}
}
