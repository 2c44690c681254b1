/*
 * Routes commands through a tree of dispatchers. Query commands go down: they are raised here,
 * then wrapped and passed to each child unless a listener calls takeOffQ. Answer commands go up:
 * each ancestor's onCmdA may stop them by returning false, and only the root raises them as
 * events.
 */
namespace Framework
{
    public class CmdDispatcher : EventDispatcher
    {
        private CmdDispatcher parent;
        private bool bTakeOffQ = false;
        private CmdQTransfer2Childs qTransfer = new CmdQTransfer2Childs();
        /// <summary>
        /// The flag is cleared before each dispatch, so a takeOffQ from an earlier command cannot
        /// block this one from reaching the children.
        /// </summary>
        protected void dispatchCmdQ(Cmd cmdQ) { bTakeOffQ = false; this.dispatchEvent(cmdQ); if (!bTakeOffQ) {qTransfer.cmdQ = cmdQ; this.dispatchEvent(qTransfer);}}
        protected void dispatchCmdA(Cmd cmdA) { if (parent != null) parent.onCmdAprivate(cmdA); else this.dispatchEvent(cmdA); }
        protected virtual bool onCmdA(Cmd cmdA) { return true; }
        protected void takeOffQ() {bTakeOffQ = true;}

        /// <summary>
        /// A child subscribes to its parent's wrapper events at construction, which is how
        /// forwarded queries reach it.
        /// </summary>
        public CmdDispatcher(CmdDispatcher _parent) { if ((parent = _parent) != null) _parent.addEventListener<CmdQTransfer2Childs>((cmd) => {dispatchCmdQ(cmd.cmdQ);});}
        private void onCmdAprivate(Cmd cmdA) { if (onCmdA(cmdA)) dispatchCmdA(cmdA); }
        private class CmdQTransfer2Childs: Cmd {public Cmd cmdQ;}
    }
}
