namespace SolneLio.SecureCopy.SCYCore
{
    /// <summary>
    /// The licence manager the viewer is given and keeps. The viewer asks it nothing.
    /// </summary>
    public class SOLVLicenseManager
    {
    }
}
