/*
 * Draws the rank label and a row of star cells in the top bar. setRankLvl2 writes the label and
 * rebuilds the cells, filled below the current progress and empty otherwise, keyed by index in the
 * stars table. When it is not the first call, it also overlays a fading burst on each cell,
 * staggered 0.2 s apart. changeSubLvl2 fills a single cell with a burst, and level 0 hides the
 * label and stops both updates.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Bill.Game;

namespace GuiView
{
	public class TopBarRank: Window
	{
		private IGuiTransform tfTransform;
		private IGuiTransform starsCont;

		private float x0;
		private float y0;
		private float ratio;

		private int currRankLvl;

		private Hashtable stars = new Hashtable();

		public TopBarRank(uint _z):base(0, _z)
		{
			starsCont = trnsfrm.FindGui("starsCont");
			ratio = WndSizes.getGameTopBarRatio();
			positioning();
		}

		private void positioning()
		{
			float vpx = Screen.width;
			float vpy = Screen.height;

			tfTransform = trnsfrm.FindGui("tfRank");
			tfTransform.guiText.fontSize = (int) (60 * ratio);
			// The label sits 360 scaled px from the left or 725 scaled px from the right edge,
			// whichever is further left.
			x0 = Mathf.Min(360 * ratio / vpx, 1 - 725 * ratio / vpx);
			y0 = 1 - WndSizes.getGameTopBarHeight() / vpy / 2;
			tfTransform.localPosition =  MyVector2.set(x0, y0);
		}

		public void setRankLvl2(int _rankLvl, int _rankLvlSec, int _lvlSecMax, bool _first)
		{
			currRankLvl = _rankLvl;
			tfTransform.guiText.enabled = _rankLvl != 0; // 0 is user web not found or flash player
			if(_rankLvl == 0) return;

			setProgress(_rankLvl, _rankLvlSec, _lvlSecMax);

			// play animation of adding new star
			if(!_first)
			{
				for(int i = 0; i < _lvlSecMax; i++)
				{
					var starAnim = createStar(false, i);
					new RankStarAnim(starAnim, 0.2f * i, ratio);
				}
			}
		}

		private void setProgress(int _rank, int _prg, int _prgMax)
		{
			tfTransform.guiText.text = LobbyLocalize.GetText("Rank") + " " + _rank.ToString();
			int i;

			// An existing cell at an index is destroyed and replaced under the same key; new
			// indices are added.
			for(i = 0; i < _prgMax; i++)
			{
				var s = createStar(i < _prg, i);

				if(stars.ContainsKey(i))
				{
					(stars[i] as IGuiTransform).destroy();
					stars[i] = s;
				}
				else
				{
					stars.Add(i, s);
				}
			}

			// clear last unused cells
			for(i = _prgMax; i < stars.Count; i++)
			{
				// make the empty cell
				var g = (stars[i] as IGuiTransform);
				g.destroy();
			}
		}

		public void changeSubLvl2(int _rankLvlSec)
		{
			if(currRankLvl == 0) return;
			// Sub-levels count from 1 and cells from 0, so sub-level 3 fills cell 2.
			changeProgress(_rankLvlSec-1);
		}

		private void changeProgress(int _prg)
		{
			var stFull = createStar(true, _prg);
			new RankStarAnim(stFull, 0.2f, ratio);

			var s = createStar(true, _prg);
			(stars[_prg] as IGuiTransform).destroy();
			stars[_prg] = s;
		}

		private IGuiTransform createStar(bool _full, int _i)
		{ 
			float vpx = Screen.width;
			float vpy = Screen.height;
			float w = 44;
			float h = 43;

            var bScr = BehaviourScript.get();
            IGuiTransform tr;
			if(_full)
			{
                var g = GuiTransformService.instantiate(bScr.starFullBig, starsCont, "f" + _i.ToString());
				tr = g;
			}
			else
			{
                tr = GuiTransformService.instantiate(bScr.starEmptyBig, starsCont, "e" + _i.ToString());
			}

			tr.guiTexture.sizes = MyVector2.set(w * ratio, h * ratio, CoordSpace.CS_SCREEN);
			// Cells start 44 scaled px right of the label anchor and step 45 px apart; at ratio 1,
			// cell 2 is (44 + 90) / screen width to the right.
			tr.localPosition = MyVector2.set(x0 + (44 + _i*45) * ratio/vpx, y0 + 10 * ratio/vpy);

			return tr;
		}
	}
}
