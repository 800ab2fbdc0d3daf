using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace TCP_Messages.ServerToClientMessages
{
    /// <summary>
    /// Represents the message types of the Server to the Client messages (Client implements).
    /// </summary>
    public enum MessagesTypes_SC : int
    {
        /// <summary>
        /// Message of the moviments real time.
        /// </summary>
        MovimentsOnline = 1,

        /// <summary>
        /// Message of the moviments sent when the device haven't the server socket connected.
        /// </summary>
        MovimentsOffLine = 2,

        /// <summary>
        /// Message of the users sent when client request these.
        /// </summary>
        UserOnTerminal = 3,

        /// <summary>
        /// Message of the status of the device.
        /// </summary>
        StatusDevice = 4,

        /// <summary>
        /// Message of the errors of the device.
        /// </summary>
        ErrorDevice = 5,

        /// <summary>
        /// Message of the door status of the device.
        /// </summary>
        DoorStatus = 6,

        /// <summary>
        /// Message of the parking ocupation of the device.
        /// </summary>
        ParkingLotOcupation = 7,

        /// <summary>
        /// Message of the response from the device of a command execution.
        /// </summary>
        ResponseAcknowledge = 8,

        /// <summary>
        /// Message with the info of if a user, was saved in the device.
        /// </summary>
        UserSavedInTerminal = 9,

        /// <summary>
        /// Message with the info of the timezone status of the device.
        /// </summary>
        TimezoneStatus = 10,

        /// <summary>
        /// Message with the info of the user timezone status of the device.
        /// </summary>
        UserTimezoneStatus = 11
        
    }

    /// <summary>
    /// Represents the size of the fixed sizes of theServer to the Client messages (Client implements).
    /// </summary>
    public static class Sizes_SC{
        
        /// <summary>
        /// Constants with the fixed sizes of the variables (Don't change).
        /// </summary>
        public const int DATA_MOVIMENTS_SIZE = 25;
        /// <summary>
        /// These widths fix the byte layout of every message; changing one changes struct sizes on
        /// only the side rebuilt.
        /// </summary>
        public const int NUMBER_MOVIMENTS_SIZE = 10;
        public const int NAME_MOVIMENTS_SIZE = 25;
        public const int MOVIMENT_TYPE_SIZE = 25;
        public const int NAME_TERMINAL_SIZE = 25;
        public const int NAME_DOOR_SIZE = 25;
        public const int EXIT_ENTRY_SIZE = 25;
        public const int INFORMATION_SIZE = 70;
        public const int PASSWORD_USER_SIZE = 25;
        public const int CARD_USER_SIZE = 25;
        public const int FINGERS_USER_SIZE = 10;
        /// <summary>
        /// Per-finger template bytes; with ten fingers a users message is dominated by these, about
        /// 48 KB.
        /// </summary>
        public const int TEMPLATE_DATA_USER_SIZE = 4823;
        public const int ERROR_DEVICE_SIZE = 100;

    }

    /// <summary>
    /// Represents the Type of the Message to send to the client, to determine the structure of the message and after convert the data(Server implements).
    /// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct UnmanagedMessagesTypes_SC{
		/// <summary>
		/// Always the first field, so every message block begins with its type and can be
		/// identified before full decoding.
		/// </summary>
		public MessagesTypes_SC messageType;
	}

    /// <summary>
    /// Represents the Moviments Offline Message to send to client (Server implements).
    /// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct UnmanagedOfflineMoviments_SC{
        
        // Type of the message.
		public int messageType;

        // Number of the movimetn (Employee or Student).
        public int enrollNumber;

        // Verify Method of the user to make the movment (1 - Card, 15 - Face, 4 - Finger, etc...).
        public int verifyMode;

        // Type of the saved movment (1 - Entry, 2 - Out).
        public int modeInOUT;

        // Work Code (Normally -1).
        public int workCode;

        // Date of the Movment.
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.DATA_MOVIMENTS_SIZE)]
		public byte[] date;

        // Info if is the last movment to send do server.
        public bool lastMoviment;

	}

    /// <summary>
    /// Represents the Moviments Online Message to send to client (Server implements).
    /// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct UnmanagedOlineMoviments_SC{
        
        // Type of the message.
        public int messageType;

        // Data of the Movment.
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.DATA_MOVIMENTS_SIZE)]
		public byte[] data;
        // Number of the Movment (Employee or Student).
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.NUMBER_MOVIMENTS_SIZE)]
		public byte[] number;
        // Name of the user doin the movemnt.
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.NAME_MOVIMENTS_SIZE)]
		public byte[] name;
        // Type of the movment (Student or Employee).
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.MOVIMENT_TYPE_SIZE)]
		public byte[] movementType;
        // Name of the terminal where the movment was made.
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.NAME_TERMINAL_SIZE)]
		public byte[] nameTerminal;
        // Name of the door settings on the device.
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.NAME_DOOR_SIZE)]
		public byte[] nameDoor;
        // Type of the movment (1 - Enter, 2 - Go Out).
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.EXIT_ENTRY_SIZE)]
		public byte[] exit_entry;
        // Additional info like fingers percents, etc...
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.INFORMATION_SIZE)]
		public byte[] information;

        // Dapendences.
        public int idMovimentType;
        /// <summary>
        /// idDoor is the last field; fields are marshalled in declaration order, so reordering
        /// changes the wire layout.
        /// </summary>
        public int idDoor;
	}

    /// <summary>
    /// Represents a finger template of a user in the Users Message to send to client (Server implements).
    /// </summary>
	[Serializable]
	public struct UnmanagedFingers{
		/// <summary>
		/// Lacks an explicit StructLayout, relying on the default sequential layout for structs.
		/// </summary>
		public int fingerID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.TEMPLATE_DATA_USER_SIZE)]
		public byte[] templateData;
		/// <summary>
		/// Carried separately because templateData is always padded to 4823 bytes and does not
		/// itself mark the real length.
		/// </summary>
		public int templateLength;
	}

    /// <summary>
    /// Represents the Device Errors Message to send to client (Server implements).
    /// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct UnmanagedErrorDevice{
		public int messageType;
		public int deviceID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_SC.ERROR_DEVICE_SIZE)]
		public byte[] error;
	}

    /// <summary>
    /// Represents the Device Status Door Message to send to client (Server implements).
    /// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct UnmanagedDoorStatus_SC{
		public int messageType;
		public int idDevice;
		public int idDoors;
		/// <summary>
		/// A Boolean marshals as four bytes here, matching the other bool fields.
		/// </summary>
		public Boolean isOpen;
	}

}
