/*
 * Holds one shared static NotifyEvent, RefreshUI, for the whole program.
 */
using Utility.ServoDataStructure;

namespace ServoNetworkDebug
{
    class NotifyManager
    {
        public static NotifyEvent RefreshUI = new NotifyEvent();

    }
}
