/*
 * Empty virtual callbacks for sign-in, sign-out and share events; subclasses override only the
 * ones they need.
 */
namespace com.renvoto.fbplus
{
    public class FbClient
    {
        public FbClient() {}


        public virtual void onSignInSucceeded()
        {
        }


        public virtual void onSignedOut()
        {
        }


        public virtual void onSharePostPerformed()
        {
        }
    }
}
