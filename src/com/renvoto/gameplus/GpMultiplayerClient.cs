/*
 * Concrete multiplayer client whose hooks are all empty. Constructing it runs the base
 * constructor, which makes it the instance that _GpMultiplayerClient.get() returns, so the
 * services' opponent queries read from it. service fetches the multiplayer interface from Gameplus
 * on each access.
 */
namespace com.renvoto.gameplus
{
public class GpMultiplayerClient : com.renvoto.gameplus._GpMultiplayerClient
{
    public GpMultiplayerClient() {}


    public IGpMultiplayer service
    {
        get { return global::Gameplus.getMultiplayer(); }
    }


    public override void onInvitationReceived(IGpPlayer _player, string _invitationId)
    {
    }

    public override void onRoomConnected(int roomId, int socket)
    {
    }

    public override void onRoomCreated(int roomId, int socket, long timestampmillis)
    {
    }

    public override void onRoomDisconnected()
    {
    }

    public override void onRealTimeMessageReceived(string _msg)
    {
    }

    public override void onSwitchToWaitScreen(bool bWait)
    {
    }

    public override void onOpponentLoaded(IGpPlayer opp)
    {
    }

    public override void onOpponentLoaded2(string oppQid)
    {
    }
}
}
