// Stand-in for the client of the backend service that reads and writes a mouse's acceleration
// on the device. Neither the service nor a device exists here: values are kept in memory, one
// store for all instances, and read back by device handle.
using Ixtelin.Synapse3.Contract.AccelerationLib;
using Ixtelin.Synapse3.Contract.Basic.Acceleration;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// In-memory stand-in for the backend's acceleration client.
    /// </summary>
    public class AccelerationControllerClient
    {
        private static readonly ConcurrentDictionary<int, uint> values = new ConcurrentDictionary<int, uint>();

        /// <summary>
        /// Gets the value last set for a device, 0 for a device never set.
        /// </summary>
        /// <param name="handle">int</param>
        /// <returns>Acceleration</returns>
        public Task<Acceleration> GetByDeviceHandle(int handle)
        {
            uint value;
            values.TryGetValue(handle, out value);
            return Task.FromResult(new Acceleration { Value = value });
        }

        /// <summary>
        /// Stores the request's value under its device's handle.
        /// </summary>
        /// <param name="acceleration">BasicAcceleration</param>
        public void Set(BasicAcceleration acceleration)
        {
            values[acceleration.Device.Handle] = acceleration.Value;
        }
    }
}
