/*
 * Slides a GUI element from its current position to (_x, _y) over _time seconds on an ease-out
 * sine curve, using two independent tweens, one per axis.
 */
using UnityEngine;
using Framework;
using Framework.Tweener;

namespace Interface
{
    /// <summary>
    /// Анимация подключения в таблице нового ачивмента
    /// </summary>
    public class ItemAnim
    {
        public ItemAnim(IGuiTransform _img, float _x, float _y, float _time)
        {
            Tweener.addTween(new TweenParams(_img.localPosition.x, _x, _time, Transition.Type.EASE_OUT_SINE,
                onChangeX, _img, null, null));
            Tweener.addTween(new TweenParams(_img.localPosition.y, _y, _time, Transition.Type.EASE_OUT_SINE, 
                onChangeY, _img, null, null));
            
        }


        /// <summary>
        /// Each callback rewrites one coordinate and keeps the other, so the X and Y tweens do not
        /// overwrite each other.
        /// </summary>
        private void onChangeX(float _val, object _params)
        {
            IGuiTransform img = _params as IGuiTransform;
            img.localPosition = new MyVector2(_val, img.localPosition.y);
        }

        private void onChangeY(float _val, object _params)
        {
            IGuiTransform img = _params as IGuiTransform;
            img.localPosition = new MyVector2(img.localPosition.x, _val);
        }
    }
}
