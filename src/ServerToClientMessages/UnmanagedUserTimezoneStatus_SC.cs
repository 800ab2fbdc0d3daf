/*
 * Sequential layout of a user timezone status reply: message type, then device, timezone and
 * employee ids, then one status flag.
 */
using System;
using System.Runtime.InteropServices;

namespace TCP_Messages.ServerToClientMessages
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct UnmanagedUserTimezoneStatus_SC
    {
        public int messageType;
        public int deviceId;
        public int timezoneId;
        public int employeeId;
        public bool status;
    }
}
