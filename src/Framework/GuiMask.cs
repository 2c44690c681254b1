/*
 * Crops a textured GUI quad to a sub-rectangle given in screen pixels. The quad is resized, its
 * position is shifted by the crop's edge offset plus half the change in size, and its mesh UVs are
 * narrowed to the same region. The constructor records the full pixel size and the starting
 * position once. Every later call is computed from those, so repeated calls replace each other
 * rather than add up.
 */
using UnityEngine;

namespace Framework {
  public class GuiMask {
    IGuiTexture tex;
    MyVector2 texSize;
    MyVector2 texPos0;
    float uRange = 1f;
    //constructor
    public GuiMask(IGuiTexture _tex) {
      tex = _tex;
      texSize = tex.sizes.convert(CoordSpace.CS_SCREEN);
      texPos0 = tex.trnsfrm.localPosition;
    }
    public void setWidth(float _maskWidthPixels, float _uRange = 1f) {
      // uRange is stored, so it keeps scaling the u coordinates on later setHeight and setPlace
      // calls too.
      uRange = _uRange;
      setPlace(_maskWidthPixels, -1, 0, 0);
    }
    public void setHeight(float _maskHeightPixels) {
      setPlace(-1, _maskHeightPixels, 0, 0);
    }
    public void setWidthAndHeight(float _maskWidthPixels, float _maskHeightPixels) {
      setPlace(_maskWidthPixels, _maskHeightPixels, 0, 0);
    }
    public void setPlace(float _maskWidthPixels, float _maskHeightPixels, float _maskLeftEdgePixels, float _maskBottomEdgePixels) {
      Mesh mesh = (tex.trnsfrm as GuiTransform).transform.GetComponent<MeshFilter>().mesh;
      // A negative size means the full texture size is kept on that axis.
      if (_maskWidthPixels < 0) _maskWidthPixels = texSize.x;
      if (_maskHeightPixels < 0) _maskHeightPixels = texSize.y;
      tex.sizes = MyVector2.set(_maskWidthPixels, _maskHeightPixels);
      // Example: a 200-pixel-wide texture cropped to 50 pixels from the left edge shifts x by
      // 0.5*(50-200) = -75 pixels before conversion to viewport units.
      tex.trnsfrm.localPosition = texPos0 + MyVector2.set(_maskLeftEdgePixels + 0.5f * (_maskWidthPixels - texSize.x), _maskBottomEdgePixels + 0.5f * (_maskHeightPixels - texSize.y)).convert(CoordSpace.CS_VIEWPORT);
      // Unity's mesh.uv returns a copy, so the edited array has to be assigned back below.
      Vector2[] uva = mesh.uv;
      // Corners run top-left, top-right, bottom-left, bottom-right. u spans left/W to
      // (left+width)/W, scaled by uRange, and v spans bottom/H to (bottom+height)/H.
      uva[0].Set(uRange * (_maskLeftEdgePixels / texSize.x), (_maskBottomEdgePixels + _maskHeightPixels) / texSize.y);
      uva[1].Set(uRange * (_maskLeftEdgePixels + _maskWidthPixels) / texSize.x, (_maskBottomEdgePixels + _maskHeightPixels) / texSize.y);
      uva[2].Set(uRange * (_maskLeftEdgePixels / texSize.x), _maskBottomEdgePixels / texSize.y);
      uva[3].Set(uRange * (_maskLeftEdgePixels + _maskWidthPixels) / texSize.x, _maskBottomEdgePixels / texSize.y);
      mesh.uv = uva;
    }
  }
}
