/*
 * Shows a page indicator: an optional "Bar N" label and a row of dots, one of them drawn in its
 * larger selected form. positioning clones a normal dot and a selected dot for each index at the
 * same spot. setSelectedLoc then enables one dot of each pair.
 */
using Framework;
using System.Collections.Generic;
using UnityEngine;

namespace GuiView
{
    public class ScreenSelectedShow:Window
    {
        private IGuiText tfTransform;
        private float modePanelWidth;
        private uint numDots;

        List<IGuiTransform> dots = new List<IGuiTransform>();
        List<IGuiTransform> dotsSelected = new List<IGuiTransform>();

        public ScreenSelectedShow(uint _z, uint _numDots)
            : base(0, _z)
        {
            numDots = _numDots;
            modePanelWidth = WndSizes.getModePanelWidth();
            trnsfrm.hasParent = true;
            positioning();
            // This call must come after positioning, because it indexes the dot lists filled
            // there.
            setSelectedLoc(1);
        }

        private void positioning()
        {
            MyVector2 pos = new MyVector2();

            float w = Screen.width;
            float h = Screen.height;
            // The scale is relative to a 768-pixel-high layout.
            float ratio = h/768f;

            // With exactly five dots the row centres on the area left of the mode panel; otherwise
            // it centres on the screen.
            float x = numDots==5?(w - modePanelWidth) / 2f / w : 0.5f;

            IGuiTransform t = trnsfrm.FindGui("tfLocName");
            if (t!=null)
                tfTransform = t.guiText;

            if (tfTransform != null)
            {
                tfTransform.fontSize = (int)(60f * ratio);
                pos.Set(x, 15f * ratio / h);
                tfTransform.trnsfrm.localPosition = pos;
            }

            MyVector2 size = new MyVector2(13f * ratio, 12f * ratio, CoordSpace.CS_SCREEN);
            MyVector2 sizesel = new MyVector2(17f * ratio, 16f * ratio, CoordSpace.CS_SCREEN);

            IGuiTransform dotsCont = trnsfrm.FindGui("dotsCont");

            for (float i = 0; i < numDots; ++i)
            {
                // (i − 2) spaces the dots 25 scaled pixels apart around x: offsets of −50, −25, 0,
                // 25 and 50 for five dots.
                pos.Set(x + (i - 2f) * 25f * ratio / w, 10f * ratio / h);      // !!!HARDCODE!!! there are 5 dots centered at the center of the mode panel area
                IGuiTransform newClone = GuiTransformService.instantiate(BehaviourScript.@get().locDot, dotsCont, "d" + i);
                newClone.guiTexture.sizes = size;
                newClone.localPosition = pos;
                dots.Add(newClone);

                IGuiTransform newCloneSelected = GuiTransformService.instantiate(BehaviourScript.@get().locDotSelected, dotsCont, "ds" + i);
                newCloneSelected.guiTexture.sizes = sizesel;
                newCloneSelected.localPosition = pos;
                dotsSelected.Add(newCloneSelected);
            }
        }


        public void setSelectedLoc(int _loc)
        {
            // The label is optional; without a "tfLocName" element, only the dots change.
            if (tfTransform != null)
                tfTransform.text = LobbyLocalize.GetText("Bar") + " " + _loc.ToString();

            for (int i = 0; i < numDots; ++i)
            {
                // _loc is 1-based, so _loc 1 selects index 0; a value outside 1..numDots leaves
                // every dot unselected.
                dots[i].guiTexture.enabled = i!=_loc-1;
                dotsSelected[i].guiTexture.enabled = i==_loc-1;
            }
        }


    }
}
