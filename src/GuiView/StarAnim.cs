/*
 * Shows the large mode icon and swaps it with a short masked animation. The old icon is wiped out
 * over 0.2 seconds, the texture for the new mode is set, and the new icon is wiped back in.
 */
using Framework;
using Framework.Tweener;
using Tweener = Framework.Tweener;
using UnityEngine;

namespace GuiView
{
    public class StarAnim
    {
        const float icoh = 148f;        //!!!HARDCODE!!! but image hight
        const float icow = 215f;        //!!!HARDCODE!!! but image width
        int nextIco;
        float ratio;
        MyVector2 pos;
        IGuiTransform tex;
        GuiMask msk;

        public StarAnim(Window _pWnd, float _x0, float _y0, float _ratio)
        {
            ratio = _ratio;
            tex = _pWnd.trnsfrm.FindGui("but1_big");
            Shared.UsefulFunc.scaleRect(tex.guiTexture, ratio);

            // The icon's position is (_x0, _y0) offset by half its scaled size.
            pos = new MyVector2( _x0 + tex.guiTexture.sizes.x / 2f / Screen.width, _y0 - tex.guiTexture.sizes.y / 2f / Screen.height, CoordSpace.CS_VIEWPORT);
            tex.localPosition = pos;

            msk = new GuiMask(tex.guiTexture);
        }

        public void changeMode(int _mode)
        {
            // If changeMode is called again mid-animation, onComplete uses the latest mode.
            nextIco = _mode;
            Tweener.Tweener.addTween(new TweenParams(0f, 1f, 0.2f, Transition.Type.EASE_IN_SINE, onUpdate, null, onComplete, null));
        }

        void onUpdate(float _val, object _notused = null)
        {
            // The masked height is (1 − _val) of the icon, so 0 shows it whole and 1 hides it. The
            // icon also drops by half the hidden height, for example 37 pixels at _val 0.5 with
            // ratio 1.
            msk.setPlace(icow * ratio, (1f - _val) * icoh * ratio, 0f, _val * icoh * ratio);
            tex.localPosition = MyVector2.set(pos.x, pos.y - 0.5f * _val * icoh * ratio / Screen.height, CoordSpace.CS_VIEWPORT);
        }
        void onComplete(object _notused = null)
        {
            // The mode id indexes ico_mode_big directly.
            tex.guiTexture.texture = BehaviourScript.@get().ico_mode_big[nextIco];
            Tweener.Tweener.addTween(new TweenParams(1f, 0f, 0.2f, Transition.Type.EASE_IN_SINE, onUpdate, null, null, null));
        }




        public void hideStar(bool _b)
        {
            tex.guiTexture.enabled = !_b;
        }

    }
}
