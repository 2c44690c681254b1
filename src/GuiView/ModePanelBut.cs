/*
 * Lays out one mode panel button: a scaled background and a label, plus an icon for some types.
 * The type string picks the text and the offsets. Positions are viewport fractions of scaled pixel
 * values, relative to the button's own origin.
 */
using Framework;
using UnityEngine;

namespace GuiView
{
    public class ModePanelBut:Window
    {
        public ModePanelBut(uint _z, string _type)
            :base(0, _z)
        {
            MyVector2 pos = new MyVector2();
            float h = UnityEngine.Screen.height;
            float w = UnityEngine.Screen.width;
            const float bw = 250;               //!!!HARDCODE!!! start button width
            const float bh = 62;                //!!!HARDCODE!!! button hight
            float ratio = WndSizes.getModePanelRatio();

            // The background is 250 × 62 scaled pixels, raised by half its height.
            IGuiTransform t = trnsfrm.FindGui("but_back");
            t.guiTexture.sizes = MyVector2.set(bw * ratio, bh * ratio, CoordSpace.CS_SCREEN);
            pos.Set(0f, bh * ratio / 2f / h);
            t.localPosition = pos;

            t = trnsfrm.FindGui("but_tf");
            t.guiText.fontSize = (int)(40f * ratio);

            // An unknown type keeps the background and an unset label; "ShowInv" gets a label but
            // no icon.
            switch(_type)
            {
                case "Play":
                    pos.Set(20f*ratio/w, 20f*ratio/h);
                    t.localPosition = pos;
                    t.guiText.text = LobbyLocalize.GetText("Play");
                    // Only the Play label is recoloured, to black.
                    t.guiText.material.color = new Color(0f, 0f, 0f);

                    IGuiTransform ico1 = trnsfrm.FindGui("ico_play");
                    ico1.guiTexture.sizes = MyVector2.set(130f*ratio * .45f, 105f*ratio*.45f, CoordSpace.CS_SCREEN);
                    // The icon's left edge sits 30 scaled pixels in and its bottom 5 up, and half
                    // its size is added on top. For example, at ratio 1 the play icon is 58.5 ×
                    // 47.25 and is placed at (59.25, 28.625) pixels.
                    pos.Set((30f * ratio + ico1.guiTexture.sizes.x/2f) / w, (5f * ratio + ico1.guiTexture.sizes.y/2f) / h);
                    ico1.localPosition = pos;
                    break;
                case "Buy":
                    pos.Set(20f * ratio / w, 20f * ratio / h);
                    t.localPosition = pos;
                    t.guiText.text = LobbyLocalize.GetText("Buy");

                    ico1 = trnsfrm.FindGui("ico_buy");
                    ico1.guiTexture.sizes = MyVector2.set(44f * ratio, 44f * ratio, CoordSpace.CS_SCREEN);
                    pos.Set((30f*ratio+ico1.guiTexture.sizes.x/2f)/w, (5f*ratio+ico1.guiTexture.sizes.y/2f)/h);
                    ico1.localPosition = pos;
                    break;
                case "Shop":
                    pos.Set(-28f * ratio / w, 20f * ratio / h);
                    t.localPosition = pos;
                    t.guiText.text = LobbyLocalize.GetText("Shop");

                    ico1 = trnsfrm.FindGui("ico_shop");
                    ico1.guiTexture.sizes = MyVector2.set(55f * ratio, 47f * ratio, CoordSpace.CS_SCREEN);
                    pos.Set((40f * ratio + ico1.guiTexture.sizes.x / 2f) / w, (5f * ratio + ico1.guiTexture.sizes.y / 2f) / h);
                    ico1.localPosition = pos;
                    break;
                case "ShowInv":
                    pos.Set(0f * ratio / w, 20f * ratio / h);
                    t.localPosition = pos;
                    t.guiText.text = LobbyLocalize.GetText("SeeInv");
                    break;
            }
        }

        /// <summary>
        /// Looks up the label on each call instead of caching it; ModePanel calls this to switch
        /// the play button between Play and Invite.
        /// </summary>
        public void setButText(string _str)
        {
            IGuiTransform t = trnsfrm.FindGui("but_tf");
            t.guiText.text = _str;
        }
    }
}
