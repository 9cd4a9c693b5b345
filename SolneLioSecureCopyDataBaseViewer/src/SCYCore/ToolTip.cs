namespace SolneLio.SecureCopy.SCYCore
{
    /// <summary>
    /// The tooltip of the option forms; Active follows the ShowJobOptionsToolTips setting.
    /// </summary>
    public class ToolTip : System.Windows.Forms.ToolTip
    {
    }
}
