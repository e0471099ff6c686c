using Ixtelin.Synapse3.Contract.Basic.Acceleration;
using Ixtelin.Synapse3.Contract.Common;

namespace Ixtelin.Synapse3.Contract.AccelerationLib
{
    /// <summary>
    /// A device's acceleration in advanced mode, tied to a profile.
    /// </summary>
    public class Acceleration : BasicAcceleration
    {
        /// <summary>
        /// The profile the value is set in.
        /// </summary>
        public Profile Profile { get; set; }
    }
}
