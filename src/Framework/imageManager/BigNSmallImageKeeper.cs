/*
 * Tracks a small and a big version of one image. Each slot holds a TextureLoadingState, a loaded
 * Texture2D (possibly null), or, for the big slot, a deferred request. addListener answers from
 * what is loaded, offers the other size as a substitute, queues the listener and starts a load
 * named with an "s" or "b" prefix. A big request made while the small one is loading waits for it.
 * onImageLoaded reads the size from the prefix, stores the texture, notifies both lists and starts
 * any waiting big load.
 */
using UnityEngine;
using Framework.misc;
using com.renvoto.gameplus;

namespace Framework.imageManager
{
    /// <summary>
    /// Remembers the URL and flags of the first big request deferred while the small image loads.
    /// </summary>
    class PendingBigImageLoadReq
    {
        public PendingBigImageLoadReq(string _image_url, int _image_flags)
        {
            this.image_url = _image_url;
            this.image_flags = _image_flags;
        }

        public string image_url { get; private set; }
        public int image_flags { get; private set; }
    }

    public class BigNSmallImageKeeper : IImageKeeper
    {
        #region IImageKeeper impl
        void IImageKeeper.addListener(string imageId, string imageFileName, string imageUrl,
            int image_flags, _IImageListener listener)
        {
            // Big loads wait for the small one: the first deferred request is kept, and later ones
            // only add their listener.
            if (!this.isSmall(image_flags) && TextureLoadingState.LOADING_IN_PROGRESS.Equals(this.mTextureSmll))
            {
                if (!(this.mTextureBigg is PendingBigImageLoadReq))
                {
                    this.mTextureBigg = new PendingBigImageLoadReq(imageUrl, image_flags);
                }
                this.mListenersBigg.Add(listener);
                return;
            }

            object oCur = this.isSmall(image_flags) ? this.mTextureSmll : this.mTextureBigg;
            object oPending = this.isSmall(image_flags) ? this.mTextureBigg : this.mTextureSmll;
            // If the slot is already loaded, reply at once. A null result there is replaced by the
            // other size's texture as a substitute; with no texture at all the reply is
            // ORIGINAL_NULL.
            if (!(oCur is TextureLoadingState))
            {
                Texture2D tFinal = (oCur as Texture2D) ?? (oPending is Texture2D ? oPending as Texture2D : null);
                listener.onImageChanged(tFinal, null == tFinal ? IMAGE_RELEVANCE.ORIGINAL_NULL :
                    ((null == oCur) ? IMAGE_RELEVANCE.SUBSTITUTE_NOTNULL : IMAGE_RELEVANCE.ORIGINAL_NOTNULL));
                return;
            }
            // Still loading: hand over the other size right away, then queue the listener for the
            // real one.
            if (oPending is Texture2D)
            {
                listener.onImageChanged(oPending as Texture2D, IMAGE_RELEVANCE.SUBSTITUTE_NOTNULL);
            }
            this.getListeners(isSmall(image_flags)).Add(listener);
            // Only the first request starts a load; later ones just wait in the list.
            if (TextureLoadingState.LOADING_NOT_STARTED.Equals(oCur))
            {
                if (this.isSmall(image_flags)) { this.mTextureSmll = TextureLoadingState.LOADING_IN_PROGRESS; }
                else { this.mTextureBigg = TextureLoadingState.LOADING_IN_PROGRESS; }

                IGpMisc misc = Gameplus.getMisc();
                if (null != misc)
                {
                    misc._loadImage(imageId, (this.isSmall(image_flags) ? "s" : "b") + imageFileName, imageUrl, image_flags);
                }
            }
        }

        void IImageKeeper.onImageLoaded(string imageId, string imageFileName, Texture2D texture)
        {
            // The size comes from the "s" or "b" prefix added when the load was requested.
            bool bSmll = imageFileName.StartsWith("s");

            if (bSmll)
            {
                this.mTextureSmll = texture;
            }
            else
            {
                this.mTextureBigg = texture;
            }

            // This size is now loaded, so addListener answers directly from here on and its list
            // is dropped.
            ShortList<_IImageListener> curs = this.getListeners(bSmll, true); // loaded -> little need to keep them
            if (null != curs)
            {
                foreach (_IImageListener listener in curs)
                {
                    listener.onImageChanged(texture, null != texture ? IMAGE_RELEVANCE.ORIGINAL_NOTNULL : IMAGE_RELEVANCE.ORIGINAL_NULL);
                }
            }

            ShortList<_IImageListener> subs = this.getListeners(!bSmll); // not deleting after since loading of it might not be complete
            // A null result is not offered to the other size's listeners.
            if ((null != subs) && (null != texture))
            {
                foreach (_IImageListener listener in subs)
                {
                    listener.onImageChanged(texture, IMAGE_RELEVANCE.SUBSTITUTE_NOTNULL);
                }
            }

            // Releases a big load held back in addListener, stripping the "s" prefix and using the
            // saved URL and flags.
            if (bSmll && this.mTextureBigg is PendingBigImageLoadReq)
            {
                PendingBigImageLoadReq pend = this.mTextureBigg as PendingBigImageLoadReq;
                this.mTextureBigg = TextureLoadingState.LOADING_IN_PROGRESS;

                IGpMisc misc = Gameplus.getMisc();
                if (null != misc)
                {
                    misc._loadImage(imageId, "b" + imageFileName.Substring(1), pend.image_url, pend.image_flags);
                }
            }
        }
        #endregion


        private object mTextureSmll = TextureLoadingState.LOADING_NOT_STARTED;
        private object mTextureBigg = TextureLoadingState.LOADING_NOT_STARTED;

        private ShortList<_IImageListener> mListenersSmll = new ShortList<_IImageListener>();
        private ShortList<_IImageListener> mListenersBigg = new ShortList<_IImageListener>();

        private bool isSmall(int image_flags)
        {
            return ImageManager.IMG_FLAG_SMALL == (ImageManager.IMG_FLAG_SMALL & image_flags);
        }

        /// <summary>
        /// With bNullifyAfterReturn the list is returned once and then forgotten.
        /// </summary>
        private ShortList<_IImageListener> getListeners(bool bSmll, bool bNullifyAfterReturn = false)
        {
            ShortList<_IImageListener> ret = bSmll ? mListenersSmll : mListenersBigg;

            if (bNullifyAfterReturn)
            {
                if (bSmll) { mListenersSmll = null; }
                else { mListenersBigg = null; }
            }

            return ret;
        }
    }
}
