/*
 * Moves a device id, a timezone id, an employee id and a status flag between object form and the
 * byte buffer sent from server to client as a UserTimezoneStatus message. GetByteListFromObject
 * fills UnmanagedUserTimezoneStatus_SC and marshals it through unmanaged memory;
 * GetObjectFromBytes reverses that into a new instance. The parameterless constructor sets no
 * fields, so its message type stays zero unless it is filled from bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace TCP_Messages.ServerToClientMessages
{
    public class UserTimezoneStatus_SC : Component
    {
		private MessagesTypes_SC _messageType;

		private int _idDevice;
		private int _idTimezone;
		private int _idEmployee;
		private bool _status;

		public UserTimezoneStatus_SC(){
        }

		public UserTimezoneStatus_SC(int idDevice, int idTimezone, int idEmployee, bool status){

			this._messageType = MessagesTypes_SC.UserTimezoneStatus;
			this._idDevice = idDevice;
			this._idTimezone = idTimezone;
			this._idEmployee = idEmployee;
			this._status = status;

		}

		public MessagesTypes_SC MessageType{
            get{
                return this._messageType;
            }
        }

		public int DeviceId{
			get{
				return this._idDevice;
			}
		}

		public int TimezoneId{
			get{
				return this._idTimezone;
			}
		}

		/// <summary>
		/// Returns the numeric employee id passed to the constructor or read from the buffer.
		/// </summary>
		public int Employee{
			get{
				return this._idEmployee;
			}
		}

		public bool Status{
			get{
				return this._status;
			}
		}

		/// <summary>
		/// Requires rawdatas to hold at least Marshal.SizeOf(unmanagedType) bytes or Marshal.Copy
		/// throws; extra bytes are ignored, and the buffer is freed in finally.
		/// </summary>
		private UnmanagedUserTimezoneStatus_SC RawDeserialize(byte[] rawdatas, Type unmanagedType){

			int rawSize = Marshal.SizeOf(unmanagedType);
			IntPtr buffer = Marshal.AllocHGlobal(rawSize);
			try
			{
				Marshal.Copy(rawdatas, 0, buffer, rawSize);
				UnmanagedUserTimezoneStatus_SC retobj = (UnmanagedUserTimezoneStatus_SC)Marshal.PtrToStructure(buffer, unmanagedType);
				return retobj;
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}

		}


		/// <summary>
		/// Copies the marshalled struct out as exactly Marshal.SizeOf bytes; any exception returns
		/// null instead.
		/// </summary>
		private byte[] SerializeExact(UnmanagedUserTimezoneStatus_SC unmanagedObj)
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

			UnmanagedUserTimezoneStatus_SC unmanagedMessage;

			unmanagedMessage = new UnmanagedUserTimezoneStatus_SC();
			unmanagedMessage.messageType = Convert.ToInt32(this._messageType);
			unmanagedMessage.deviceId = this._idDevice;
			unmanagedMessage.timezoneId = this._idTimezone;
			unmanagedMessage.employeeId = this._idEmployee;
			unmanagedMessage.status = this._status;

			return SerializeExact(unmanagedMessage);

		}

		/// <summary>
		/// The struct's deviceId, timezoneId and employeeId map onto _idDevice, _idTimezone and
		/// _idEmployee in the new instance.
		/// </summary>
		public UserTimezoneStatus_SC GetObjectFromBytes(byte[] message){
            UserTimezoneStatus_SC objMessage = new UserTimezoneStatus_SC();
            UnmanagedUserTimezoneStatus_SC unmanagedMessage = RawDeserialize(message, typeof(UnmanagedUserTimezoneStatus_SC));

            objMessage._messageType = (MessagesTypes_SC)unmanagedMessage.messageType;

            objMessage._idDevice = unmanagedMessage.deviceId;
            objMessage._idTimezone = unmanagedMessage.timezoneId;
            objMessage._idEmployee = unmanagedMessage.employeeId;
            objMessage._status = unmanagedMessage.status;
            
            return objMessage;

        }

    }

}
