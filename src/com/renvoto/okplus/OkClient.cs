/*
 * Concrete OK client whose sign-in, sign-in failure and sign-out hooks are all empty.
 */
namespace com.renvoto.okplus
{
public class OkClient : com.renvoto.okplus._OkClient
{
    public OkClient() {}

    public override void onSignInSucceeded()
    {
    }


    public override void onSignInFailed()
    {
    }


    public override void onSignedOut()
    {
    }

}
}
