/*
 * Four game states numbered 0 to 3, so default(GameState) is GAME_SCR.
 */
namespace Framework
{
    public enum GameState
    {
        GAME_SCR,
        LOBBY_SCR,
        START_SCR,
        TOP_SCR
    }
}
