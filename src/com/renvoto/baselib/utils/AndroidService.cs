/*
 * Wraps one Java object reached through a static method of a named class and, when an entry name
 * is given, through a method on its result. If any step throws, the object stays null, an error is
 * logged, and every call becomes a no-op, with typed calls returning default(T).
 */
using System;
using UnityEngine;

namespace com.renvoto.baselib.utils {
	public class AndroidService {

		private System.Object mJava;

		public AndroidService( String clsName, String clsStaticMethodName, String _androidEntry = null )
		{
			try { 
				// Only the class handle is disposed here, not the object kept in mJava.
				using(AndroidJavaClass jcls = new AndroidJavaClass( clsName ))
				{
					AndroidJavaObject retObj = jcls.CallStatic<AndroidJavaObject>(clsStaticMethodName);
					if(_androidEntry == null)
					{
						mJava = retObj;
					}
					else
					{
						mJava = retObj.Call<AndroidJavaObject>(_androidEntry);
					}
				}
			}
			catch(Exception ex)
			{
				mJava = null;
				Debug.LogError("GameplusError:: android_java_object \"" + _androidEntry + "\" is null");
			}
		}

		public bool isServiceAvailable()
		{
			return null != mJava; 
		}

		public T callAndroid<T>(String _method, params System.Object[] args)
		{
			T value = default(T);
			
			if(isServiceAvailable())
			{
				value = (mJava as AndroidJavaObject).Call<T>( _method, args);
			}
			return value;
		}

		public void callAndroid(String _method, params System.Object[] args)
		{
			if(isServiceAvailable())
			{
				(mJava as AndroidJavaObject).Call( _method, args);
			}
		}
	}
}
