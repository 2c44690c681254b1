/*
 * Empty base type that every dispatched command derives from.
 */
namespace Framework
{
    public class Cmd
    {
        public Cmd() { }
    }
}
