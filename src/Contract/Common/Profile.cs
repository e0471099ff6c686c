namespace Ixtelin.Synapse3.Contract.Common
{
    /// <summary>
    /// A settings profile of the app.
    /// </summary>
    public class Profile
    {
    }
}
