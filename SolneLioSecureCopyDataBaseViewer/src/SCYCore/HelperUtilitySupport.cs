namespace SolneLio.SecureCopy.SCYCore
{
    public static class HelperUtilitySupport
    {
        private static readonly string[] m_asUnits = { "bytes", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Gives a byte count as text in the largest unit that keeps it at 1 or above, with one
        /// decimal at most: 921600 gives "900 KB", 1258291 gives "1.2 MB".
        /// </summary>
        public static string GetReadableBytes(double dBytes)
        {
            int n = 0;
            while (dBytes >= 1024 && n < m_asUnits.Length - 1)
            {
                dBytes /= 1024;
                n++;
            }
            return dBytes.ToString("0.#") + " " + m_asUnits[n];
        }
    }
}
