/*
 * Shows which ball group each player holds as small indicator textures in the top bar. There is
 * one set of four textures (solid, stripe, white, black) for the viewer on the left and one for
 * the opponent on the right. All four of a side share one position, so at most one of them is
 * meant to be visible. On each ball-type command the code hides the textures of the affected side
 * or sides and then enables the ones that match the new type.
 */
using Framework;
using UnityEngine;
using Bill.Game;

namespace GuiView
{
    public class SelectBallType2
    {
        private IWndTransform parent;
        private float ratio;

        public SelectBallType2(IWndTransform _parent, float _ratio)
        {
            parent = _parent;
            ratio = _ratio;

            positioning();
            
            FW.addCmdListener<CmdNVwrBallTypeChanged>(onCmdNVwrBallTypeChanged);    
        }

        private void positioning()
        {
            float screenW = Screen.width;
            float screenH = Screen.height;

            // Scaled pixel offsets are turned into viewport fractions by multiplying by these;
            // with ratio 1 and screen width 1000, 275 becomes 0.275.
            float rw = ratio / screenW;
            float rh = ratio / screenH;

            MyVector2 v = new MyVector2();
            IGuiTransform tf = parent.FindGui("l_solid_f");
            // The left indicators sit 275 scaled pixels left of centre and the right ones 128
            // scaled pixels left of centre, all 30 scaled pixels below the top.
            v.Set(0.5f - 275 * rw, 1.0f - 30 * rh);
            Shared.UsefulFunc.scaleRect(tf.guiTexture, ratio);
            tf.localPosition = v;

            tf = parent.FindGui("l_strip_f");
            Shared.UsefulFunc.scaleRect(tf.guiTexture, ratio);
            tf.localPosition = v;

            tf = parent.FindGui("l_white_f");
            Shared.UsefulFunc.scaleRect(tf.guiTexture, ratio);
            tf.localPosition = v;

            tf = parent.FindGui("l_black_f");
            Shared.UsefulFunc.scaleRect(tf.guiTexture, ratio);
            tf.localPosition = v;

            tf = parent.FindGui("r_solid_f");
            v.Set(0.5f - 128 * rw, 1.0f - 30 * rh);
            Shared.UsefulFunc.scaleRect(tf.guiTexture, ratio);
            tf.localPosition = v;

            tf = parent.FindGui("r_strip_f");
            Shared.UsefulFunc.scaleRect(tf.guiTexture, ratio);
            tf.localPosition = v;

            tf = parent.FindGui("r_white_f");
            Shared.UsefulFunc.scaleRect(tf.guiTexture, ratio);
            tf.localPosition = v;

            tf = parent.FindGui("r_black_f");
            Shared.UsefulFunc.scaleRect(tf.guiTexture, ratio);
            tf.localPosition = v;
        }

        private void onCmdNVwrBallTypeChanged(CmdNVwrBallTypeChanged _cmd)
        {
            // An OPP_BLACK command leaves the viewer's indicator untouched, so the opponent moving
            // on to the black does not erase the viewer's group.
            if (_cmd.getBallType() != BallType.OPP_BLACK)
            {
                parent.FindGui("l_white_f").guiTexture.enabled = false;
                parent.FindGui("l_strip_f").guiTexture.enabled = false;
                parent.FindGui("l_solid_f").guiTexture.enabled = false;
                parent.FindGui("l_black_f").guiTexture.enabled = false;
            }

            // Likewise, a BLACK command, the viewer's own move to the black, leaves the opponent's
            // indicator as it was.
            if (_cmd.getBallType() != BallType.BLACK)
            {
                parent.FindGui("r_white_f").guiTexture.enabled = false;
                parent.FindGui("r_strip_f").guiTexture.enabled = false;
                parent.FindGui("r_solid_f").guiTexture.enabled = false;
                parent.FindGui("r_black_f").guiTexture.enabled = false;
            }

            switch (_cmd.getBallType())
            {
                case BallType.WHITE :
                    parent.FindGui("l_white_f").guiTexture.enabled = true;
                    parent.FindGui("r_white_f").guiTexture.enabled = true;
                    break;
            
                // Groups are complementary: when the viewer holds solids the opponent is shown
                // stripes, and DICHROMATIC gives the reverse.
                case BallType.MONOCHROMATIC:    
                    parent.FindGui("l_solid_f").guiTexture.enabled = true;
                    parent.FindGui("r_strip_f").guiTexture.enabled = true;
                    break;

                case BallType.DICHROMATIC:
                    parent.FindGui("l_strip_f").guiTexture.enabled = true;
                    parent.FindGui("r_solid_f").guiTexture.enabled = true;
                    break;

                // Only the viewer's side changes here, since the opponent's side was not cleared
                // above.
                case BallType.BLACK:
                    parent.FindGui("l_black_f").guiTexture.enabled = true;
                    break;

                case BallType.OPP_BLACK:
                    parent.FindGui("r_black_f").guiTexture.enabled = true;
                    break;
            }
        }
    }
}
