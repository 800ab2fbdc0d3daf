/*
 * Sequential layout of a saved-in-terminal reply: message type, device, enrolled user, then two
 * outcome flags, in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace TCP_Messages.ServerToClientMessages
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct UnmanagedUserSavedInTerminal_SC
    {
        public int messageType;
        public int deviceID;
        public int enrollNumber;
        public bool isSavedOK;
        public bool isCommandComplete;
    }
}
