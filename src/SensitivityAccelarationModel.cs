namespace Ixtelin.Synapse3.SensitivityAccelarationControl
{
    /// <summary>
    /// The DataContext of the acceleration panel.
    /// </summary>
    public class SensitivityAccelarationModel
    {
        /// <summary>
        /// The acceleration the device has.
        /// </summary>
        public int Accelaration { get; set; }
    }
}
