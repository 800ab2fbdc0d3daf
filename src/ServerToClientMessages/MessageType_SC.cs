/*
 * Reads the message type from the start of a server-to-client byte buffer, so a receiver can
 * choose which message class decodes the rest. Only the single-field header struct is marshalled,
 * so the buffer must hold at least its size; any further bytes are ignored.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace TCP_Messages.ServerToClientMessages
{
    public class MessageType_SC : Component
    {
       

        public MessageType_SC(){
        }

        public MessagesTypes_SC GetMessageType(byte[] message){
            UnmanagedMessagesTypes_SC unmanagedMessage = RawDeserialize(message, typeof(UnmanagedMessagesTypes_SC));

            return unmanagedMessage.messageType;
            
        }

        private UnmanagedMessagesTypes_SC RawDeserialize(byte[] rawdatas, Type unmanagedType){

            // The size comes from the header struct alone, which holds one int-based enum.
            int rawSize = Marshal.SizeOf(unmanagedType);
            IntPtr buffer = Marshal.AllocHGlobal(rawSize);
            try
            {
                Marshal.Copy(rawdatas, 0, buffer, rawSize);
                UnmanagedMessagesTypes_SC retobj = (UnmanagedMessagesTypes_SC)Marshal.PtrToStructure(buffer, unmanagedType);
                return retobj;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        
        }

    }

}
