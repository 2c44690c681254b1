/*
 * A Unity component whose subclasses supply an FbClient; the first Awake of any instance binds
 * that client into a single static service that every instance shares. get() creates the service
 * lazily. It picks an Android implementation on Android and a do-nothing one on other platforms,
 * then keeps that choice for the rest of the run. Each private handler takes one string and
 * forwards it to the matching service callback. While no service exists yet, the handlers do
 * nothing.
 */
using UnityEngine;

namespace com.renvoto.fbplus
{
	public abstract class FbPlus : MonoBehaviour
	{
        /// <summary>
        /// Shared by every FbPlus instance and by the static get(), so all instances talk to the
        /// same service.
        /// </summary>
        private static _FbPlusServiceBase service = null;
        private static bool clientBound = false;


        void Awake()
        {
            // Binds the client only when no client has been bound yet, so a second instance's client is
            // ignored.
            if (!clientBound)
            {
                // Set before init runs, so the flag stays set even if client() or init throws.
                clientBound = true;
                (get() as _FbPlusServiceBase).init(client());
            }
        }


        /// <summary>
        /// Called only from the first Awake; it may return null, since the service checks for a
        /// missing client before each notification.
        /// </summary>
        protected abstract FbClient client();


		public static IFbPlus get()
        {
            if (service != null)
                return service;

			switch (Application.platform)
            {
                case RuntimePlatform.Android: service = new _FbPlusServiceAndroid(); break;
                default: service = new _FbPlusServiceDumb(); break;
            }

            return service;
        }


        private void _onSignInSucc(string _str)
        {
			if (service != null)
                service.onSignInSucc(_str);                
        }


        private void _onSignOut(string _str)
        {
            if (service != null)
                service.onSignout(_str);
        }


        private void _onSharePostPerformed(string _str)
        {
            if (service != null)
                service.onSharePostPerformed(_str);
        }


        private void _onUserProfileLoaded(string _str)
        {
            if (service != null)
                service.onUserProfileLoaded(_str);
        }
    }
}
