namespace SolneLio.SecureCopy.SCYCore
{
    public static class Constants
    {
        /// <summary>
        /// The name the core logs under; it also names the program's log file.
        /// </summary>
        public const string sSCYCoreName = "SCYCore";
    }
}
