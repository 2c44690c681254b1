/*
 * Positions ArrangedContainer items on slots from an IDisposition, in viewport coordinates. Items
 * must be in the container before these calls: addItem uses the last slot, and insertItem and
 * updatePositions move every item from index _i on, at once when time is 0 or otherwise through a
 * new ItemAnim.
 */
using Framework;
using Shared;

namespace Interface
{
    /// <summary> Анимация вставки нового элемента. </summary>
    public class InsertItemAnim
    {
        /// <summary> Контейнер ничем не связанных контролов. </summary>
        private ArrangedContainer arrange;
        private IDisposition cellPos;

		public InsertItemAnim (IDisposition _cellPos, ArrangedContainer _arrange)
		{
			cellPos = _cellPos;
			arrange = _arrange;
		}

        /// <summary> Добавить в конец. </summary>
        public void addItem (IGuiTransform _img)
        {
			// This uses count − 1, so the image must already be the container's last element.
			UnityEngine.Vector3 vpos = cellPos.calcItemPos (arrange.getCount ()-1);
			_img.localPosition = new MyVector2 (vpos.x, vpos.y, CoordSpace.CS_VIEWPORT);		
        }

        public void insertItem(IGuiTransform _img, int _i, float _time)
        {
			UnityEngine.Vector3 vpos = cellPos.calcItemPos (_i);
			// Setting the inserted image first puts it in place at once, and the loop below then
			// reaches it with no distance left to travel.
			_img.localPosition = new MyVector2 (vpos.x, vpos.y, CoordSpace.CS_VIEWPORT);		
            updatePositions(_i, _time);
        }

        /// <summary> Пересчет позиции с анимацией. </summary>
        public void updatePositions(int _i, float _time)
        {
			for (int n = _i; n < arrange.getCount (); n++) {
				UnityEngine.Vector3 vpos = cellPos.calcItemPos (n);
				changePos (arrange.getElement (n) as IGuiTransform, vpos.x, vpos.y, _time);
			}
        }

        /// <summary> Меняем позицию без Insert'а </summary>
        private void changePos(IGuiTransform _img, float _x, float _y, float _time)
        {
            if (_time == 0)
                _img.localPosition = new MyVector2(_x, _y, CoordSpace.CS_VIEWPORT);
            else
            	new ItemAnim(_img, _x, _y, _time);
        }
    }
}
