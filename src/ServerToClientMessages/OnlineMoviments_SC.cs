/*
 * Converts one real-time movement record between object form and the fixed-layout byte buffer sent
 * from server to client. Each of the eight text fields maps to a byte array with its own fixed
 * size from Sizes_SC. GetByteListFromObject pads or cuts each string through getByteList before
 * marshalling UnmanagedOlineMoviments_SC. GetObjectFromBytes decodes each array back with
 * Encoding.Default and strips the zero padding. Both directions go through unmanaged memory, and
 * the byte order of the fields follows the struct declaration, so sender and receiver depend on
 * the same struct layout.
 */
using System;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace TCP_Messages.ServerToClientMessages
{
    public class OnlineMoviments_SC : Component
    {
        /// <summary>
        /// Set to MovimentsOnline only by the full constructor; the parameterless one leaves it at
        /// zero until GetObjectFromBytes copies it from a buffer.
        /// </summary>
        private MessagesTypes_SC _messageType;

        private string _data;
        private string _number;
        private string _name;
        private string _movementType;
        private string _nameTerminal;
        private string _nameDoor;
        private string _exit_entry;
        private string _information;
        private int _idMovimentType;
        private int _idDoor;


        public OnlineMoviments_SC()
        {
        }

        public OnlineMoviments_SC(string data, string number, string name, string movementType, string nameTerminal,
            string nameDoor, string exit_entry, string information, int idMovimentType, int idDoor)
        {

            _messageType = MessagesTypes_SC.MovimentsOnline;

            this._data = data;
            this._number = number;
            this._name = name;
            this._movementType = movementType;
            this._nameTerminal = nameTerminal;
            this._nameDoor = nameDoor;
            this._exit_entry = exit_entry;
            this._information = information;
            this._idMovimentType = idMovimentType;
            this._idDoor = idDoor;
        }

        public MessagesTypes_SC MessageType
        {
            get
            {
                return _messageType;
            }
        }

        public string Data
        {
            get
            {
                return this._data;
            }
        }

        public string Number
        {
            get
            {
                return this._number;
            }
        }

        public string Information
        {
            get
            {
                return this._information;
            }
        }

        public string Exit_entry
        {
            get
            {
                return this._exit_entry;
            }
        }

        public string NameDoor
        {
            get
            {
                return this._nameDoor;
            }
        }

        public string NameTerminal
        {
            get
            {
                return this._nameTerminal;
            }
        }

        public string MovementType
        {
            get
            {
                return this._movementType;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }

        public int IdMovimentType
        {
            get
            {
                return this._idMovimentType;
            }
        }

        public int IdDoor
        {
            get
            {
                return this._idDoor;
            }
        }

        /// <summary>
        /// Requires rawdatas to hold at least Marshal.SizeOf(unmanagedType) bytes, or Marshal.Copy
        /// throws; extra bytes are ignored. The unmanaged buffer is freed in finally on both the
        /// success and the failure path.
        /// </summary>
        private UnmanagedOlineMoviments_SC RawDeserialize(byte[] rawdatas, Type unmanagedType)
        {

            int rawSize = Marshal.SizeOf(unmanagedType);
            IntPtr buffer = Marshal.AllocHGlobal(rawSize);
            try
            {
                Marshal.Copy(rawdatas, 0, buffer, rawSize);
                UnmanagedOlineMoviments_SC retobj = (UnmanagedOlineMoviments_SC)Marshal.PtrToStructure(buffer, unmanagedType);
                return retobj;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

        }

        /// <summary>
        /// allocCmdInfo starts as IntPtr.Zero, so the finally block can call FreeHGlobal even when
        /// SizeOf or AllocHGlobal fails before assignment; FreeHGlobal does nothing for
        /// IntPtr.Zero. Any exception makes the method return null rather than a partial buffer.
        /// </summary>
        private byte[] SerializeExact(UnmanagedOlineMoviments_SC unmanagedObj)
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
        /// The order of the assignments below does not affect the output; the byte order comes from
        /// the struct declaration. Example: a _number of "12345" becomes 5 bytes plus 5 zeros in
        /// its 10-byte field, and a 12-character number is cut to 10.
        /// </summary>
        public byte[] GetByteListFromObject()
        {

            UnmanagedOlineMoviments_SC unmanagedMessage;

            unmanagedMessage = new UnmanagedOlineMoviments_SC();
            unmanagedMessage.messageType = Convert.ToInt32(_messageType);
            unmanagedMessage.data = getByteList(_data, Sizes_SC.DATA_MOVIMENTS_SIZE);
            unmanagedMessage.number = getByteList(_number, Sizes_SC.NUMBER_MOVIMENTS_SIZE);
            unmanagedMessage.name = getByteList(_name, Sizes_SC.NAME_MOVIMENTS_SIZE);
            unmanagedMessage.movementType = getByteList(_movementType, Sizes_SC.MOVIMENT_TYPE_SIZE);
            unmanagedMessage.nameTerminal = getByteList(_nameTerminal, Sizes_SC.NAME_TERMINAL_SIZE);
            unmanagedMessage.nameDoor = getByteList(_nameDoor, Sizes_SC.NAME_DOOR_SIZE);
            unmanagedMessage.exit_entry = getByteList(_exit_entry, Sizes_SC.EXIT_ENTRY_SIZE);
            unmanagedMessage.information = getByteList(_information, Sizes_SC.INFORMATION_SIZE);
            unmanagedMessage.idMovimentType = _idMovimentType;
            unmanagedMessage.idDoor = _idDoor;

            return SerializeExact(unmanagedMessage);

        }


        /// <summary>
        /// A null string yields the zero-filled array of size, so the missing text goes out empty.
        /// </summary>
        private byte[] getByteList(string dataToByte, int size)
        {

            if (dataToByte == null)
                return new byte[size];

            // Non-null text is encoded with Encoding.Default and copied up to size bytes. The loop
            // stops at size, so longer text is cut and shorter text leaves trailing zeros in the
            // new array.
            byte[] newList = new byte[size];
            byte[] infoBytes = Encoding.Default.GetBytes(dataToByte);

            for (int i = 0; i < infoBytes.Length; i++)
            {
                if (i >= newList.Length)
                    return newList;
                else
                {
                    newList[i] = infoBytes[i];
                }
            }

            return newList;
        }

        /// <summary>
        /// Builds and returns a new instance rather than filling this one, so the receiver's own
        /// fields are neither read nor changed.
        /// </summary>
        public OnlineMoviments_SC GetObjectFromBytes(byte[] message)
        {
            OnlineMoviments_SC objMessage = new OnlineMoviments_SC();
            UnmanagedOlineMoviments_SC unmanagedMessage = RawDeserialize(message, typeof(UnmanagedOlineMoviments_SC));

            objMessage._messageType = (MessagesTypes_SC)unmanagedMessage.messageType;

            // Trim('\0') strips padding at both ends. A field that was null on the sending side
            // was sent as all zeros and therefore arrives as an empty string, not null.
            objMessage._data = Encoding.Default.GetString(unmanagedMessage.data).Trim('\0');
            objMessage._number = Encoding.Default.GetString(unmanagedMessage.number).Trim('\0');
            objMessage._name = Encoding.Default.GetString(unmanagedMessage.name).Trim('\0');
            objMessage._movementType = Encoding.Default.GetString(unmanagedMessage.movementType).Trim('\0');
            objMessage._nameTerminal = Encoding.Default.GetString(unmanagedMessage.nameTerminal).Trim('\0');
            objMessage._nameDoor = Encoding.Default.GetString(unmanagedMessage.nameDoor).Trim('\0');
            objMessage._exit_entry = Encoding.Default.GetString(unmanagedMessage.exit_entry).Trim('\0');
            objMessage._information = Encoding.Default.GetString(unmanagedMessage.information).Trim('\0');
            objMessage._idMovimentType = unmanagedMessage.idMovimentType;
            objMessage._idDoor = unmanagedMessage.idDoor;
            
            return objMessage;

        }

    }
}
