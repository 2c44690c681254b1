/*
 * Byte-sized coordinate space codes 1 to 4; the default value 0 matches no member.
 */
namespace Framework
{
    public enum CoordSpace : byte
    {
        CS_VIEWPORT = 1,
        CS_SCREEN = 2,
        CS_WORLD = 3,
        CS_GAME = 4
    }
}
