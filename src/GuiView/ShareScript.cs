/*
 * Share-for-reward logic. Each ShareScript pairs a store key with a post text and a price, and
 * posts the app's store link through OkPlus when an OkPlus instance exists. It credits the price
 * only on the first share, marks the key with 1 and raises EventSignInReward. SocialShare builds
 * three such scripts, for sign-in, win and rank sharing, and keeps itself as the static instance.
 * It re-raises each script's event as its own sign-in, win or rank event.
 */
using UnityEngine;

using com.renvoto.okplus;

using Bill.Game;
using Framework;

namespace GuiView
{
	public class ShareScript : EventDispatcher
	{
		string postDesc;
		GamePrice reward;

		string key;
		int val;
		
		public ShareScript(string _key, string _postDesc, GamePrice _reward)
		{
			postDesc = _postDesc;

			key = _key;
			// val caches the stored flag; 0 is the default for an absent key and means the reward
			// is still available.
			val = Store.get().getInt(key, 0);
			reward = _reward;
		}

		public bool isShareReward()
		{
			return val == 0;
		}

		public void share()
		{
			if(OkPlus.get() != null)
			{
				OkPlus.get().shareAddLink(BelvoNo.getMisc().getAppUrlInStore(), postDesc);
			}
			
			// The credit does not depend on whether a post was made. val is updated along with the
			// store, so repeat calls on this instance credit nothing.
			if(val == 0)
			{
				BillingGame.get().creditBalance(reward.getValue(), reward.getCurrency(), false);
				Store.get().setInt(key, 1);
				val = 1;
				
				dispatchEvent<EventSignInReward>(new EventSignInReward());
			}
		}
	}
	
	public class SocialShare : EventDispatcher
	{
		private static SocialShare singleton = null;
		
		public static SocialShare get()
		{
			return singleton;
		}
		
		public SocialShare()
		{
// The most recently constructed instance replaces any earlier one returned by get; until one is
// built, get returns null.
SocialShare.singleton = this;
			signIn = new ShareScript("SocialShareReward", StartLocalize.GetTitle("FacebookPost"), new GamePrice(15, GameCurrency.GOLD));
			signIn.addEventListener<EventSignInReward>(
				(EventSignInReward _e) =>
				{
					dispatchEvent<EventSignInReward>(new EventSignInReward());
				});

			win = new ShareScript("b2", StartLocalize.GetTitle("FacebookPostWin"), new GamePrice(100, GameCurrency.CASH));
			win.addEventListener<EventSignInReward>(
				(EventSignInReward _e) =>
				{
					dispatchEvent<EventWinReward>(new EventWinReward());
				});

			rank = new ShareScript("SocialShareRank", StartLocalize.GetTitle("FacebookPostRank"), new GamePrice(15, GameCurrency.GOLD));
			rank.addEventListener<EventSignInReward>(
				(EventSignInReward _e) =>
				{
					dispatchEvent<EventRankReward>(new EventRankReward());
				});
		}
		
		private ShareScript signIn, win, rank;
		
		public void okSignIn()
		{
			signIn.share();
		}

		public void fbSignIn()
		{
		}
		
		public bool isSignInReward()
		{
			return signIn.isShareReward();
		}

		public void shareWin()
		{
			win.share();
		}

		public bool isShareWinReward()
		{
			return win.isShareReward();
		}

		public void shareRank()
		{
			rank.share();
		}

		public bool isShareRankReward()
		{
			return rank.isShareReward();
		}
	}
	
	public class EventWinReward
	{
		public EventWinReward() {}
	}

	public class EventRankReward
	{
		public EventRankReward() {}
	}

	public class EventSignInReward
	{
		public EventSignInReward() {}
	}
}
