/*
 * Lobby helpers. PropRestriction maps a location, mode and complexity to property requirements,
 * and reports the first requirement the player's owned or selected properties fail.
 * TimeRestriction counts completed games of one mode and reads the tournament countdown. ShopBut
 * shows the total property rating and opens the shop. QuestProgress draws a mode button with a
 * progress bar and star marks. EventButPressed carries the pressed button's id from dialogs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Bill.Game;
using Framework;
using Game;
using Shared;
using UnityEngine;

namespace GuiView
{
	//-------------------------------------------------------------------
	public class PropRestriction
	{
		/// <summary>
		/// Keys are ids built as 100*location + 10*mode + complexity; each RestDesc sets one
		/// requirement and leaves the rest at -1.
		/// </summary>
		private Hashtable rest= new Hashtable();

		public PropRestriction() {
			rest[101]= new RestDesc().initHelp(4);
			rest[102]= new RestDesc().initHelp(6);
			rest[200]= new RestDesc().initSpin(2);
			rest[201]= new RestDesc().initSpin(4);
			rest[202]= new RestDesc().initSpin(6);
			rest[300]= new RestDesc().initForce(2);
			rest[301]= new RestDesc().initForce(4);
			rest[302]= new RestDesc().initForce(6);
			rest[400]= new RestDesc().initSpin(2);
			rest[401]= new RestDesc().initSpin(4);
			rest[402]= new RestDesc().initSpin(6);
			rest[241]= new RestDesc().initBalls(2);
			rest[242]= new RestDesc().initBalls(3);
			rest[340]= new RestDesc().initBalls(4);
			rest[341]= new RestDesc().initBalls(6);
			rest[342]= new RestDesc().initBalls(6);
			rest[440]= new RestDesc().initForce(2);
			rest[441]= new RestDesc().initForce(4);
			rest[442]= new RestDesc().initForce(6);
			rest[351]= new RestDesc().initTable(3);
			rest[352]= new RestDesc().initTable(4);
			rest[450]= new RestDesc().initTable(1);
			rest[451]= new RestDesc().initTable(3);
			rest[452]= new RestDesc().initTable(5);
			rest[130]= new RestDesc().initTotal(7);
			rest[230]= new RestDesc().initTotal(18);
			rest[330]= new RestDesc().initTotal(34);
			rest[430]= new RestDesc().initTotal(50);
		}
		/// <summary>
		/// True when any owned property of the type reaches the rating; no owned properties gives
		/// false.
		/// </summary>
		private bool checkRatingEnought(int _rate, GamePropertyType _type) {
			IEnumerable<GameProperty> prop= GameProps.getOwnedProps(_type);
			foreach(GameProperty prop0 in prop)
				if(prop0.getRating()>=_rate)
					return true;
			return false;
		}
		/// <summary>
		/// A single owned cue must meet all three thresholds at once.
		/// </summary>
		private bool checkCueParamsEnought(int _help, int _force, int _spin) {
			IEnumerable<GameProperty> cues= GameProps.getOwnedProps(GamePropertyType.CUES);
			foreach(GamePropertyCue cue in cues)
				if(cue.getForce()>=_force && cue.getSpin()>=_spin && cue.getHelp()>=_help)
					return true;
			return false;
		}
		/// <summary>
		/// Only the selected cue counts; isRestricted passes 0 for two of the parameters, so each
		/// call tests one stat.
		/// </summary>
		private bool checkSelectedCueParamsEnought(int _help, int _force, int _spin) {
			GamePropertyCue cue= GameProps.getSelected<GamePropertyCue>();
			if(cue.getForce()>=_force && cue.getSpin()>=_spin && cue.getHelp()>=_help)
				return true;
			return false;
		}
		/// <summary>
		/// Returns null if no restrictions applied
		/// </summary>
		public RestDesc isRestricted(int _loc, int _mode, int _complex)	{
			// For example location 3, mode 5, complexity 2 gives 352, which needs table rating 3;
			// mode and complexity must stay within 0–9 for the id to be unique.
			int _id= 100*_loc+10*_mode+_complex;
			if(!rest.ContainsKey(_id))
				return null;
			RestDesc rd= rest[_id] as RestDesc;
			// Checks run in a fixed order: table, balls, force, help, spin, total. The first unmet
			// one returns a new RestDesc holding only that requirement, so the caller always sees
			// one missing item.
			if(rd.tableRait!=-1 && !checkRatingEnought(rd.tableRait, GamePropertyType.TABLES))
				return new RestDesc().initTable(rd.tableRait);
			if(rd.ballsRait!=-1 && !checkRatingEnought(rd.ballsRait, GamePropertyType.BALLS))
				return new RestDesc().initBalls(rd.ballsRait);
			if(rd.cueForce!=-1 && !checkSelectedCueParamsEnought(0, rd.cueForce, 0))
				return new RestDesc().initForce(rd.cueForce);
			if(rd.cueHelp!=-1 && !checkSelectedCueParamsEnought(rd.cueHelp, 0, 0))
				return new RestDesc().initHelp(rd.cueHelp);
			if(rd.cueSpin!=-1 && !checkSelectedCueParamsEnought(0, 0, rd.cueSpin))
				return new RestDesc().initSpin(rd.cueSpin);
			if(rd.totalRait!=-1 && GameProps.getRatingTotal()<rd.totalRait)
				return new RestDesc().initTotal(rd.totalRait);	
			return null;
		}
	}

	//-------------------------------------------------------------------
	public class RestDesc
	{
		/// <summary>
		/// A value of -1 means that requirement is not set.
		/// </summary>
		public int tableRait= -1;
		public int ballsRait= -1;
		public int cueForce= -1;
		public int cueSpin= -1;
		public int cueHelp= -1;
		public int totalRait= -1;

		public RestDesc() {
		}
		/// <summary>
		/// Each init sets one field and returns this, so a requirement can be built and stored in
		/// one expression.
		/// </summary>
		public RestDesc initForce(int _force) {
			cueForce= _force;
			return this;
		}
		public RestDesc initSpin(int _spin) {
			cueSpin= _spin;
			return this;
		}
		public RestDesc initHelp(int _help) {
			cueHelp= _help;
			return this;
		}
		public RestDesc initBalls(int _ballsRait) {
			ballsRait= _ballsRait;
			return this;
		}
		public RestDesc initTable(int _tableRait) {
			tableRait= _tableRait;
			return this;
		}
		public RestDesc initTotal(int _total) {
			totalRait= _total;
			return this;
		}
	}

	//-------------------------------------------------------------------
	public class TimeRestriction
	{
		const long periodSecs= 43200; //12 hrs
		private int gamePlayed;

		public TimeRestriction() {
			gamePlayed= 0;
			FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
		}
		void onCmdGameModeEndNot(CmdGameModeEndNot _cmd)
		{
			// Only completed games whose mode ID is 2 are counted, and the count wraps to 0 on
			// reaching 3, so it stays within 0–2.
			if(_cmd.getStatus()==CmdGameModeEndNot.STATUS.COMPLETED && _cmd.getMode().getID()==2)	{
				gamePlayed++;
				if(gamePlayed==3)
					gamePlayed= 0;
			}
		}

		/// <summary>
		/// The result comes entirely from GameModeTournament and does not depend on gamePlayed.
		/// </summary>
		public uint getRestTime()
		{
			uint secsLeft= GameModeTournament.updateSecsLeftTillStart();
			return secsLeft;
		}
	}

	public class ShopBut: Window
	{
		private NumericTextAnim2 raitAnim;
		private float ratio;

		public ShopBut(uint _z): base(0, _z)
		{
			trnsfrm.hasParent= true;
			ITouchZone but= addTouchZoneGuiTexture(trnsfrm.FindGui("shop_but").guiTexture);
			but.addTouchListener<CmdTouchWndBegins>(onShopBut);
			FW.addCmdListener<CmdPropertyBuyed>(onCmdPropertyBuyed);

			// positioning creates raitAnim, so it must run before setShopRainig.
			positioning();
			setShopRainig(GameProps.getRatingTotal());
		}

		private void positioning()
		{
			float width= (float)Screen.width;
			float hheight= (float)Screen.height;
			// Scaling here depends on height alone, unlike the other windows, which take the
			// smaller of the width and height ratios.
			ratio= hheight/768;
			MyVector2 delta= new MyVector2();

			IGuiTransform gui1= trnsfrm.FindGui("shop_but");
			float w0= 153, h0= 101;
			gui1.guiTexture.sizes= MyVector2.set(w0*ratio, h0*ratio, CoordSpace.CS_SCREEN);
			// The button is anchored near the bottom-left corner. At height 768 the ratio is 1, so
			// x is 76.5/width and y is 90.5/768.
			delta.Set(w0*ratio/2/width, (h0/2+40)*ratio/hheight);
			gui1.localPosition= delta;
			IGuiText gui= trnsfrm.FindGui("shop_text").guiText;
			gui.fontSize= (int)(40*ratio);
			delta.Set(105/width*ratio, 135f/hheight*ratio);
			gui.trnsfrm.localPosition= delta;
			raitAnim= new NumericTextAnim2(gui, null, ratio);
		}

		void onShopBut(CmdTouchWndBegins _tch)
		{
			FW.dispatchCmd(CmdShopOfPropsOpen.init(GamePropertyType.NONE));
		}
		void onCmdPropertyBuyed(CmdPropertyBuyed _cmd)
		{
			// The shown rating is refreshed after every purchase by animating to the new total.
			setShopRainig(GameProps.getRatingTotal());
		}
		void setShopRainig(int _rait)
		{
			raitAnim.setVal(_rait, 2f);
		}
	}

	//-------------------------------------------------------------------
	public class EventButPressed
	{
		/// <summary>
		/// SimpleWnd sends 1 for accept and 0 for reject.
		/// </summary>
		public int butId;
		public IGuiTransform but;

		public EventButPressed(int _butId, IGuiTransform _but= null)
		{
			butId= _butId;
			but= _but;
		}
	}

	//-------------------------------------------------------------------
	public class QuestProgress: Window
	{
		int type;
		ProgressBar2 progress;
		float currPrg;
		int numStars;
		float butX0;
		bool bVisible= true;

		public QuestProgress(int _type): base(BehaviourScript.get().start_screen_quest_state, 0, 0)
		{
			type= _type;
			// Layout runs before ProgressBar2 wraps prg_full. The initial setProgress uses the
			// default 0 values, which hide the empty bar and both star marks.
			positioning();
			progress= new ProgressBar2(trnsfrm.FindGui("prg_full").guiTexture);
			setProgress(currPrg, numStars);
			setType(type);
			setSelected(false);
			ITouchZone but= addTouchZoneGuiTexture(trnsfrm.FindGui("but").guiTexture);
			// The touch handler casts parent to LocationScreen, so the window must be added under
			// one or the cast throws InvalidCastException.
			but.addTouchListener<CmdTouchWndBegins>((_cmd) => {
				((LocationScreen)parent).onLobbyBut(type);
			});
		}
		public void setPos2(float _x, float _y) {
			butX0= _x;
			trnsfrm.localPosition= new MyVector2(_x, _y, CoordSpace.CS_VIEWPORT);
		}
		public void setTouchDelta(float _delta) {
			MyVector2 xy= trnsfrm.localPosition;
			// Slides between the stored x and viewport x = 2. With butX0 0.3 and delta 0.5, x =
			// 0.3 + 0.5*1.7 = 1.15; delta 0 restores the stored position.
			xy.x= butX0+_delta*(2-butX0);
			trnsfrm.localPosition= xy;
		}
		public void setVisible(bool _b) {
			// Skips redundant attach and detach calls when the state is unchanged.
			if(_b==bVisible)
				return;
			bVisible= _b;
			trnsfrm.hasParent= _b;
		}
		public void setProgress(float _prg, int _numStars)
		{
			// The empty bar shows only once there is some progress or at least one star.
			trnsfrm.FindGui("prg_empty").guiTexture.enabled= (_prg>0 || _numStars>0);
			currPrg= _prg;
			numStars= _numStars;
			for(int k=2; k<=3; k++)
			{
				// numStars 1 shows x2 and numStars 2 shows x3; any other count shows neither.
				bool bStar= (numStars+1)==k;
				trnsfrm.FindGui("x"+k).guiTexture.enabled= bStar;
			}
			progress.setProgress(_prg);
		}
		void setType(int _type)
		{
			trnsfrm.FindGui("but").guiTexture.texture= BehaviourScript.get().ico_mode_small[_type];
			trnsfrm.FindGui("but2s").guiTexture.texture= BehaviourScript.get().ico_mode_selected[_type];
		}
		public void setSelected(bool _b)
		{
			trnsfrm.FindGui("but").guiTexture.enabled= !_b;
			trnsfrm.FindGui("but2s").guiTexture.enabled= _b;
		}
		void positioning()
		{
			float width= Screen.width;
			float height= Screen.height;
			// Same fit rule as the dialogs: the smaller of the width/1024 and height/768 ratios.
			float ratio= Math.Min(width/1024, height/768);

			IGuiTransform gui= trnsfrm.FindGui("but");
			gui.guiTexture.sizes= MyVector2.set(106*ratio, 139*ratio, CoordSpace.CS_SCREEN);
			gui.localPosition= MyVector2.set(26/width*ratio, (139-72.5f)/height*ratio, CoordSpace.CS_VIEWPORT);

			IGuiTransform gui2= trnsfrm.FindGui("but2s");
			gui2.guiTexture.sizes= MyVector2.set(106*ratio, 139*ratio, CoordSpace.CS_SCREEN);
			gui2.localPosition= MyVector2.set(26/width*ratio, (139-72.5f)/height*ratio);

			IGuiTransform prg0= trnsfrm.FindGui("prg_empty");
			prg0.guiTexture.sizes= MyVector2.set(97*ratio, 9*ratio, CoordSpace.CS_SCREEN);
			prg0.localPosition= MyVector2.set(28.5f/width*ratio, (139-146.5f)/height*ratio, CoordSpace.CS_VIEWPORT);

			prg0= trnsfrm.FindGui("prg_full");
			UsefulFunc.scaleRect(prg0.guiTexture, ratio);
			prg0.localPosition= MyVector2.set(27.5f/width*ratio, (139-145.5f)/height*ratio);

			for(int k=2; k<=3; k++)
			{
				IGuiTransform gui2x= trnsfrm.FindGui("x"+k);
				UsefulFunc.scaleRect(gui2x.guiTexture, ratio);
				gui2x.localPosition= MyVector2.set(75/width*ratio, (139-114)/height*ratio);
				// Both star marks start hidden until setProgress picks one.
				gui2x.guiTexture.enabled= false; 
			}
		}
	}
}
