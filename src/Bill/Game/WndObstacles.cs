/*
 * Draws triangle and cue obstacle sprites on the table when commands arrive, and removes them
 * again. Each CmdQOnTableObjectAdd carries a type, a game-space position, an angle in degrees and
 * a scale. The window turns these into a new GuiTransform child of its own transform, with
 * texture, size, offset position and rotation set. CmdQOnTableObjectsClear destroys every child of
 * that transform. Both command classes hand out a reused instance through init, which refills all
 * of its fields.
 */
using UnityEngine;
using Framework;
using Bill.Game;

namespace Bill.Game
{
    public class WndObstacles : Window
    {
        public WndObstacles(uint _z) :
            base(0, _z)
        {
            FW.addCmdListener<CmdQOnTableObjectsClear>(CmdQOnTableObjectsClear);
            FW.addCmdListener<CmdQOnTableObjectAdd>(onCmdQOnTableObjectAdd);
        }

        private void onCmdQOnTableObjectAdd(CmdQOnTableObjectAdd _cmd)
        {
            // Types other than TRIANGLE and CUE fall through the switch and create nothing.
            switch (_cmd.getObjType())
            {
                case CmdQOnTableObjectAdd.TYPE.TRIANGLE:
                    createTraingle(_cmd);
                    break;

                case CmdQOnTableObjectAdd.TYPE.CUE:
                    createCue(_cmd);
                    break;
            }
        }

        private void createCue(CmdQOnTableObjectAdd _cmd)
        {
            IGuiTransform guiTexMask = new GuiTransform(BillCamera.@get().emptyGuiTexture, trnsfrm, "cue");

            guiTexMask.guiTexture.texture = BillCamera.@get().texObstacleCue;

            float ccos = Mathf.Cos(_cmd.getAngleDeg() * Mathf.Deg2Rad);
            float csin = Mathf.Sin(_cmd.getAngleDeg() * Mathf.Deg2Rad);

            // Size is (-350, -15) times scale, so at scale 2 it is (-700, -30); both components
            // stay negative for any positive scale.
            guiTexMask.guiTexture.sizes = MyVector2.@set(-175 - 175, -15, CoordSpace.CS_GAME) * _cmd.getScale();

            // The sprite is placed 173.82*scale along (cos, -sin) from the given point, so at 90
            // degrees and scale 1 it sits at (x, y - 173.82). The y term and the angle are both
            // negated, so command angles turn the opposite way to the GUI's angleDeg.
            guiTexMask.localPosition = new MyVector2(_cmd.getX(), _cmd.getY(), CoordSpace.CS_GAME) +
                new MyVector2(ccos, -csin, CoordSpace.CS_GAME) * (_cmd.getScale() * 173.82f);

            guiTexMask.angleDeg = -_cmd.getAngleDeg();
        }

        private void createTraingle(CmdQOnTableObjectAdd _cmd)
        {
			IGuiTransform guiTexMask = new GuiTransform(BillCamera.@get().emptyGuiTexture, trnsfrm, "trian");
			
			guiTexMask.guiTexture.texture = BillCamera.@get().texObstacleTrian;
			
			float ccos = Mathf.Cos(_cmd.getAngleDeg() * Mathf.Deg2Rad);
			float csin = Mathf.Sin(_cmd.getAngleDeg() * Mathf.Deg2Rad);
			
			// At scale 1 the size is (128, -112.27), and it grows linearly with scale.
			guiTexMask.guiTexture.sizes = MyVector2.@set(1, -0.877095f, CoordSpace.CS_GAME) * (_cmd.getScale() * 128);

			// Two offsets are summed: 66*scale along (cos, -sin) and 56.545*scale along the
			// perpendicular (sin, cos). At angle 0 and scale 1 the sprite sits at (x + 66, y +
			// 56.545).
			guiTexMask.localPosition = new MyVector2(_cmd.getX(), _cmd.getY(), CoordSpace.CS_GAME) +
                new MyVector2(ccos, -csin, CoordSpace.CS_GAME) * ( _cmd.getScale() * 66) +
                new MyVector2(csin, ccos, CoordSpace.CS_GAME) * ( _cmd.getScale() * 56.545f);

			guiTexMask.angleDeg = -_cmd.getAngleDeg();
        }

        private void CmdQOnTableObjectsClear(CmdQOnTableObjectsClear _cmd)
        {
            Transform trCont = (trnsfrm as GuiTransform).transform;
            // Indices run from last to first, so each GetChild(i) stays in range whether or not a
            // removal shrinks childCount at once.
            for (int i = trCont.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(trCont.GetChild(i).gameObject);
            }
        }
    }

    public class CmdQOnTableObjectAdd : CmdSingleton<CmdQOnTableObjectAdd>
    {
        public enum TYPE : byte { TRIANGLE, CUE }

        private float gx; private float gy; private float angleDeg; private float scale;

        private TYPE objType;

        public CmdQOnTableObjectAdd(){ }

        public TYPE getObjType() { return objType; }

        public float getX() { return gx;}

        public float getY() { return gy; }

        public float getScale() { return scale; }

        public float getAngleDeg() { return angleDeg; }

        /// <summary>
        /// Scale defaults to 1 when omitted.
        /// </summary>
        public static CmdQOnTableObjectAdd init(TYPE _objType, float _gx, float _gy, float _angleDeg, float _scale = 1)
        {
            // Takes the instance from @get(), or a new one when that is null; every field is then
            // overwritten, so no value carries over from an earlier use.
            CmdQOnTableObjectAdd rslt = CmdQOnTableObjectAdd.@get() ?? new CmdQOnTableObjectAdd();
            rslt.objType = _objType;
            rslt.gx = _gx; rslt.gy = _gy; rslt.angleDeg = _angleDeg; rslt.scale = _scale;
            return rslt;
        }
    }

    public class CmdQOnTableObjectsClear : CmdSingleton<CmdQOnTableObjectsClear>
    {
        public CmdQOnTableObjectsClear() { }

        public static CmdQOnTableObjectsClear init()
        {
            return CmdQOnTableObjectsClear.@get() ?? new CmdQOnTableObjectsClear();
        }
    }
}
