/*
 * Unity component that gives access to the Odnoklassniki integration and forwards string callbacks
 * to it. Awake records the instance, and the static get() lazily creates and caches an
 * _OkServiceAndroid on Android, returning null on other platforms or before any Awake. Sign-in
 * callbacks go to the client produced by the subclass's client() factory, while viewer info goes
 * to the service, so _onGetViewerInfo does nothing unless get() has already built the service.
 */
using UnityEngine;
using com.renvoto.baselib.utils;

namespace com.renvoto.okplus
{
    public abstract class OkPlus : MonoBehaviour
    {
        /// <summary>
        /// Subclass factory for the object that receives sign-in callbacks; called lazily through
        /// getClient.
        /// </summary>
        protected abstract OkClient client();

        private static OkPlus _instance;

        private _OkServiceBase mService;
        private _OkClient     _mClient;

        private _OkClient getClient( )
        {
            if( _mClient == null )
            {
                // If client() returns null it is asked again on the next call, since nothing is
                // cached.
                _mClient = client();
            }

            return _mClient;
        }

        void Awake() {
            // Whichever instance ran Awake last becomes the one get() uses.
            _instance = this;
        }

        public static IOk get() {
            if (null == _instance) {
                return null;
            }

            if( _instance.mService != null )
            	return _instance.mService;

            _OkServiceBase rm = null;

            // Only Android gets a service; elsewhere get() returns null each call and caches
            // nothing.
            switch( Application.platform )
            {
                case RuntimePlatform.Android:
                    rm = new _OkServiceAndroid();
                break;
                default:
                    return null;
            }

            _instance.mService = rm;

            return _instance.mService;
        }

        private void _onSignInSucceeded(string _str)
        {
            if(getClient() != null)
            {
                getClient()._onSignInSucceeded( _str );
            }
        }

        private void _onSignInFailed(string _str)
        {
            if(getClient() != null)
            {
                getClient()._onSignInFailed( _str );
            }
        }

        private void _onSignedOut(string _str)
        {
            if(getClient() != null)
            {
                getClient()._onSignedOut( _str );
            }
        }

        private void _onGetViewerInfo(string _str)
        {
            // Silently dropped while mService is null, that is, before the first successful get().
            if(mService != null)
            {
                mService.onGetViewerInfo(_str);
            }   
        }
    }
}
