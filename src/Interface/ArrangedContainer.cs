using System.Collections.Generic;
using Shared;

namespace Interface
{
    /// <summary> Контейнер. </summary>
    public class ArrangedContainer
    {
        /// <summary> Массив элементов. </summary>
        private List<object> itemsArray;

        /// <summary> Конструктор. </summary>
        public ArrangedContainer()
        {
            itemsArray = new List<object>();
        }

        /// <summary> Добавить элемент. </summary>
        public void addItem(object _img)
        {
            // Duplicates are allowed; findIndex returns the first.
            itemsArray.Add(_img);
        }

        /// <summary> Получить элемент по индексу в массиве. </summary>
        public object getElement(int _i)
        {
            return itemsArray[_i];
        }

        /// <summary> Удалить элемент. </summary>
        public int removeItem(object _item)
        {
            // Returns -1 and removes nothing when the item is absent.
            int _i = findIndex(_item);
            removeItemByIndex(_i);
            return _i;
        }

        /// <summary> Найти индекс элемента. </summary>
        public int findIndex(object _item)
        {
            for (int i = 0; i < itemsArray.Count; i++)
            {
                // Reference comparison, not Equals.
                if (itemsArray[i] == _item)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary> 
        /// Удалить элемент по индексу. </summary>
        public object removeItemByIndex(int _i)
        {
            // Only -1 is treated as absent; other bad indexes throw.
            if (_i == -1)
            {
                return null;
            }
            object _item = itemsArray[_i];
            itemsArray.RemoveAt(_i);
            return _item;
        }

        /// <summary> Количество элементов. </summary>
        public int getCount()
        {
            return itemsArray.Count;
        }

        /// <summary> Очистить массив.  </summary>
        public void clear()
        {
            itemsArray.Clear();
        }
    }
}
