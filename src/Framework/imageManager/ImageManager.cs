/*
 * Hands out textures per image id, keeping one IImageKeeper per id and a cache of textures read
 * from disk. loadImage wraps the caller's callback in an _ImageListener and registers it with that
 * id's keeper, creating the keeper from the flags on first use. For static images it may answer
 * early from the app directory. Finished downloads come back through _onImageLoaded, which reads
 * the file and passes the texture to the keeper for that id.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using com.renvoto.gameplus;

/// <summary>
/// Singleton
/// </summary>
namespace Framework.imageManager
{
    public partial class ImageManager : IGpClient
    {
        /// <summary>
        /// Bit flags: SMALL is 1, BIG is 2 and STATIC is 16.
        /// </summary>
        public const int IMG_FLAG_SMALL = 1 << 0;
        public const int IMG_FLAG_BIG = (1 << 0) << 1;
        public const int IMG_FLAG_STATIC = (1 << 0) << 4;


        #region singlton ceremoney
        private string mAppDir;

        private ImageManager()
        {
            this.mAppDir = BelvoNo.getMisc().getAppDirectory() + "/";
        }

        private static ImageManager _inst = null;
        public static ImageManager @get()
        {
            if (_inst == null) { _inst = new ImageManager(); }
            return _inst;
        }
        #endregion


        #region IGpClient impl
        public void loadImage<T>(
            string imageId, string imageFileName, string imageUrl, int image_flags,
            IOnImageLoaded<T> callback, T _callback_arg
            ) 
        {
            if (null == imageFileName || null == imageUrl) { return; }

            IImageKeeper keeper;

            // The keeper type is fixed by the flags of the first request for an id; later requests
            // reuse it whatever their flags.
            if (!mKeepers.TryGetValue(imageId, out keeper))
            {
                mKeepers.Add(imageId, keeper = this.createImageKeeper(image_flags));
            }

            _IImageListener listener = new _ImageListener<T>(callback, _callback_arg);
            keeper.addListener(imageId, imageFileName, imageUrl, image_flags, listener);

            // Static images may be served from disk, but only if the listener has not yet received
            // anything at DISK_CACHE_NOTNULL relevance or above.
            if (ImageManager.IMG_FLAG_STATIC == (image_flags & ImageManager.IMG_FLAG_STATIC)
                && listener.getHighestRelevance() < (int)IMAGE_RELEVANCE.DISK_CACHE_NOTNULL
                )
            {
                Texture2D tLocal = this.tryGetImageFromDiscCache(imageFileName, image_flags);
                if (null != tLocal)
                {
                    listener.onImageChanged(tLocal, IMAGE_RELEVANCE.DISK_CACHE_NOTNULL);
                }
            }
        }

        public void _onImageLoaded(string _str)
        {
            string imageId;
            string imageFileName;

            try 
            {
                // Any parsing problem, such as fewer than two parts, drops the notification
                // silently.
                String[] temp = this.split(_str);
                imageId = temp[0];
                imageFileName = temp[1];
            }
            catch (Exception)
            {
                return;
            }

            Texture2D texture = this.createTextureFromImageFile(imageFileName);

            // The texture is read even when no keeper exists for this id, and is then discarded.
            if (this.mKeepers.ContainsKey(imageId))
            {
                this.mKeepers[imageId].onImageLoaded(imageId, imageFileName, texture);
            }
        }
        #endregion


        private Dictionary<string, IImageKeeper> mKeepers = new Dictionary<string, IImageKeeper>();

        private IImageKeeper createImageKeeper(int image_flags)
        {
            // Either size flag selects the two-slot keeper; otherwise a single-slot one is used.
            IImageKeeper keeper = ((IMG_FLAG_SMALL == (image_flags & IMG_FLAG_SMALL)) || (IMG_FLAG_BIG == (image_flags & IMG_FLAG_BIG))) ? (IImageKeeper)new BigNSmallImageKeeper() : new SingleImageKeeper();

            return keeper;
        }

        public Texture2D createTextureFromImageFile(string imageFileName)
        {
            String file = this.mAppDir + imageFileName;
            
            try
            {
                FileStream fin = File.OpenRead(file);
                
                // File layout: width and height as 4-byte little-endian ints, then the encoded
                // image. Bytes 0x00 0x01 0x00 0x00 give 256.
                int texWidth = fin.ReadByte() + (fin.ReadByte() << 8) + (fin.ReadByte() << 16) + (fin.ReadByte() << 24);
                int texHeight = fin.ReadByte() + (fin.ReadByte() << 8) + (fin.ReadByte() << 16) + (fin.ReadByte() << 24);

                byte[] bytes = new byte[fin.Length - 8];
                fin.Read(bytes, 0, bytes.Length);
                fin.Dispose();

                Texture2D texture = new Texture2D(texWidth, texHeight, TextureFormat.ARGB4444, false);
                texture.LoadImage(bytes);

                return texture;
            }
            catch (Exception)
            {
                // Any read or decode failure returns null.
                return null;
            }
        }

        private Dictionary<string, Texture2D> discCache = new Dictionary<string, Texture2D>();
        private Texture2D tryGetImageFromDiscCache(string imageFileName, int image_flags)
        {
            // SMALL wins when both size flags are set; the prefix matches the file names the
            // keepers load under.
            if (ImageManager.IMG_FLAG_SMALL == (ImageManager.IMG_FLAG_SMALL & image_flags))
            {
                imageFileName = "s" + imageFileName;
            }
            else if (ImageManager.IMG_FLAG_BIG == (ImageManager.IMG_FLAG_BIG & image_flags))
            {
                imageFileName = "b" + imageFileName;
            }

            if (discCache.ContainsKey(imageFileName))
            {
                return discCache[imageFileName];
            }

            // Null results are cached too, so a missing file is not looked up again.
            Texture2D ret = this.createTextureFromImageFile(imageFileName);
            discCache.Add(imageFileName, ret);
            return ret;
        }
    }
}
