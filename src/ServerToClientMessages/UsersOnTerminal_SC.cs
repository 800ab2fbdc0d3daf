/*
 * Converts one device user, with up to FINGERS_USER_SIZE fingerprint templates, between object
 * form and the fixed-layout byte buffer sent from server to client. getByteList pads or cuts the
 * text fields to fixed sizes. The fingers DataTable becomes a fixed array of UnmanagedFingers,
 * whose template bytes come from a string column or a byte column depending on the device type
 * passed to GetByteListFromObject. GetObjectFromBytes reverses this and rebuilds a DataTable with
 * the columns from GenerateFingerTable. The column names fingerId, tmpData, tmpLength and
 * tmpDataBytes tie the table to both conversions.
 */
using System;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;


namespace TCP_Messages.ServerToClientMessages
{
    public class UsersOnTerminal_SC : Component
    {
		private MessagesTypes_SC _messageType;

		private int _enrollNumber;
		private string _name;
		private string _password;
        private int _privilege;
        private bool _enabled;
        private string _card;
        /// <summary>
        /// Expected to carry the columns that GenerateFingerTable creates, because GetFingerArray
        /// reads them by name.
        /// </summary>
        private DataTable _fingers;
        private int _rfidCustomID;
        private bool _lastUser;
        

		public UsersOnTerminal_SC(){
            
        }

		public UsersOnTerminal_SC(int enrollNumber, string name, string password, int privilege, bool enabled, string card, DataTable fingers, bool lastUser, int rfidCustomID){

            this._messageType = MessagesTypes_SC.UserOnTerminal;
            this._enrollNumber = enrollNumber;
            this._name = name;
            this._password = password;
            this._privilege = privilege;
            this._enabled = enabled;
            this._card = card;
            this._fingers = fingers;
            this._rfidCustomID = rfidCustomID;
            this._lastUser = lastUser;           

        }

        public int RfidCustomID
        {
            get
            {
                return this._rfidCustomID;
            }
        }

        public MessagesTypes_SC MessageType{
            get{
                return this._messageType;
            }
        }

        public int EnrollNumber
        {
            get
            {
                return this._enrollNumber;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }

        public string Password
        {
            get
            {
                return this._password;
            }
        }

        public int Privilege
        {
            get
            {
                return this._privilege;
            }
        }

        public bool Enabled
        {
            get
            {
                return this._enabled;
            }
        }

        public string Card
        {
            get
            {
                return this._card;
            }
        }

        public DataTable Fingers
        {
            get
            {
                return this._fingers;
            }
        }

        public bool LastUser
        {
            get
            {
                return this._lastUser;
            }
            
        }

		/// <summary>
		/// Requires rawdatas to hold at least Marshal.SizeOf(unmanagedType) bytes or Marshal.Copy
		/// throws; the buffer is freed in finally.
		/// </summary>
		private UnmanagedUsersOnTerminal_SC RawDeserialize(byte[] rawdatas, Type unmanagedType){

			int rawSize = Marshal.SizeOf(unmanagedType);
			IntPtr buffer = Marshal.AllocHGlobal(rawSize);
			try
			{
				Marshal.Copy(rawdatas, 0, buffer, rawSize);
				UnmanagedUsersOnTerminal_SC retobj = (UnmanagedUsersOnTerminal_SC)Marshal.PtrToStructure(buffer, unmanagedType);
				return retobj;
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}

		}


		private byte[] SerializeExact(UnmanagedUsersOnTerminal_SC unmanagedObj)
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
				catch
				{
					return null;
				}

			}

		/// <summary>
		/// devType only changes how finger templates are taken; every other field is handled the
		/// same for each device. The name is sized with NAME_MOVIMENTS_SIZE.
		/// </summary>
		public byte[] GetByteListFromObject(DeviceConnections.DeviceConnection.DevicesType devType){

			UnmanagedUsersOnTerminal_SC unmanagedMessage;

			unmanagedMessage = new UnmanagedUsersOnTerminal_SC();
            unmanagedMessage.messageType = Convert.ToInt32(_messageType);
			unmanagedMessage.enrollNumber = _enrollNumber;
			unmanagedMessage.name = getByteList(_name, Sizes_SC.NAME_MOVIMENTS_SIZE);
			unmanagedMessage.password = getByteList(_password, Sizes_SC.PASSWORD_USER_SIZE);
			unmanagedMessage.privilege = _privilege;
			unmanagedMessage.enabled = _enabled;
			unmanagedMessage.card = getByteList(_card, Sizes_SC.CARD_USER_SIZE);
            unmanagedMessage.fingers = GetFingerArray(_fingers, devType);
            unmanagedMessage.lastUser = _lastUser;
            unmanagedMessage.rfidCustomID = _rfidCustomID;

			return this.SerializeExact(unmanagedMessage);
        }

        /// <summary>
        /// Each row fills the next slot starting at index 0, and slots past the last row keep
        /// default values. More than FINGERS_USER_SIZE (10) rows would index past the array and
        /// throw IndexOutOfRangeException.
        /// </summary>
        private UnmanagedFingers[] GetFingerArray(DataTable fingers, DeviceConnections.DeviceConnection.DevicesType devType){

            int index = 0;

            bool templateAsString = true;

            UnmanagedFingers[] fingArray = new UnmanagedFingers[Sizes_SC.FINGERS_USER_SIZE];

            // For these five device types the template is read as raw bytes from tmpDataBytes;
            // every other type sends the tmpData string encoded with Encoding.Default.
            if (devType == DeviceConnections.DeviceConnection.DevicesType.IDFlex || devType == DeviceConnections.DeviceConnection.DevicesType.AC800 || devType == DeviceConnections.DeviceConnection.DevicesType.iFace800 || devType == DeviceConnections.DeviceConnection.DevicesType.ProID || devType == DeviceConnections.DeviceConnection.DevicesType.AccessSystem300)
            {

                templateAsString = false;
            }

            foreach(DataRow row in fingers.Rows){

                UnmanagedFingers finger = new UnmanagedFingers();
                finger.fingerID = Convert.ToInt32(row["fingerId"]);

                if(templateAsString){
                    finger.templateData = getByteList(row["tmpData"].ToString(), Sizes_SC.TEMPLATE_DATA_USER_SIZE);
                }
                else{

                    // A DBNull in tmpDataBytes makes the cast throw, and a template longer than
                    // TEMPLATE_DATA_USER_SIZE makes AddBytes throw. In either case the slot gets
                    // 4823 zero bytes but still keeps its fingerId and tmpLength.
                    try
                    {
                        finger.templateData = (byte[])row["tmpDataBytes"];
                        finger.templateData = AddBytes(finger.templateData, Sizes_SC.TEMPLATE_DATA_USER_SIZE);
                    }
                    catch 
                    {

                        finger.templateData = new byte[Sizes_SC.TEMPLATE_DATA_USER_SIZE];
                    }


                }
                
                // tmpLength is copied from the row as given, not computed from the bytes stored
                // above.
                finger.templateLength = Convert.ToInt32(row["tmpLength"]);
                fingArray[index] = finger;
                index++;

            }

            return fingArray;

        }

        /// <summary>
        /// The column names and types here must match the keys that GetFingerArray reads and that
        /// getDataTableFromFingerList writes.
        /// </summary>
        protected DataTable GenerateFingerTable() 
        { 
            //Create a dataTable object 
            DataTable fingers = new DataTable();
            fingers.Columns.Add("fingerId", typeof(System.Int32)); 
            fingers.Columns.Add("tmpData", typeof(System.String)); 
            fingers.Columns.Add("tmpLength", typeof(System.Int32));
            fingers.Columns.Add("tmpDataBytes", typeof(System.Byte[]));
            return fingers;
        } 


        /// <summary>
        /// Example: a card "A1B2" in CARD_USER_SIZE 25 becomes 4 bytes followed by 21 zeros; text
        /// longer than size is cut at size bytes.
        /// </summary>
        private byte[] getByteList(string dataToByte, int size)
        {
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

		public UsersOnTerminal_SC GetObjectFromBytes(byte[] message){
            UsersOnTerminal_SC objMessage = new UsersOnTerminal_SC();
            UnmanagedUsersOnTerminal_SC unmanagedMessage = RawDeserialize(message, typeof(UnmanagedUsersOnTerminal_SC));

            objMessage._messageType = (MessagesTypes_SC)unmanagedMessage.messageType;
            
            objMessage._enrollNumber = unmanagedMessage.enrollNumber;
            objMessage._name = Encoding.Default.GetString(unmanagedMessage.name).Trim('\0');
            objMessage._password = Encoding.Default.GetString(unmanagedMessage.password).Trim('\0');
            objMessage._privilege = unmanagedMessage.privilege;
            objMessage._enabled = unmanagedMessage.enabled;
            objMessage._card = Encoding.Default.GetString(unmanagedMessage.card).Trim('\0');

            objMessage._fingers = getDataTableFromFingerList(unmanagedMessage.fingers);
            objMessage._lastUser = unmanagedMessage.lastUser;
            objMessage._rfidCustomID = unmanagedMessage.rfidCustomID;
            
            return objMessage;

        }

        /// <summary>
        /// Adds one row per array element, including empty slots, which come back with zero id and
        /// length and an empty tmpData. tmpData holds the bytes decoded as text with zeros trimmed,
        /// and tmpDataBytes holds the full padded array, so either template form can be read back.
        /// </summary>
        private DataTable getDataTableFromFingerList(UnmanagedFingers[] fingerList)
        {
            DataTable fingerData = GenerateFingerTable();

            for(int i = 0; i < fingerList.Length; i++){

                DataRow fingRow = fingerData.NewRow();
                fingRow["fingerId"] = fingerList[i].fingerID;
                fingRow["tmpData"] = Encoding.Default.GetString(fingerList[i].templateData).Trim('\0');
                fingRow["tmpLength"] = fingerList[i].templateLength;
                fingRow["tmpDataBytes"] = fingerList[i].templateData;
                fingerData.Rows.Add(fingRow);
            }

            return fingerData;

        }

        /// <summary>
        /// Returns a zero-filled array of exactly size bytes that starts with src. Example: a
        /// 1200-byte template with size 4823 gives the 1200 copied bytes followed by 3623 zeros. If
        /// src is longer than size, Array.Copy throws ArgumentException.
        /// </summary>
        private byte[] AddBytes(byte[] src, int size)
        {

            byte[] newArray = new byte[size];

            Array.Copy(src, newArray, src.Length);
            for (int i = src.Length; i < size; i++)
            {
                newArray[i] = 0;
            }

            return newArray;

        }

    }

}
