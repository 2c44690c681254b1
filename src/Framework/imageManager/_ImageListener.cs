/*
 * Adapts an IOnImageLoaded<T> callback, forwarding an image only when it is more relevant than any
 * forwarded before.
 */
using UnityEngine;

namespace Framework.imageManager
{
    public class _ImageListener<T> : _IImageListener
    {
        public _ImageListener(IOnImageLoaded<T> _callback, T _arg)
        {
            this.arg = _arg;
            this.callback = _callback;
        }


        #region _IImageListener impl
        public void onImageChanged(Texture2D image, IMAGE_RELEVANCE relevance)
        {
            // Only strictly greater relevance passes, so equal relevance is ignored; since the
            // start value is ORIGINAL_NULL, a null original result never reaches the callback.
            if ((byte)relevance > this.highestRelevance)
            {
                this.highestRelevance = (byte)relevance;
                this.callback.onImageLoaded(image, this.arg);
            }
        }

        public byte getHighestRelevance()
        {
            return this.highestRelevance;
        }
        #endregion


        private T arg;
        private IOnImageLoaded<T> callback;
        private byte highestRelevance = (byte)IMAGE_RELEVANCE.ORIGINAL_NULL;
    }
}
