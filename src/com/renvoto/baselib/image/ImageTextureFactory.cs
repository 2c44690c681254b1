/*
 * Builds textures from image files under the app directory, optionally cached by file name. Each
 * file starts with width and height as little-endian 32-bit integers, followed by image bytes
 * handed to Texture2D.LoadImage.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace com.renvoto.baselib.image
{
	public static class ImageTextureFactory
	{
		private static Dictionary<String, Texture2D> discCache = new Dictionary<String, Texture2D>();
		private static string _mAppdir = null;
		private static string mAppdir
		{
			get 
			{
				if(_mAppdir == null)
				{
					// Computed once; with the no-op misc service it becomes "/".
					_mAppdir = BelvoNo.getMisc().getAppDirectory() + "/";
				}
				return _mAppdir;
			}
		}

		public static Texture2D createTextureFromImageFile(string imageFileName)
		{
			try
			{
                FileStream fs = File.OpenRead( mAppdir + imageFileName );
                // Bytes 0x00, 0x02, 0x00, 0x00 give 512.
                int width = fs.ReadByte() + ( fs.ReadByte() << 8 ) + ( fs.ReadByte() << 16 ) + ( fs.ReadByte() << 24 );
                int height = fs.ReadByte() + ( fs.ReadByte() << 8 ) + ( fs.ReadByte() << 16 ) + ( fs.ReadByte() << 24 );
                byte[] rawdata = new byte[fs.Length-8];
                fs.Read( rawdata, 0, rawdata.Length );
                fs.Dispose();

                Texture2D texture = new Texture2D( width, height );
                texture.LoadImage( rawdata );
				return texture;
			}
			catch(Exception ex)
			{
				// Any failure, such as a missing file, yields null.
				return null;
			}
		}

		public static Texture2D tryGetImageFromDiscCache(String imageFileName)
		{
			if( discCache.ContainsKey(imageFileName) ) 
			{
				return discCache[imageFileName];
			}
			else
			{
				Texture2D texture = createTextureFromImageFile(imageFileName);
				// Null results are cached too, so that name is not read again.
				discCache.Add(imageFileName, texture);
				return texture;
			}
		}
	}
}
