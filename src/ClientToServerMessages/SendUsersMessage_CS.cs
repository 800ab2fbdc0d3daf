using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace TCP_Messages.ClientToServerMessages
{
    /// <summary>
    /// Class to serialize Users Message of the Client to Server type (Client implements).
    /// </summary>
    public class SendUsersMessage_CS
    {
        #region Fields.

        // Type of the message
        private MessagesTypes_CS _messageType;

        // List of users to serialize.
        private List<UnmanagedUser> _usersList;

        #endregion

        #region Constructors.

        /// <summary>
        /// Constructor of the class SendUsersMessage_CS.
        /// </summary>
        public SendUsersMessage_CS(){

            // Set here so every instance, including those created in GetObjectFromBytes, starts as
            // SendUsersMessage.
            this._messageType = MessagesTypes_CS.SendUsersMessage;
        
        }


        #endregion

        #region Serialize and Unserialize Method.

        /// <summary>
        /// Deserialize the byte array to a UnmanagedSendUsersMessage_CS structure with the users to save.
        /// </summary>
        /// <param name="rawdatas">Byte Array to deserialize.</param>
        /// <param name="unmanagedType">Type of the structure to deserialize.</param>
        /// <returns>UnmanagedSendUsersMessage_CS Structure</returns>
        private UnmanagedSendUsersMessage_CS RawDeserialize(byte[] rawdatas, Type unmanagedType)
        {

            // The block must be at least Marshal.SizeOf of the users struct; shorter input throws.
            int rawSize = Marshal.SizeOf(unmanagedType);
            IntPtr buffer = Marshal.AllocHGlobal(rawSize);
            try
            {
                Marshal.Copy(rawdatas, 0, buffer, rawSize);
                UnmanagedSendUsersMessage_CS retobj = (UnmanagedSendUsersMessage_CS)Marshal.PtrToStructure(buffer, unmanagedType);
                return retobj;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

        }

        /// <summary>
        /// Returns null on any marshalling error, including a users array whose length is not
        /// USERS_SEND.
        /// </summary>
        private byte[] SerializeExact(UnmanagedSendUsersMessage_CS unmanagedObj)
        {

            IntPtr allocCmdInfo = IntPtr.Zero;
            try
            {
                int sizeCmdInfo = Marshal.SizeOf(unmanagedObj);
                allocCmdInfo = Marshal.AllocHGlobal(sizeCmdInfo);

                Marshal.StructureToPtr(unmanagedObj, allocCmdInfo, false);
                byte[] buff = new byte[sizeCmdInfo];
                Marshal.Copy(allocCmdInfo, buff, 0, sizeCmdInfo);
                return buff;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                Marshal.FreeHGlobal(allocCmdInfo);
            }

        }

        /// <summary>
        /// Get the byte aray to send to the server.
        /// </summary>
        /// <returns>Byte Array to send.</returns>
        public byte[] GetByteListFromObject(){

            UnmanagedSendUsersMessage_CS unmanagedCMD;

            unmanagedCMD = new UnmanagedSendUsersMessage_CS();
            unmanagedCMD.messageType = Convert.ToInt32(this._messageType);
            // UsersList must hold exactly USERS_SEND (2) users: the struct uses a fixed-size
            // array, so other counts make marshalling fail and null is returned. A null list
            // throws here.
            unmanagedCMD.users = this._usersList.ToArray();

            return this.SerializeExact(unmanagedCMD);

        }

        /// <summary>
        /// Get the Message Object, from a byte array, to execute the request on the device.
        /// </summary>
        /// <param name="message">Byte array of the serialized message.</param>
        /// <returns>Message/Response Object.</returns>
        public SendUsersMessage_CS GetObjectFromBytes(byte[] message){

            SendUsersMessage_CS objMessage = new SendUsersMessage_CS();
            UnmanagedSendUsersMessage_CS unmanagedMessage = RawDeserialize(message, typeof(UnmanagedSendUsersMessage_CS));

            objMessage._messageType = (MessagesTypes_CS)unmanagedMessage.messageType;
            // Always yields a list of USERS_SEND entries, so unused slots arrive as all-zero
            // users.
            objMessage._usersList = unmanagedMessage.users.ToList();

            return objMessage;

        }

        #endregion

        #region Properties.

        /// <summary>
        /// Get the Type of the message. Return a MessagesTypes_CS object.
        /// </summary>
        public MessagesTypes_CS MessageType{

            get{
                return this._messageType;
            }

        }

        /// <summary>
        /// Get or Set the List of the users to send.
        /// </summary>
        public List<UnmanagedUser> UsersList {

            get{
                return this._usersList;
            }

            set{
                this._usersList = value;
            }

        }

        #endregion
    }


}
