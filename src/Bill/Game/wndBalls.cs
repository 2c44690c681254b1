/*
 * Window that keeps the balls on the table, keyed by the ball id string carried in the commands.
 * It creates, moves, looks up and removes balls as those commands arrive. Each ball is a prefab
 * with a child sphere named "b0"; the sphere's prefab and texture depend on the ball set currently
 * selected in GameProps. Moving a ball also turns the sphere to look like rolling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Bill.Game;
using Framework;

namespace Bill.Game
{
public class WndBalls : Window {

	/// <summary>
	/// Holds the most recently constructed window.
	/// </summary>
	private static WndBalls singleton = null;

	private Dictionary<String, GameBall> ballsOnTable = new Dictionary<String, GameBall>();

	//--------------------------------------------------------------

	public WndBalls(uint _z) : base(0, _z) {

		singleton = this;

		FW.addCmdListener<CmdIBallAdd>(onCmdIBallAdd);
		FW.addCmdListener<CmdIBallSetPos>(onCmdIBallSetPos);
		FW.addCmdListener<CmdIBallDel>(onCmdIBallDel);
		FW.addCmdListener<CmdIBallGet>(onCmdIBallGet);
		FW.addCmdListener<CmdIBallsEmpty>(onCmdIBallsEmpty);
	}

	//--------------------------------------------------------------
	// public / interface
  
	static public WndBalls get() {
		return singleton;
	}

	public GameObject createBall(string _ballID)
	{
		// Throws if the id is not a number from 0 to 255.
		byte ballId = Convert.ToByte(_ballID);

		GameObject b0 = (GameObject) GameObject.Instantiate(BillCamera.get().prefabBall);

		GameObject go; 
		// A ball set must already be selected, so GameProps has to be constructed first.
		int ballsSetID = GameProps.getSelectedByType(GamePropertyType.BALLS).getID();
		switch(ballsSetID)
		{
		case 0: 
			// Ball 0 uses the "w" variant prefab of its set; set ids 3 and above share the default
			// prefabs.
			go = (ballId == 0) ? 
				GameObject.Instantiate(BillCamera.get().prefabBallSphere0w) as GameObject:
				GameObject.Instantiate(BillCamera.get().prefabBallSphere0) as GameObject;
			break;
		case 1: 
			go = (ballId == 0) ? 
				GameObject.Instantiate(BillCamera.get().prefabBallSphere1w) as GameObject:
				GameObject.Instantiate(BillCamera.get().prefabBallSphere1) as GameObject;
			break;
		case 2: 
			go = (ballId == 0) ? 
				GameObject.Instantiate(BillCamera.get().prefabBallSphere2w) as GameObject:
				GameObject.Instantiate(BillCamera.get().prefabBallSphere2) as GameObject;
			break;
		default :
			go = (ballId == 0) ? 
				GameObject.Instantiate(BillCamera.get().prefabBallSphere3w) as GameObject:
				GameObject.Instantiate(BillCamera.get().prefabBallSphere3) as GameObject;

			break;
		} 


		go.transform.parent = b0.transform;
		// The sphere is named "b0" so it can be found by name here and in setBallPos; the outer
		// object is later renamed "b" plus the id.
		go.name = "b0";

		// A result of -1 keeps the prefab's own material.
		int textureId = getTextureById(ballsSetID, ballId);
		if (-1 != textureId)
		{
			Transform t;
			if (null != (t = b0.transform.Find("b0"))) 
			{
				// For set 1 and ball 5 the texture id is 1 + 5 % 3 = 3, loading
				// "materials/balls/Set1/pallina3".
				t.gameObject.renderer.material.mainTexture = Resources.Load(
					"materials/balls/Set" + ballsSetID.ToString() + "/pallina" + textureId.ToString()
					) as Texture;
			}
		}

		return b0;
	}

	//--------------------------------------------------------------
	// event listeners

	private void onCmdIBallAdd(CmdIBallAdd c) {
		// A repeated add for an id already on the table is ignored.
		if (ballsOnTable.ContainsKey(c.getBallID())) return;

		GameObject ball = createBall(c.getBallID());
		ball.name = "b" + c.getBallID();
		ball.transform.parent = (trnsfrm as GuiTransform).transform;
		ball.transform.localScale = Vector3.one;
		ball.transform.localPosition = Vector3.zero;

		GameBall gameBall= new GameBall(ball);
		ballsOnTable.Add(c.getBallID(), gameBall);

		if ("0" == c.getBallID())
		{
			// Ball "0" is lifted 20 units above the others.
			ball.transform.Translate(Vector3.up * 20);
		}
	}

	public void setBallPos(GameObject _ball, float _xg, float _yg)
	{
		float x = BillCamera.gx2wx(_xg);
		float z = BillCamera.gy2wz(_yg);

		//delta world x & z
		float dwx = x - _ball.transform.position.x;
		float dwz = z - _ball.transform.position.z;

		// Degrees of turn per world unit moved: rolling a distance d on radius R turns d/R
		// radians, that is d·180/(πR) degrees, with the radius scaled to world units.
		float r = 180.0f / (float) (Math.PI * BillCamera.SCALE() * Phys.PhysWorld.BALL_RADIUS);
		// Movement along +z turns the sphere about +x and movement along +x turns it about −z.
		_ball.transform.Find("b0").Rotate(new Vector3(dwz * r, 0, - dwx * r), Space.World);
		// Height is kept; only x and z follow the game position.
		_ball.transform.position = new Vector3(x, _ball.transform.position.y, z);
	}

	private void onCmdIBallSetPos(CmdIBallSetPos c) {
		if (!ballsOnTable.ContainsKey(c.ballID)) return;

		GameBall gameBall = ballsOnTable[c.ballID];
		setBallPos(gameBall.getGameObject(), c.getXGame(), c.getYGame());
	}

	private void onCmdIBallGet(CmdIBallGet c) {
		// Returns the ball through the command's field; an id not on the table throws
		// KeyNotFoundException.
		c.ball = ballsOnTable[c.ballID];
	}

	private void onCmdIBallDel(CmdIBallDel c) {
		if (!ballsOnTable.ContainsKey(c.getBallID())) return;

		GameBall gameBall = ballsOnTable[c.getBallID()];
		// Removed before destruction so later commands for this id are ignored.
		ballsOnTable.Remove(c.getBallID());

		if (c.getIsAnimatedDel())
		{
			gameBall.destroyAnim(c.getBallDeltaGx(), c.getBallDeltaGy());
		}
		else
		{
			gameBall.destroy(null);
		}
	}

	private void onCmdIBallsEmpty(CmdIBallsEmpty c) {
		foreach(KeyValuePair<String, GameBall> o in ballsOnTable)
		{
			o.Value.destroy(null);
		}

		// Cleared after the loop, since changing the dictionary inside foreach would throw.
		ballsOnTable.Clear();
	}

	/// <summary>
	/// Ball 0 maps to texture 0 and ball 8 to 8. For balls 1–7, sets 0 and 2 use the ball's own
	/// number, set 3 uses 1, and other sets use 1 + id % 3, giving 1–3. For balls 9 and up, sets 0
	/// and 2 cycle through 9–15, set 3 uses 4, and other sets use 4 + id % 3, so set 1 and ball 12
	/// give 4. Only a negative id reaches -1.
	/// </summary>
	private static int getTextureById(int _ballsSetID, int ballID)
	{
		if (0 == ballID)
		{
			return 0;
		}
		else if (8 == ballID)
		{
			return 8;
		}
		else if (1 <= ballID && 7 >= ballID)
		{
			if (0 == _ballsSetID || 2 == _ballsSetID)
			{
				return ballID;
			}
			else if (3 == _ballsSetID)
			{
				return 1;
			}
			else
				return 1 + (ballID % 3);
		}
		else if (9 <= ballID)
		{	
			if (0 == _ballsSetID || 2 == _ballsSetID)
			{
				return 9 + (ballID - 9) % 7;
			}
			else if (3 == _ballsSetID)
			{
				return 4;
			}
			else
			return 4 + (ballID % 3);
		}
		return -1;
	}

}

}
