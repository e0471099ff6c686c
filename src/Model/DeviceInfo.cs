namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// A connected device.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// The device's display name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The key that the backend knows the device by.
        /// </summary>
        public int Handle { get; set; }
    }
}
