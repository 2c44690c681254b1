/*
 * Supplies the Gameplus base with its six callback client objects, among them the auth,
 * multiplayer and misc clients defined under Game.
 */
using UnityEngine;
using com.renvoto.gameplus;
using Game;
using Framework;
using Bill.Game;
using Bill.Game.Tour.impl;

public class GameGooglePlayClient2 : Gameplus
{
	override public IGpClient[] clients()
	{
		return new IGpClient[] {
			new MyGpAuthClient(),
			new MyAchiClient(),
			new TourGpLeadClient(),
			new GpMpClient(),
			new MyMiscClient(),
			new BillingGame(),
		};
	}
}
