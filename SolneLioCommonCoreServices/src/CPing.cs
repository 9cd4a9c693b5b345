/*
 * Holds the teardown half of a Winsock session: disposing an instance calls WSACleanup and then
 * passes the library handle stored in m_hLibrary to FreeLibrary.
 */
namespace SolneLio.Common.CoreServices
{
    using System;
    using System.Runtime.InteropServices;

    public class CPing : IDisposable
    {
        /// <summary>
        /// Static, so every instance shares this one handle, and each Dispose passes the same
        /// handle to FreeLibrary.
        /// </summary>
        private static IntPtr m_hLibrary;

        [DllImport("ws2_32.dll")]
        private static extern int WSACleanup();

        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FreeLibrary(IntPtr hModule);

        private void Cleanup()
        {
            WSACleanup();
            FreeLibrary(m_hLibrary);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
