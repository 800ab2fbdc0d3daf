/*
 * Carries the outcome of storing one user on a device: a device id, an enroll number and the two
 * flags isSavedOK and isCommandComplete. GetByteListFromObject copies these into
 * UnmanagedUserSavedInTerminal_SC and marshals it to bytes through unmanaged memory.
 * GetObjectFromBytes marshals a received buffer back and copies the fields into a new instance.
 * Both constructors set the message type to UserSavedInTerminal, so even an empty instance reports
 * that type until a buffer overwrites it.
 */
using System;
using System.Runtime.InteropServices;

namespace TCP_Messages.ServerToClientMessages
{
    public class UserSavedInTerminal_SC
    {
        private MessagesTypes_SC _messageType;

        private int _deviceID;
        private int _enrollNumber;
        private bool _isSavedOK;
        private bool _isCommandComplete;

        public int DeviceID
        {
            get
            {
                return this._deviceID;
            }
        }

        public int EnrollNumber
        {
            get
            {
                return this._enrollNumber;
            }
        }

        public bool isSavedOK
        {
            get
            {
                return this._isSavedOK;
            }
        }

        public bool isCommandComplete
        {
            get
            {
                return this._isCommandComplete;
            }
        }

        public UserSavedInTerminal_SC()
        {

            _messageType = MessagesTypes_SC.UserSavedInTerminal;

        }

        public UserSavedInTerminal_SC(int deviceId, int enrollNumber, bool isSavedOK, bool isCommandComplete)
        {
            

            this._messageType = MessagesTypes_SC.UserSavedInTerminal;
            this._deviceID = deviceId;
            this._enrollNumber = enrollNumber;
            this._isSavedOK = isSavedOK;
            this._isCommandComplete = isCommandComplete;

        }


		/// <summary>
		/// Requires rawdatas to hold at least Marshal.SizeOf(unmanagedType) bytes or Marshal.Copy
		/// throws; a longer array has its tail ignored. The allocated buffer is released in
		/// finally.
		/// </summary>
		private UnmanagedUserSavedInTerminal_SC RawDeserialize(byte[] rawdatas, Type unmanagedType){

			int rawSize = Marshal.SizeOf(unmanagedType);
			IntPtr buffer = Marshal.AllocHGlobal(rawSize);
			try
			{
				Marshal.Copy(rawdatas, 0, buffer, rawSize);
				UnmanagedUserSavedInTerminal_SC retobj = (UnmanagedUserSavedInTerminal_SC)Marshal.PtrToStructure(buffer, unmanagedType);
				return retobj;
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}

		}


		/// <summary>
		/// The result length equals Marshal.SizeOf of the struct. Any exception is caught and null
		/// is returned, and GetByteListFromObject passes that null on to its caller.
		/// </summary>
		private byte[] SerializeExact(UnmanagedUserSavedInTerminal_SC unmanagedObj)
			{
				
				try
				{
					int sizeCmdInfo = Marshal.SizeOf(unmanagedObj);
					IntPtr allocCmdInfo = Marshal.AllocHGlobal(sizeCmdInfo);

					Marshal.StructureToPtr(unmanagedObj, allocCmdInfo, false);
					byte[] buff = new byte[sizeCmdInfo];
					Marshal.Copy(allocCmdInfo, buff, 0, sizeCmdInfo);
					Marshal.FreeHGlobal(allocCmdInfo);
					return buff;
				}
				catch (Exception ex)
				{
					return null;
				}

			}

        public byte[] GetByteListFromObject()
        {

            UnmanagedUserSavedInTerminal_SC unmanagedMessage;

            unmanagedMessage = new UnmanagedUserSavedInTerminal_SC();
            unmanagedMessage.messageType = Convert.ToInt32(_messageType);
            unmanagedMessage.deviceID = _deviceID;
            unmanagedMessage.enrollNumber = _enrollNumber;
            unmanagedMessage.isSavedOK = _isSavedOK;
            unmanagedMessage.isCommandComplete = _isCommandComplete;

            return SerializeExact(unmanagedMessage);

        }

		/// <summary>
		/// The message type read from the buffer replaces the value set by the constructor, so the
		/// field holds whatever number the sender wrote into the first field.
		/// </summary>
		public UserSavedInTerminal_SC GetObjectFromBytes(byte[] message){
            UserSavedInTerminal_SC objMessage = new UserSavedInTerminal_SC();
            UnmanagedUserSavedInTerminal_SC unmanagedMessage = RawDeserialize(message, typeof(UnmanagedUserSavedInTerminal_SC));

            objMessage._messageType = (MessagesTypes_SC)unmanagedMessage.messageType;

            objMessage._deviceID = unmanagedMessage.deviceID;
            objMessage._enrollNumber = unmanagedMessage.enrollNumber;
            objMessage._isSavedOK = unmanagedMessage.isSavedOK;
            objMessage._isCommandComplete = unmanagedMessage.isCommandComplete;

            return objMessage;

		}

    }
    
}
