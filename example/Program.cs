using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Contract.Common;
using Ixtelin.Synapse3.Model;
using System;
using System.Linq;
using System.Windows;

namespace Ixtelin.Synapse3.SensitivityAccelarationControl.Example
{
    /// <summary>
    /// A host app that shows the acceleration panel for one device.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Fills the settings the host supplies and shows the panel; --basic starts in basic mode.
        /// </summary>
        /// <param name="args">Command line arguments</param>
        [STAThread]
        public static void Main(string[] args)
        {
            Application application = new Application();
            ApplicationSetting setting = ApplicationSetting.GetApplicationSettingInstance();
            setting.CurrentDevice = new DeviceInfo { Name = "Example Mouse", Handle = 1 };
            setting.ActiveProfile = new Profile();
            setting.CurrentCulture = "en-US";
            setting.IsBasicMode = args.Contains("--basic");
            Window window = new Window
            {
                Title = "Acceleration",
                Width = 400,
                Height = 150,
                Content = new AccelarationPanel { DataContext = new SensitivityAccelarationModel() }
            };
            application.Run(window);
        }
    }
}
