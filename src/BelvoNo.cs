/*
 * Chooses platform services once in Awake and exposes them through static getters that return null
 * until Awake has run. On Android a misc and an image service are created. Elsewhere only a no-op
 * misc service is set, so getImage returns null and _onImageFileSaved does nothing.
 */
using UnityEngine;
using com.renvoto.baselib.misc;
using com.renvoto.baselib.image;

public class BelvoNo : MonoBehaviour {

	private static BelvoNo _instance;
	
	private ITorlafenMisc mMisc;
	private ImageServiceBase mImage;

	private void Awake()
	{
		_instance = this;
		switch( Application.platform )
		{
			case RuntimePlatform.Android:
				mMisc = new com.renvoto.baselib.misc.impl.MiscServiceAndroid();
				mImage = new com.renvoto.baselib.image.ImageServiceAndroid();
				break;
			default:
				mMisc = new com.renvoto.baselib.misc.impl.MiscServiceDumb();
				break;
		}
	}
    public static ITorlafenMisc getMisc()
    {
            if (_instance)
            {
                return _instance.mMisc;
            }
            return null;
    }
	public static ITorlafenImage getImage()
	{
		return _instance ? _instance.mImage : null;
	}
	
	private void _onImageFileSaved(string _args)
	{
		if(mImage != null)
			mImage.onImageFileSaved(_args);
	}

}
