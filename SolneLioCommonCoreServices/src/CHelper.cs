namespace SolneLio.Common.CoreServices
{
    /// <summary>
    /// Summary description for CHelper.
    /// </summary>
    public class CHelper
    {
        /// <summary>
        /// The class has no state or members, so constructing it has no effect.
        /// </summary>
        public CHelper()
        {
        
        }

    }
}
