using Ixtelin.Synapse3.Contract.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// The application's settings, one instance shared by the whole app and filled by the host.
    /// </summary>
    public class ApplicationSetting
    {
        /// <summary>
        /// The single instance, created by the first call to GetApplicationSettingInstance.
        /// </summary>
        public static ApplicationSetting _instance;

        /// <summary>
        /// The device whose settings are shown.
        /// </summary>
        public DeviceInfo CurrentDevice { get; set; }

        /// <summary>
        /// The profile that advanced changes are tied to.
        /// </summary>
        public Profile ActiveProfile { get; set; }

        /// <summary>
        /// True when the app runs in basic mode, false in advanced mode.
        /// </summary>
        public bool IsBasicMode { get; set; }

        /// <summary>
        /// The culture name of the language dictionary, such as en-US.
        /// </summary>
        public string CurrentCulture { get; set; }

        /// <summary>
        /// Gets the single instance, creating it on the first call.
        /// </summary>
        /// <returns>ApplicationSetting</returns>
        public static ApplicationSetting GetApplicationSettingInstance()
        {
            if (_instance == null)
            {
                _instance = new ApplicationSetting();
            }

            return _instance;
        }
    }
}
