/*
 * Shows a device's acceleration on a slider and sends each change to the backend through one
 * AccelerationControllerClient. On load, the active profile and current device are read from
 * ApplicationSetting and the device's value is fetched. The DataContextChanged handler is then
 * called directly to push that value into the SensitivityAccelarationModel and the slider on the
 * UI thread. Slider moves are rounded to whole numbers in the direction of travel. Outside a drag
 * each change is sent at once; during a drag nothing is sent until the drag completes.
 * IsBasicMode, read at each step, selects the basic request object or the advanced one, which also
 * carries the profile.
 */
using Ixtelin.Synapse3.Common;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using Ixtelin.Synapse3.Model;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Ixtelin.Synapse3.Logging;

namespace Ixtelin.Synapse3.SensitivityAccelarationControl
{
    /// <summary>
    /// Interaction logic for AccelarationPanel.xaml
    /// </summary>
    public partial class AccelarationPanel : UserControl
    {
        /// <summary>
        /// Device that every request targets; SetAndLoadDevice replaces it and also compares
        /// against it to detect a newer load.
        /// </summary>
        private DeviceInfo objDevice;
        /// <summary>
        /// Last request built in basic mode; UpdateAcceleration sends it when IsBasicMode is true.
        /// </summary>
        private Contract.Basic.Acceleration.BasicAcceleration acceleration;
        /// <summary>
        /// Last request built in advanced mode; it is sent when IsBasicMode is false and also
        /// carries GetSetProfile.
        /// </summary>
        private Contract.AccelerationLib.Acceleration objAdvAcceleration;
        /// <summary>
        /// Value fetched for the current device; it stays null while a fetch is pending or after
        /// one fails.
        /// </summary>
        private Contract.Basic.Acceleration.BasicAcceleration accelerationGetter;
        private AccelerationControllerClient objAdvancedAccelerationClient;
        /// <summary>
        /// Holds the same fetched object as accelerationGetter, which is assigned from this field
        /// right after the fetch.
        /// </summary>
        private Contract.AccelerationLib.Acceleration objAdvancedAccelerationGetter;
        /// <summary>
        /// Last rounded slider value, used by CalculateAccelerationValue to choose the rounding
        /// direction; it starts at 0.
        /// </summary>
        private double previousValue = new double();
        /// <summary>
        /// True from DragStarted until the next UpdateAcceleration; while it is set,
        /// Slider_ValueChanged sends nothing.
        /// </summary>
        private bool dragStarted = false;
        /// <summary>
        /// Attached only to advanced-mode requests, so it is null in them until OnLoad or a caller
        /// sets it.
        /// </summary>
        public Contract.Common.Profile GetSetProfile { get; set; }
        

        /// <summary>
        /// Constructor
        /// </summary>
        public AccelarationPanel()
        {
            InitializeComponent();
            this.SetLanguageDictionary();
            objDevice = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
            objAdvancedAccelerationClient = new AccelerationControllerClient();
            this.DataContextChanged += AccelarationPanel_DataContextChanged;
            this.Loaded += AccelarationPanel_Loaded;
        }

        /// <summary>
        /// Loaded trigger implementation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event args</param>
        private async void AccelarationPanel_Loaded(object sender, RoutedEventArgs e)
        {
            await OnLoad();
        }

        public async Task OnLoad()
        {
            // Read before the device loads, so advanced requests built after loading carry the
            // active profile.
            GetSetProfile = ApplicationSetting._instance.ActiveProfile;

            // Bind the current device
            await SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
        }

        /// <summary>
        /// Fetches the given device's value, makes that device current and pushes the value into
        /// the model and slider. A failure is logged, and the model and slider keep their old
        /// values.
        /// </summary>
        public async Task SetAndLoadDevice(DeviceInfo objDevice)
        {
            try
            {
                // Cleared first, so a DataContextChanged raised while the fetch is pending finds
                // null getters and pushes nothing from the previous device.
                accelerationGetter = null;
                objAdvancedAccelerationGetter = null;
                this.objDevice = objDevice;
                RzLogger.WriteLogs("RequestToBackend, " + this.objDevice.Name + ", AccelerationPanel, SetAndLoadDevice");
                Contract.AccelerationLib.Acceleration fetched = await objAdvancedAccelerationClient.GetByDeviceHandle(this.objDevice.Handle);
                // A load started while this fetch was pending has replaced the device; its own
                // fetch fills the getters, so this late result is dropped.
                if (this.objDevice != objDevice)
                {
                    return;
                }

                objAdvancedAccelerationGetter = fetched;
                accelerationGetter = objAdvancedAccelerationGetter;
                // The handler ignores its arguments, so dummy ones are enough; calling it here
                // queues the same model and slider update for the fetched value.
                this.AccelarationPanel_DataContextChanged(new object(), new DependencyPropertyChangedEventArgs());
                RzLogger.FunctionExecutionTimeLog("RequestToBackend, " + this.objDevice.Name + ", AccelerationPanel, SetAndLoadDevice");
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + this.objDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// Data Context changed.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Events Args</param>
        private void AccelarationPanel_DataContextChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ApplicationSetting.GetApplicationSettingInstance().IsBasicMode)
            {
                // Queued on the dispatcher, with the null checks inside the action. If a newer
                // load clears the getter before the action runs, it does nothing.
                this.Dispatcher.InvokeAsync(() =>
                {
                    // Setting the slider raises Slider_ValueChanged, which in basic mode builds a
                    // request from the slider value and sends it without comparing it to the
                    // model.
                    if (accelerationGetter != null && this.DataContext != null)
                    {
                        ((SensitivityAccelarationModel)this.DataContext).Accelaration = Convert.ToInt16(accelerationGetter.Value);
                        this.AccelerationSlider.Value = Convert.ToInt16(accelerationGetter.Value);
                        // Records the loaded value as the baseline that the next rounding compares
                        // against.
                        this.previousValue = this.AccelerationSlider.Value;
                    }
                });
            }
            else
            {
                this.Dispatcher.InvokeAsync(() =>
                {
                    // The model is set before the slider because the slider assignment raises
                    // Slider_ValueChanged. In advanced mode that handler sends only when the
                    // slider differs from the model, so the loaded value is not sent back.
                    if (objAdvancedAccelerationGetter != null && this.DataContext != null)
                    {
                        ((SensitivityAccelarationModel)this.DataContext).Accelaration = Convert.ToInt16(objAdvancedAccelerationGetter.Value);
                        this.AccelerationSlider.Value = Convert.ToInt16(objAdvancedAccelerationGetter.Value);
                    }
                });
            }
        }

        /// <summary>
        /// Update Acceleration.
        /// </summary>
        private void UpdateAcceleration()
        {
            try
            {
                RzLogger.WriteLogs("RequestToBackend, " + objDevice.Name + ", AccelerationPanel,   UpdateAcceleration");
                RzLogger.FunctionExecutionTimeLog("RequestToBackend, " + objDevice.Name + ", AccelerationPanel,   UpdateAcceleration");
                // Mode is read again here and must match the mode the caller built its request in,
                // since only that field was just refreshed.
                Contract.Basic.Acceleration.BasicAcceleration request = ApplicationSetting.GetApplicationSettingInstance().IsBasicMode ? this.acceleration : this.objAdvAcceleration;
                // Cleared before the send, so later value changes (keyboard, click on track) are
                // sent immediately again even when Set throws.
                this.dragStarted = false;
                objAdvancedAccelerationClient.Set(request);
                // Reached only when Set did not throw: the model then holds what the device has.
                ((SensitivityAccelarationModel)this.DataContext).Accelaration = Convert.ToInt32(request.Value);
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + objDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        private void HelpBtn_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Slider_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            
        }

        /// <summary>
        /// Applies the appropriate language dictionary to the Control.
        /// </summary>
        private void SetLanguageDictionary()
        {
            try
            {
                string currentCulture = ApplicationSetting.GetApplicationSettingInstance().CurrentCulture;
                if (!string.IsNullOrEmpty(currentCulture))
                {
                    // For a culture of "fr-FR" the URI ends in "StringResources.fr-FR.xaml"; an
                    // empty or null culture skips loading.
                    var uri = "pack://application:,,,/Ixtelin.Synapse3.CommonResources;component/Strings/StringResources." + currentCulture + ".xaml";
                    var langDictionary = new ResourceDictionary();
                    // If the Source cannot be loaded it throws before the Add, and the catch below
                    // leaves the merged dictionaries unchanged.
                    langDictionary.Source = new Uri(uri, UriKind.Absolute);
                    this.Resources.MergedDictionaries.Add(langDictionary);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Trigger for drag completed events.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Args</param>
        private void Slider_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            try
            {
                // Only a drag begun by Slider_DragStarted is applied. The slider assignment below
                // raises ValueChanged while dragStarted is still true, so that handler sends
                // nothing and only the request built here goes out.
                if (this.dragStarted)
                {
                    ((Slider)sender).Value = CalculateAccelerationValue(((Slider)sender).Value);
                    if (ApplicationSetting.GetApplicationSettingInstance().IsBasicMode)
                    {
                        this.acceleration = new Contract.Basic.Acceleration.BasicAcceleration();
                        this.acceleration.Device = this.objDevice;
                        this.acceleration.Value = Convert.ToUInt32(((Slider)sender).Value);
                    }
                    else
                    {
                        this.objAdvAcceleration = new Contract.AccelerationLib.Acceleration();
                        this.objAdvAcceleration.Device = this.objDevice;
                        this.objAdvAcceleration.Value = Convert.ToUInt32(((Slider)sender).Value);
                        this.objAdvAcceleration.Profile = GetSetProfile;
                    }

                    UpdateAcceleration();
                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + objDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// Trigger for drag started event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Args</param>
        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            // Suppresses sending in Slider_ValueChanged for every intermediate value of the drag.
            this.dragStarted = true;
        }

        /// <summary>
        /// Value changed implementation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Args</param>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Outside a drag, every change (keyboard, track click, a value pushed by a load) is
            // rounded and sent immediately.
            if (!this.dragStarted)
            {
                // Make realtime call
                try
                {
                    ((Slider)sender).Value = CalculateAccelerationValue(((Slider)sender).Value);
                    // Assigning the rounded value re-enters this handler when it differs. For
                    // example, with previousValue 2 a move to 3.4 becomes 4; the nested call sees
                    // 4, rounds it to itself and sends, and then this outer call continues with
                    // the slider at 4.
                    if (ApplicationSetting.GetApplicationSettingInstance().IsBasicMode)
                    {
                        this.acceleration = new Contract.Basic.Acceleration.BasicAcceleration();
                        this.acceleration.Device = this.objDevice;
                        this.acceleration.Value = Convert.ToUInt32(((Slider)sender).Value);
                        RzLogger.WriteLogs("RequestToBackend, " + objDevice.Name + ", AccelerationPanel, Slider_ValueChanged");
                        RzLogger.FunctionExecutionTimeLog("RequestToBackend, " + objDevice.Name + ", AccelerationPanel, Slider_ValueChanged");
                        UpdateAcceleration();
                    }
                    else
                    {
                        // The model is updated by UpdateAcceleration only after a send that did
                        // not throw. This comparison therefore skips the outer call of the
                        // rounding pass above and skips values a load has already written to the
                        // model.
                        if (((SensitivityAccelarationModel)this.DataContext).Accelaration != Convert.ToUInt32(((Slider)sender).Value))
                        {
                            this.objAdvAcceleration = new Contract.AccelerationLib.Acceleration();
                            this.objAdvAcceleration.Device = this.objDevice;
                            this.objAdvAcceleration.Value = Convert.ToUInt32(((Slider)sender).Value);
                            this.objAdvAcceleration.Profile = GetSetProfile;
                            RzLogger.WriteLogs("RequestToBackend, " + objDevice.Name + ", AccelerationPanel, Slider_ValueChanged");
                            RzLogger.FunctionExecutionTimeLog("RequestToBackend, " + objDevice.Name + ", AccelerationPanel, Slider_ValueChanged");
                            UpdateAcceleration();
                        }
                    }
                }
                catch (Exception ex)
                {
                    RzLogger.WriteLogs("Device Name: " + objDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Calculate Acceleration Value.
        /// </summary>
        /// <param name="value">double</param>
        /// <returns>double</returns>
        private double CalculateAccelerationValue(double value)
        {
            double calculatedValue = 0;
            // Rounds in the direction of travel. With previousValue 5, a value of 4.3 floors to 4
            // and 5.2 ceils to 6. An equal value such as 5 stays 5.
            if (previousValue > value)
            {
                calculatedValue = Math.Floor(value);                
            }
            else
            {
                calculatedValue = Math.Ceiling(value);
            }
            // Stored so the next call compares against the rounded value rather than the raw one.
            previousValue = calculatedValue;

            return calculatedValue;
        }

        /// <summary>
        /// Help Button Mouse Enter.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Args</param>
        private void helpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            // Opens the help tooltip to the left of helpBtn while the pointer is over it.
            this.HelpBtnTooltip.IsOpen = true;
            this.HelpBtnTooltip.PlacementTarget = this.helpBtn;
            this.HelpBtnTooltip.Placement = PlacementMode.Left;
        }

        /// <summary>
        /// Help Button Mouse Leave.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Args</param>
        private void helpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            // Closes the tooltip when the pointer leaves, matching the open in helpBtn_MouseEnter.
            this.HelpBtnTooltip.IsOpen = false;
        }

        private void helpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Reopens the tooltip with the same placement when a mouse button is released over the
            // help button.
            this.HelpBtnTooltip.IsOpen = true;
            this.HelpBtnTooltip.PlacementTarget = this.helpBtn;
            this.HelpBtnTooltip.Placement = PlacementMode.Left;
        }
    }
}
