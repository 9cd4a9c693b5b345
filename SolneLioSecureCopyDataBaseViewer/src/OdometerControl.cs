using System.Drawing;
using System.Windows.Forms;
using SolneLio.SecureCopy.DataBaseViewer.Properties;

namespace SolneLio.SecureCopy.DataBaseViewer
{
    public partial class OdometerControl : UserControl
    {
        /// <summary>
        /// Needle angles in degrees, paired by index with m_scaleValues; both tables must keep the same
        /// length and rise in order.
        /// </summary>
        private static double[] m_angles = { 151, 180, 210, 240, 270, 300, 330, 360, 390 };
        /// <summary>
        /// Gauge values at each angle; the uneven steps give the non-linear scale, with 0 to 5
        /// taking half the sweep.
        /// </summary>
        private static double[] m_scaleValues = { 0, 0.5, 1, 3, 5, 10, 20, 30, 50 };

        private double m_value;
        private float m_pointerAngle;

        public double Value
        {
            get { return m_value; }

            set
            {
                m_value = value;

                // Clamping to 0..50 ensures the loop below always finds a segment.
                if (m_value < 0) { m_value = 0; }
                if (m_value > 50) { m_value = 50; }

                double angleInDegrees = m_angles[0];

                // Eight segments between nine breakpoints; i + 1 reaches the last entry.
                for (int i = 0; i < 8; i++)
                {
                    double n1 = m_scaleValues[i];
                    double n2 = m_value;
                    double n3 = m_scaleValues[i + 1];

                    // A value on a breakpoint matches the lower segment first; both give the same
                    // angle.
                    if (n2 >= n1 && n2 <= n3)
                    {
                        // Example: value 4 in segment 3..5 gives x = 50, then 270 + 30 * 50 / 100
                        // = 285 degrees.
                        double x = ((n2 - n1) * 100) / (n3 - n1);
                        double angle1 = m_angles[i];
                        double angle2 = m_angles[i + 1];
                        angleInDegrees = ((angle2 - angle1) * x / 100) + angle1;

                        break;
                    }
                }

                m_pointerAngle = (float)angleInDegrees;
                // Invalidate so the next paint uses the new angle.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Creates a new OdometerControl.
        /// </summary>
        public OdometerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The main dialog painting logic.
        /// </summary>
        private void OdometerControl_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rcClientRect = this.ClientRectangle;

            // Constrain a square region for drawing, centered in client rect
            Rectangle rcOdom = rcClientRect;
            // The square side is the smaller of width and height.
            if (rcOdom.Width > rcOdom.Height) { rcOdom.Width = rcOdom.Height; }
            if (rcOdom.Height > rcOdom.Width) { rcOdom.Height = rcOdom.Width; }

            int xoffset = (rcClientRect.Width - rcOdom.Width) / 2;
            int yoffset = (rcClientRect.Height - rcOdom.Height) / 2;

            rcOdom.Offset(xoffset, yoffset);
            // Skip painting when the gauge would be 20 px or less across.
            if (rcOdom.Width <= 20) { return; }

            double dxCenter = rcOdom.Width / 2;

            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            // Draw the odometer image in the center of the rectangle
            graphics.DrawImage(Resources.Odometer, rcOdom);

            // Draw the digital read-back at the bottom of the gauge
            using Brush bi = new SolidBrush(Color.White);
            // Font size scales with the gauge, for example 200 / 15 = 13.3.
            float fontHeight = ((float)rcOdom.Width) / 15;
            if (fontHeight < 1) { fontHeight = 1; }

            using Font fontDigits = new Font("Arial", fontHeight);

            using StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            graphics.DrawString(m_value.ToString("F2"), fontDigits, bi,
                (float)(xoffset + dxCenter), (float)(yoffset + (dxCenter * 1.45)), stringFormat);

            // Draw the odometer pointer at the desired angle in the center of the rectangle
            graphics.TranslateTransform((float)(xoffset + dxCenter), (float)(yoffset + dxCenter));
            // Rotation follows the translation so the pointer turns about the gauge centre.
            graphics.RotateTransform(m_pointerAngle);
            graphics.DrawImage(Resources.OdometerPointer, new PointF(-2.5f, -2.5f));
        }
    }
}
