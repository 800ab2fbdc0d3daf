/*
 * Server-to-client acknowledge record: two integers followed by a 70-byte parameter block laid out
 * inline when marshalled.
 */
using System;


namespace TCP_Messages.ServerToClientMessages
{
    [Serializable]
    public struct UnmanagedResponseAcknowledge_SC
    {
        public int messageType;
        public int deviceID;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 70)]
	    public byte[] parameter;
    }
}
