using System;
using System.Runtime.InteropServices;

namespace TCP_Messages.ClientToServerMessages
{
    /// <summary>
    /// Represents the message types of the Client to the Server messages (Client implements).
    /// </summary>
    public enum MessagesTypes_CS : int
    {
        /// <summary>
        /// Message to execute Simple Commands like conect to device, or other ones.
        /// </summary>
        CommandMessage = 1,

        /// <summary>
        /// Message to send the users do the device.
        /// </summary>
        SendUsersMessage = 2
    }


    /// <summary>
    /// Represents the messages command types of the Client to the Server messages (Client implements).
    /// </summary>
    public enum CommandType{
        /// <summary>
        /// Numeric values travel on the wire; changing them breaks compatibility with the other
        /// side.
        /// </summary>
        ConnectDevice = 1,
        DisconnectDevice = 2,
        GetMovimentsOffline = 3,
        GetUsersDevice = 4,
        SetAdministrator = 5,
        RealeaseDevice = 6,
        GetStatusDevice = 7,
        Grant_Access = 8,
        SetAccessTime = 9,
        SetClockTime = 10,
        SetUsersDevice = 11,
        DelLog = 12,
        SetSchedule = 13,
        SetUserSchedule = 14,
        SetScheduleDevice = 15
    }

    /// <summary>
    /// Represents the size of the fixed sizes of the Client to Server messages(Client implements).
    /// </summary>
    public static class Sizes_CS{

        /// <summary>
        /// Fixed widths of the client-to-server layouts; both ends must agree.
        /// </summary>
        public const int PARAMETER_SIZE = 60;
        /// <summary>
        /// Number of users per SendUsersMessage; the users array must always have exactly this
        /// length.
        /// </summary>
        public const int USERS_SEND = 2;

    }

    /// <summary>
    /// Represents the Type of the Message to send to the server, to determine the structure of the message and after convert the data(Client implements).
    /// </summary>
    [Serializable]
    public struct UnmanagedMessagesTypes_CS{
        /// <summary>
        /// Declared as the enum, which marshals as its int base type, so it reads the same four
        /// leading bytes as the int messageType of each message.
        /// </summary>
        public MessagesTypes_CS messageType;
    }

    /// <summary>
    /// Represents the Users Message to sent, to save on the Device (Client implements).
    /// </summary>
    [Serializable]
    struct UnmanagedSendUsersMessage_CS{
        
        // Type of the message
        public int messageType;
        
        // Array of the users, to sent.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Sizes_CS.USERS_SEND)]
        public UnmanagedUser[] users;
    }


    /// <summary>
    /// Represents the structure of a user to send to the server to after save in a device.
    /// </summary>.
    [Serializable]
    public struct UnmanagedUser{
        /// <summary>
        /// No StructLayout attribute is given, so the default sequential layout applies; each bool
        /// marshals as a four-byte value.
        /// </summary>
        public int deviceId;
        public int enrollNumber;
        
        public bool hasPassword;
        public bool hasCard;
        public bool hasFingerPrint;
        public bool hasFace;
        public bool hasAccess;
        
        public int previlege;

        public int doorsInBio;
        
    }
}
