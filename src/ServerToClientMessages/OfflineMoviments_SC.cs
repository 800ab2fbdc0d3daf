/*
 * Converts one offline movement record between object form and the fixed-layout byte buffer sent
 * from server to client. GetByteListFromObject copies the fields into
 * UnmanagedOfflineMoviments_SC, pads the date string to DATA_MOVIMENTS_SIZE bytes and marshals the
 * struct through unmanaged memory. GetObjectFromBytes runs the reverse path: it marshals the
 * buffer back into the struct and trims the zero padding from the date. The parameterless
 * constructor leaves the message type at zero, so only the full constructor or GetObjectFromBytes
 * produce a MovimentsOffLine value.
 */
using System;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace TCP_Messages.ServerToClientMessages
{
    public class OfflineMoviments_SC : Component
    {
		private MessagesTypes_SC _messageType;

        private int _enrollNumber;
        private int _verifyMode;
        private int _modeInOUT;
        private int _workCode;
        private string _date;
        private bool _lastMoviment;

		public OfflineMoviments_SC(){
        }

        public OfflineMoviments_SC(int enrollNumber, int verifyMode, int modeInOUT, int workCode, string date, 
            bool lastMoviment)
        {

			_messageType = MessagesTypes_SC.MovimentsOffLine;

            this._enrollNumber = enrollNumber;
            this._verifyMode = verifyMode;
            this._modeInOUT = modeInOUT;
            this._workCode = workCode;
            this._date = date;
            this._lastMoviment = lastMoviment;
        }

        public MessagesTypes_SC MessageType{
            get {
                return this._messageType;
            }
        }

        public int EnrollNumber {
            get {
                return this._enrollNumber;
            }
        }

        public int VerifyMode {
            get {
                return this._verifyMode;
            }
        }

        public int ModeInOUT {
            get {
                return this._modeInOUT;
            }
        }

        public int WorkCode {
            get {
                return this._workCode;
            }
        }

        public string Date {
            get {
                return this._date;
            }
        }

        public bool LastMoviment {
            get {
                return this._lastMoviment;
            }
        }

		/// <summary>
		/// Requires rawdatas to hold at least Marshal.SizeOf(unmanagedType) bytes: a shorter array
		/// makes Marshal.Copy throw, and a longer one has its tail ignored. The unmanaged buffer is
		/// freed in finally whether or not marshalling succeeds.
		/// </summary>
		private UnmanagedOfflineMoviments_SC RawDeserialize(byte[] rawdatas, Type unmanagedType){

			int rawSize = Marshal.SizeOf(unmanagedType);
			IntPtr buffer = Marshal.AllocHGlobal(rawSize);
			try
			{
				Marshal.Copy(rawdatas, 0, buffer, rawSize);
				UnmanagedOfflineMoviments_SC retobj = (UnmanagedOfflineMoviments_SC)Marshal.PtrToStructure(buffer, unmanagedType);
				return retobj;
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}

		}

		/// <summary>
		/// Writes the struct into a newly allocated unmanaged block and copies that block out byte
		/// for byte, so the result length equals Marshal.SizeOf of the struct. Any exception yields
		/// null instead of a buffer, and GetByteListFromObject returns that null unchanged.
		/// </summary>
		private byte[] SerializeExact(UnmanagedOfflineMoviments_SC unmanagedObj)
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

		public byte[] GetByteListFromObject(){

			UnmanagedOfflineMoviments_SC unmanagedMessage;

			unmanagedMessage = new UnmanagedOfflineMoviments_SC();
			unmanagedMessage.messageType =Convert.ToInt32(_messageType);
			unmanagedMessage.enrollNumber = _enrollNumber;
			unmanagedMessage.verifyMode = _verifyMode;
			unmanagedMessage.modeInOUT = _modeInOUT;
			unmanagedMessage.workCode = _workCode;
			unmanagedMessage.date = getByteList(_date, Sizes_SC.DATA_MOVIMENTS_SIZE);
            unmanagedMessage.lastMoviment = _lastMoviment;


			return SerializeExact(unmanagedMessage);

		}


		/// <summary>
		/// Produces exactly size bytes: the string's Encoding.Default bytes first, then zeros, with
		/// anything beyond size dropped. Example: "12:30" with size 25 gives 5 bytes plus 20 zeros;
		/// a 30-byte string keeps only its first 25.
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

        public OfflineMoviments_SC GetObjectFromBytes(byte[] message){
            OfflineMoviments_SC objMessage = new OfflineMoviments_SC();
            UnmanagedOfflineMoviments_SC unmanagedMessage = RawDeserialize(message, typeof(UnmanagedOfflineMoviments_SC));

            objMessage._messageType = (MessagesTypes_SC)unmanagedMessage.messageType;

            objMessage._enrollNumber = unmanagedMessage.enrollNumber;
            objMessage._verifyMode = unmanagedMessage.verifyMode;
            objMessage._modeInOUT = unmanagedMessage.modeInOUT;
            objMessage._workCode = unmanagedMessage.workCode;
            // Trim removes the zero padding that getByteList added on the sending side; a date
            // that filled all 25 bytes has none to remove.
            objMessage._date = Encoding.Default.GetString(unmanagedMessage.date).Trim('\0');
            objMessage._lastMoviment = unmanagedMessage.lastMoviment;

            return objMessage;

        }

    }

}
