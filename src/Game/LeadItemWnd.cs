/*
 * A single leaderboard row, also used as the viewer's own card. positioning lays out the photo,
 * name, rank, cash and cash icon, scaled by the screen width over 1024. setContent fills them from
 * a rank, a cash amount and a player. onRedraw looks up the score for the row's list index, and
 * the photo arrives later through onImageLoaded.
 */
using UnityEngine;
using Framework;
using System;
using Game;
using GuiView;
using Shared;
using Bill;
using Framework.imageManager;
using com.renvoto.gameplus;
using Bill.Game.Tour;


namespace Game
{
	public class LeadItemWnd : Window, IOnImageLoaded<IGpPlayer>, IRedrawableListItem, ITouchableListItem, IGpPlayerPhotoLoaded
	{
		private IGuiTransform	tUserPhoto;
		
		private ILeadInfo		leadInfo;
		/// <summary>
		/// Scale factor from a 1024-pixel design width: a 2048-pixel-wide screen gives 2.
		/// </summary>
		private float			ratio = WndSizes.sw / 1024f;
		private float			cx = 0.1f;


		public LeadItemWnd() : base(BehaviourScript.get().prefabLeadItem, 0, 0)
		{
			positioning();
		}


		/// <summary>
		/// Viewer-card variant: different prefab, explicit z, an extra scaled background and a
		/// fixed place on the screen.
		/// </summary>
		public LeadItemWnd(uint _z) : base(BehaviourScript.get().prefabLeadVwrItem, 0, _z)
		{
			positioning();

			IGuiTransform vwr_back = trnsfrm.FindGui("vwr_back");
			UsefulFunc.scaleRect(vwr_back.guiTexture, ratio);
			vwr_back.localPosition = MyVector2.set(0.19999999f, -0.032000005f);
			trnsfrm.localPosition = MyVector2.set(0.8f, 0.5f);
		}


		public void setLeadInfo(ILeadInfo _leadInfo)
		{
			leadInfo = _leadInfo;
		}


		public void setContent(long _rank, long _cash, IGpPlayer _player)
		{
			IGuiTransform tf;
			float wid = 0f;

			tf = trnsfrm.FindGui("tfCash");
			// With no player, the cash, icon and name are hidden but the rank number is still
			// written.
			tf.guiText.enabled = null != _player;
			if (null != _player)
			{
				tf.guiText.text = _cash.ToString();
				wid = tf.guiText.GetScreenRect().width;
			}

			tf = trnsfrm.FindGui("cashIco");
			tf.guiTexture.enabled = null != _player;
			if (null != _player)
			{
				// Puts the icon right of the cash text's centre: half the text width plus 4*ratio
				// pixels, divided by sw. With sw 1024, ratio 1 and width 100, x = 0.1 + 54/1024 ≈
				// 0.153.
				tf.localPosition = MyVector2.set(cx + (wid/2f + 4f*ratio) / WndSizes.sw, -118*ratio / WndSizes.sh);
			}

			tf = trnsfrm.FindGui("tfPos");
			tf.guiText.text = _rank.ToString();

			tf = trnsfrm.FindGui("tfName");
			tf.guiText.enabled = null != _player;
			// The photo is hidden until loadPhotoSmall calls back onImageLoaded, so a reused row
			// does not keep showing the previous player's photo.
			tUserPhoto.guiTexture.enabled = false;
			if (null != _player)
			{
				tf.guiText.text = _player.getDisplayName();
				_player.loadPhotoSmall(this);
			}
		}


		public virtual void onRedraw()
		{
			if (null == leadInfo)
				return;

			long posY1Based = -1;
			// The displayed rank is the row's transform index plus one.
			long posX1Based = trnsfrm.index + 1;

			IGpPlayer player = null;
		
			ITourScore score = leadInfo.getUsrScore((int)trnsfrm.index);
			if (null != score)
			{
				player = score.getOwner();
				// On the viewer's own row, leadInfo's viewer cash replaces the score. Rows with no
				// score keep cash -1 and a null player, which setContent hides.
				if (!player.getIsViewer())
					posY1Based = score.getScore();
				else
					posY1Based = leadInfo.getVwrCash();
			}

			setContent(posX1Based, posY1Based, player);
		}


		public void onImageLoaded(Texture2D photo, IGpPlayer player)
		{
			tUserPhoto.guiTexture.enabled = true;
			tUserPhoto.guiTexture.texture = photo;
		}


		public virtual void onTouchEvent(ListItemState _state, object _tchZoneID)
		{}


		private void positioning()
		{
			ratio = WndSizes.sw / 1024f;
			cx = 0.1f;
			IGuiTransform tf;

			tf = trnsfrm.FindGui("photo_cont");
			UsefulFunc.scaleRect(tf.guiTexture, ratio*1.35f);
			tf.localPosition = MyVector2.set(cx, 0f);

			tUserPhoto = trnsfrm.FindGui("photo");
			// The photo is sized square in screen pixels to match the container scaled by 1.35.
			tUserPhoto.guiTexture.sizes = MyVector2.set(118*ratio*1.35f, 118*ratio*1.35f, CoordSpace.CS_SCREEN);
			tUserPhoto.localPosition = MyVector2.set(cx - 4*ratio / WndSizes.sw, 3*ratio / WndSizes.sh);
			tUserPhoto.guiTexture.enabled = false;
		
			tf = trnsfrm.FindGui("tfName");
			tf.guiText.text = String.Empty;
			tf.guiText.fontSize = (int)(28*ratio);
			tf.guiText.material.color = new Color(0.84f, 0.84f, 0.84f);
			tf.localPosition = MyVector2.set(cx, -86*ratio/WndSizes.sh);
			
			tf = trnsfrm.FindGui("tfPos");
			tf.guiText.text = String.Empty;
			tf.guiText.fontSize = (int)(40*ratio);
			tf.localPosition = MyVector2.set(25*ratio / WndSizes.sw, 120*ratio / WndSizes.sh);

			tf = trnsfrm.FindGui("tfCash");
			tf.guiText.text = String.Empty;
			tf.guiText.fontSize = (int)(36*ratio);
			tf.localPosition = MyVector2.set(cx, -120*ratio / WndSizes.sh);
		
			tf = trnsfrm.FindGui("cashIco");
			UsefulFunc.scaleRect(tf.guiTexture, ratio*1.4f);
			tf.guiTexture.enabled = false;
		}
	}
}
