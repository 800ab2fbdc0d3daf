namespace DeviceConnections
{
    /// <summary>
    /// The one piece of the program's device-connection side that the messages use: the device
    /// types that decide how finger templates are packed.
    /// </summary>
    public class DeviceConnection
    {
        /// <summary>
        /// Standard stands for the devices whose templates go as text.
        /// </summary>
        public enum DevicesType
        {
            Standard,
            IDFlex,
            AC800,
            iFace800,
            ProID,
            AccessSystem300
        }
    }
}
