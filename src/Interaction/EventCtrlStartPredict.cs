    /*
     * Asks for shot prediction with the current help flags. The constructor takes superHelp, then
     * isLargeHelp, then timeHelp, which differs from the field order.
     */
    using UnityEngine;
    using Framework;

    namespace Interaction
    {
          public class EventCtrlStartPredict {
            public bool superHelp;
            public bool timeHelp;
            public bool isLargeHelp;
            public bool isStart; 
            public EventCtrlStartPredict(bool _isStart, bool _superHelp, bool _isLargeHelp, bool _timeHelp) {
                superHelp = _superHelp;
                isLargeHelp = _isLargeHelp;
                timeHelp = _timeHelp;
                isStart = _isStart;
            }
        }
    }
