/*
 * Event arguments carrying one enable flag, set by the constructor and changeable afterwards.
 */
using System;

namespace Utility
{
    public class ControlEnableState : EventArgs
    {
        public bool EnableState { get; set; }
        public ControlEnableState(bool state)
        {
            EnableState = state;
        }
    }
}
