using System.Drawing;
using System.IO;

namespace SolneLio.SecureCopy.DataBaseViewer.Properties
{
    /// <summary>
    /// The program's images, read from the PNG files embedded under the names
    /// SolneLio.SecureCopy.DataBaseViewer.Resources.*.png.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap m_odometer;
        private static Bitmap m_odometerPointer;
        private static Bitmap m_report;

        /// <summary>
        /// The gauge dial, drawn scaled into a square.
        /// </summary>
        internal static Bitmap Odometer
        {
            get { return m_odometer ?? (m_odometer = Load("Odometer.png")); }
        }

        /// <summary>
        /// The gauge needle, pointing along +x, turned about its point (2.5, 2.5).
        /// </summary>
        internal static Bitmap OdometerPointer
        {
            get { return m_odometerPointer ?? (m_odometerPointer = Load("OdometerPointer.png")); }
        }

        internal static Bitmap Report
        {
            get { return m_report ?? (m_report = Load("Report.png")); }
        }

        private static Bitmap Load(string name)
        {
            Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("SolneLio.SecureCopy.DataBaseViewer.Resources." + name);
            return new Bitmap(stream);
        }
    }
}
