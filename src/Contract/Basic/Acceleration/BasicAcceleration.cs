using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.Contract.Basic.Acceleration
{
    /// <summary>
    /// A device's acceleration, as sent to and read from the backend in basic mode.
    /// </summary>
    public class BasicAcceleration
    {
        /// <summary>
        /// The device the value belongs to.
        /// </summary>
        public DeviceInfo Device { get; set; }

        /// <summary>
        /// The acceleration value.
        /// </summary>
        public uint Value { get; set; }
    }
}
