/*
 * Checks the viewer's own controls by their pixels and events. The main window's four tabs are
 * captured from the screen and must not be blank. The odometer and the pie diagram are painted
 * into bitmaps and sampled at computed points. The link panel, the error list overlay and the list
 * comparer are driven directly. Screen captures need the form shown and its messages pumped first,
 * and the shared collection keeps these tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SolneLio.SecureCopy.DataBaseViewer;
using SolneLio.SecureCopy.SCYCore;
using Xunit;

namespace SolneLio.Tests
{
    /// <summary>
    /// The viewer's window and controls, shown under Xvfb.
    /// </summary>
    [Collection("WinForms")]
    public class ViewerControlTests
    {
        /// <summary>
        /// Twenty rounds of DoEvents with 10 ms sleeps, about 200 ms in all, give pending layout
        /// and paint messages time to run before the screen is read.
        /// </summary>
        private static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static Bitmap Render(Control control)
        {
            // DrawToBitmap paints the control into a bitmap of its own size, so its pixels can be
            // read without capturing the screen.
            Bitmap bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new Rectangle(Point.Empty, control.Size));
            return bmp;
        }

        [Fact]
        public void ViewerWindow_OpensWithAllFourTabsDrawn()
        {
            string dir = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            List<Exception> errors = new List<Exception>();
            ThreadExceptionEventHandler onError = (s, e) => errors.Add(e.Exception);
            // Exceptions raised in event handlers during the pumping would go to ThreadException.
            // They are collected here and asserted empty once cleanup has run.
            Application.ThreadException += onError;
            try
            {
                using (Form form = Program.Start(new ConfigurationManager(Path.Combine(dir, "Viewer.settings")), new string[0]))
                {
                    form.Show();
                    TabControl tabs = (TabControl)form.Controls.Find("tabControl1", true).Single();
                    Assert.Equal(new[] { "Dashboard", "Summary", "Logs Viewer", "Reports" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));

                    foreach (TabPage page in tabs.TabPages)
                    {
                        tabs.SelectedTab = page;
                        Pump();
                        // CopyFromScreen reads screen pixels, so the page's client area is turned
                        // into screen coordinates and must be visible on top.
                        Rectangle rc = page.RectangleToScreen(page.ClientRectangle);
                        using (Bitmap shot = new Bitmap(rc.Width, rc.Height))
                        {
                            using (Graphics g = Graphics.FromImage(shot))
                            {
                                g.CopyFromScreen(rc.Location, Point.Empty, rc.Size);
                            }
                            HashSet<int> colours = new HashSet<int>();
                            // Every second pixel on every second row, a quarter of the page, is
                            // enough to tell a drawn page from a blank one.
                            for (int y = 0; y < shot.Height; y += 2)
                            {
                                for (int x = 0; x < shot.Width; x += 2)
                                {
                                    colours.Add(shot.GetPixel(x, y).ToArgb());
                                }
                            }
                            Assert.True(colours.Count > 2, page.Text + " is blank");
                        }
                    }
                }
            }
            finally
            {
                Application.ThreadException -= onError;
                Directory.Delete(dir, true);
            }
            Assert.Empty(errors);
        }

        [Theory]
        [InlineData(4, 255)]    // halfway between 3 (240 degrees) and 5 (270 degrees)
        [InlineData(-5, 151)]   // clamped to 0
        [InlineData(80, 390)]   // clamped to 50
        public void Odometer_DrawsNeedleAtAngleOfValue(double value, double degrees)
        {
            using (OdometerControl odometer = new OdometerControl())
            {
                odometer.Value = value;
                using (Bitmap bmp = Render(odometer))
                {
                    // This is the point 50 px from (100, 100) at angle d. Because y grows
                    // downward, larger angles turn clockwise, and 390 degrees lands on the same
                    // point as 30.
                    Func<double, Color> at = d => bmp.GetPixel(
                        (int)Math.Round(100 + 50 * Math.Cos(d * Math.PI / 180)),
                        (int)Math.Round(100 + 50 * Math.Sin(d * Math.PI / 180)));
                    // Sampling 20 degrees either side as well makes sure the bright pixel belongs
                    // to a narrow needle at that angle and not to a wide fill.
                    Assert.True(at(degrees).R > 200, "no needle at " + degrees);
                    Assert.True(at(degrees + 20).R < 100, "needle at " + (degrees + 20));
                    Assert.True(at(degrees - 20).R < 100, "needle at " + (degrees - 20));
                }
            }
        }

        [Fact]
        public void CircleDiagram_DrawsSharesClockwiseFromTop_AndNothingWhenAllZero()
        {
            using (CircleDiagramControl diagram = new CircleDiagramControl())
            {
                diagram.Size = new Size(199, 104);
                diagram.Percents = new double[] { 20, 50, 30 };
                // Shares start at the top, -90 degrees, and run clockwise. The 20% slice spans -90
                // to -18 (middle -54), the 50% slice spans -18 to 162 (middle 72), and the 30%
                // slice spans 162 to 270 (middle 216).
                double[] middles = { -54, 72, 216 };
                Color[] sliceColours = new Color[3];
                using (Bitmap bmp = Render(diagram))
                {
                    Dictionary<int, int> counts = new Dictionary<int, int>();
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            int c = bmp.GetPixel(x, y).ToArgb();
                            // Counts every colour in the bitmap, so each slice's area can be read
                            // as the count of its colour.
                            counts[c] = counts.ContainsKey(c) ? counts[c] + 1 : 1;
                        }
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        // Each slice's colour is sampled 35 px from (52, 52) along that slice's
                        // middle angle.
                        sliceColours[i] = bmp.GetPixel(
                            (int)(52 + 35 * Math.Cos(middles[i] * Math.PI / 180)),
                            (int)(52 + 35 * Math.Sin(middles[i] * Math.PI / 180)));
                    }
                    double total = sliceColours.Sum(c => counts[c.ToArgb()]);
                    Assert.Equal(3, sliceColours.Distinct().Count());
                    // Each colour's share of the three slices' pixels must be within two points of
                    // its percentage.
                    Assert.InRange(counts[sliceColours[0].ToArgb()] / total, 0.18, 0.22);
                    Assert.InRange(counts[sliceColours[1].ToArgb()] / total, 0.48, 0.52);
                    Assert.InRange(counts[sliceColours[2].ToArgb()] / total, 0.28, 0.32);
                }

                // With every share zero no slice is drawn, so none of the three colours may appear
                // anywhere.
                diagram.Percents = new double[] { 0, 0, 0 };
                using (Bitmap bmp = Render(diagram))
                {
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            Assert.DoesNotContain(bmp.GetPixel(x, y), sliceColours);
                        }
                    }
                }
            }
        }

        [Fact]
        public void ReportLink_Click_RaisesLinkClickedWithThePanelAsSender()
        {
            using (LinkPanel panel = new LinkPanel())
            {
                panel.Tag = "errors";
                panel.Title = "Errors Report";
                object sender = null;
                panel.LinkClicked += (s, e) => sender = s;

                // The panel's only LinkLabel is clicked through the protected OnLinkClicked, as a
                // user click would be.
                LinkLabel link = panel.Controls.OfType<LinkLabel>().Single();
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });

                Assert.Same(panel, sender);
            }
        }

        [Fact]
        public void ErrorDataList_ShowsListAndInformationOverlay()
        {
            using (Form form = new Form())
            {
                form.ClientSize = new Size(736, 413);
                ErrorDataListControl list = new ErrorDataListControl();
                list.Dock = DockStyle.Fill;
                form.Controls.Add(list);
                list.lvErrorData.Items.Add(new ListViewItem(new[] { "2020:01:02:03:04:05", "ERROR", "Copy", "Error", @"C:\a.txt", "Access denied", "" }));
                form.Show();
                Label overlay = list.Controls.OfType<Label>().Single();

                list.SetInformationalMessage("No errors to show");
                list.DisplayInformational(true);
                Pump();
                Assert.True(list.lvErrorData.Visible);
                Assert.True(overlay.Visible);
                Assert.Equal("No errors to show", overlay.Text);
                // Child index 0 is the front of the z-order, so the overlay is drawn over the
                // list, which stays visible beneath it, within the list's bounds.
                Assert.Equal(0, list.Controls.GetChildIndex(overlay));
                Assert.True(list.lvErrorData.Bounds.Contains(overlay.Bounds));

                list.DisplayInformational(false);
                Assert.False(overlay.Visible);
                // Once hidden, the overlay goes to the back, which is the last child index.
                Assert.Equal(list.Controls.Count - 1, list.Controls.GetChildIndex(overlay));
            }
        }

        [Fact]
        public void ErrorDataList_Comparer_OrdersAsDatesThenNumbersThenText()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Invariant culture fixes the date format as month/day/year and the decimal point, so
            // the comparisons below do not depend on the machine's culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                ErrorDataListControl.ListViewItemComparer comparer = new ErrorDataListControl.ListViewItemComparer();
                comparer.Order = SortOrder.Ascending;
                Func<string, string, int> compare = (a, b) => comparer.Compare(new ListViewItem(a), new ListViewItem(b));

                // As text the first value would sort lower, since '/' comes before '2'; as dates
                // it is the later one.
                Assert.True(compare("1/2/2020", "12/1/2019") > 0);   // dates, not text
                // As text, "10" would sort before "9.5".
                Assert.True(compare("10", "9.5") > 0);               // numbers, not text
                // Ordinally 'a' sorts after 'B'; ignoring case, it comes first.
                Assert.True(compare("apple", "Banana") < 0);         // text, ignoring case
                comparer.Order = SortOrder.Descending;
                // Descending reverses the number comparison.
                Assert.True(compare("10", "9.5") < 0);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
