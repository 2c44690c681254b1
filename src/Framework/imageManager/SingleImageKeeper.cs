/*
 * Tracks one texture for an image id. The first listener starts a load through Gameplus, and
 * listeners arriving during the load are queued. Once the result arrives, every later listener is
 * answered at once.
 */
using UnityEngine;
using com.renvoto.gameplus;
using Framework.misc;

namespace Framework.imageManager
{
    public class SingleImageKeeper : IImageKeeper
    {
        #region IImageKeeper impl
        void IImageKeeper.addListener(string imageId, string imageFileName, string imageUrl,
            int image_flags, _IImageListener listener)
        {
            // Loaded, even as null: answer immediately with ORIGINAL_NULL or ORIGINAL_NOTNULL.
            if (!(this.mTexture is TextureLoadingState))
            {
                listener.onImageChanged(this.mTexture as Texture2D, this.mTexture != null ? IMAGE_RELEVANCE.ORIGINAL_NOTNULL : IMAGE_RELEVANCE.ORIGINAL_NULL);
                return;
            }

            this.mListeners.Add(listener);
            if (TextureLoadingState.LOADING_NOT_STARTED.Equals(this.mTexture))
            {
                this.mTexture = TextureLoadingState.LOADING_IN_PROGRESS;
                IGpMisc misc = Gameplus.getMisc();
                if (null != misc)
                {
                    misc._loadImage(imageId, imageFileName, imageUrl, image_flags);
                }
            }
        }

        void IImageKeeper.onImageLoaded(string imageId, string imageFileName, Texture2D texture)
        {
            this.mTexture = texture;

            // The list is detached before notifying; because the slot now holds the result, later
            // addListener calls answer directly.
            ShortList<_IImageListener> listeners = this.mListeners;
            this.mListeners = null;
            if (null != listeners)
            {
                foreach (var listener in listeners)
                {
                    listener.onImageChanged(texture, this.mTexture != null ? IMAGE_RELEVANCE.ORIGINAL_NOTNULL : IMAGE_RELEVANCE.ORIGINAL_NULL);
                }
            }
        }
        #endregion


        /// <summary>
        /// Holds either a TextureLoadingState value or the loaded Texture2D, which may be null.
        /// </summary>
        private object mTexture = TextureLoadingState.LOADING_NOT_STARTED;
        private ShortList<_IImageListener> mListeners = new ShortList<_IImageListener>();
    }
}
