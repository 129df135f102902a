/*
 * Tests for the FcImage viewer control. Most tests build a control showing a red image on a blue
 * ground with NewViewer, draw it offscreen with Render or PaintPart, and check pixel colours at
 * chosen points. Other tests cover a failed open, saving, calls made with no image, the designer
 * action list, and printing to a PDF printer whose page is rasterized back to pixels. Each
 * temporary file gets a fresh GUID in its name, so runs never reuse each other's files.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorvoZa.Control;
using Xunit;

namespace DorvoZa.Tests
{
    // The FcImage assembly also holds the namespace FcImage.Properties; the alias picks the control.
    using FcImage = DorvoZa.Control.FcImage;

    public class FcImageTests
    {
        /// <summary>
        /// Pure channels let Same compare colours exactly.
        /// </summary>
        static readonly Color Back = Color.FromArgb(0, 0, 255);
        static readonly Color Ink = Color.FromArgb(255, 0, 0);

        // A 300x200 FcImage on a blue ground, showing a red 100x50 image written as `format`.
        static FcImage NewViewer(ImageFormat format)
        {
            FcImage ctl = new FcImage { Size = new Size(300, 200), BackColor = Back };
            // The extension comes from ImageFormat.ToString, for example "Png".
            string path = Path.Combine(Path.GetTempPath(), "fcimage_" + Guid.NewGuid().ToString("N") + "." + format);
            using (Bitmap bmp = new Bitmap(100, 50))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Ink);
                // The bitmap is disposed before the control opens the file, so the control does
                // not read a file the test still holds.
                bmp.Save(path, format);
            }
            // A failed open fails the calling test here, not later at a pixel check.
            Assert.True(ctl.OpenImageFile(path));
            return ctl;
        }

        /// <summary>
        /// The caller owns and must dispose the returned bitmap.
        /// </summary>
        static Bitmap Render(System.Windows.Forms.Control ctl)
        {
            Bitmap bmp = new Bitmap(ctl.Width, ctl.Height);
            ctl.DrawToBitmap(bmp, new Rectangle(0, 0, ctl.Width, ctl.Height));
            return bmp;
        }

        /// <summary>
        /// Compares only R, G and B, because Color equality also compares names, so Color.White
        /// would not equal an identical pixel read back with GetPixel.
        /// </summary>
        static bool Same(Color a, Color b)
        {
            return a.R == b.R && a.G == b.G && a.B == b.B;
        }

        /// <summary>
        /// Each row gives the expected image rectangle (left, top, right, bottom). With Zoom at
        /// 200, the 100x50 image doubles to 200x100. Nomal ignores the zoom. Fit scales the 2:1
        /// image to 300x150 and centres it vertically, so (200-150)/2 = 25 gives 25..175. Strach
        /// fills the 300x200 control.
        /// </summary>
        [Theory]
        [InlineData(FcImage.eDrawType.Zoom, 200, 0, 0, 200, 100)]
        [InlineData(FcImage.eDrawType.Nomal, 200, 0, 0, 100, 50)]
        [InlineData(FcImage.eDrawType.Fit, 100, 0, 25, 300, 175)]
        [InlineData(FcImage.eDrawType.Strach, 100, 0, 0, 300, 200)]
        public void OpenedImageIsDrawnAtZoomOrDrawType(FcImage.eDrawType type, int zoom, int l, int t, int r, int b)
        {
            using (FcImage ctl = NewViewer(ImageFormat.Png))
            {
                ctl.FC_Zoom = zoom;
                ctl.FC_DrawType = type;
                using (Bitmap shot = Render(ctl))
                {
                    // Points sit 3 pixels inside each edge, at the midpoint of the other axis.
                    int mx = (l + r) / 2, my = (t + b) / 2;
                    // Just inside each edge is the image, just outside (where the control reaches) is the ground.
                    foreach (Point p in new[] { new Point(l + 3, my), new Point(r - 3, my), new Point(mx, t + 3), new Point(mx, b - 3) })
                        Assert.True(Same(Ink, shot.GetPixel(p.X, p.Y)), "inside at " + p);
                    // Points beyond the bitmap are skipped; for Strach all three fall outside, so
                    // none are checked.
                    foreach (Point p in new[] { new Point(r + 2, my), new Point(mx, b + 2), new Point(mx, t - 3) })
                        if (p.X < 300 && p.Y < 200 && p.Y >= 0)
                            Assert.True(Same(Back, shot.GetPixel(p.X, p.Y)), "outside at " + p);
                }
            }
        }

        // A window system's repaint of only the area r, as after the control grows or while it is minimized (empty).
        static Bitmap PaintPart(FcImage ctl, Rectangle r)
        {
            // Pixels outside r stay at the new bitmap's transparent default.
            Bitmap bmp = new Bitmap(ctl.Width, ctl.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SetClip(r);
                // OnPaint is protected, so it is called through reflection with a clipped
                // Graphics.
                typeof(FcImage).GetMethod("OnPaint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                               .Invoke(ctl, new object[] { new PaintEventArgs(g, r) });
            }
            return bmp;
        }

        [Fact]
        public void PartialAndEmptyRepaintsKeepTheImage()
        {
            using (FcImage ctl = NewViewer(ImageFormat.Png))
            {
                ctl.FC_DrawType = FcImage.eDrawType.Strach;
                // A full paint happens before the resize, so the strip repaint below follows
                // earlier drawing.
                Render(ctl).Dispose();
                ctl.Width = 400;
                // Only the new 100-pixel strip is painted, so image pixels at x=350 show the image
                // is laid out against the new 400 width.
                using (Bitmap shot = PaintPart(ctl, new Rectangle(300, 0, 100, 200)))
                    Assert.True(Same(Ink, shot.GetPixel(350, 100)));
                ctl.FC_DrawType = FcImage.eDrawType.Nomal;
                // A paint with an empty rectangle, as while minimized, must not stop the next full
                // paint from drawing the stretched image.
                PaintPart(ctl, Rectangle.Empty).Dispose();
                ctl.FC_DrawType = FcImage.eDrawType.Strach;
                using (Bitmap shot = Render(ctl))
                    Assert.True(Same(Ink, shot.GetPixel(350, 100)));
            }
        }

        [Fact]
        public void AMissingFileLeavesTheViewAndReturnsFalse()
        {
            using (FcImage ctl = NewViewer(ImageFormat.Png))
            {
                // A new GUID name that is never written, so the file does not exist.
                string path = Path.Combine(Path.GetTempPath(), "fcimage_" + Guid.NewGuid().ToString("N") + ".png");
                using (Bitmap before = Render(ctl))
                {
                    Assert.False(ctl.OpenImageFile(path));
                    // Pixels are sampled every 7 pixels and compared whole, alpha included.
                    using (Bitmap after = Render(ctl))
                        for (int x = 0; x < 300; x += 7)
                            for (int y = 0; y < 200; y += 7)
                                Assert.Equal(before.GetPixel(x, y), after.GetPixel(x, y));
                }
            }
        }

        [Fact]
        public void SaveWritesChosenFormat()
        {
            using (FcImage ctl = NewViewer(ImageFormat.Png))
            {
                // The .bmp extension alone does not show which format was written; RawFormat
                // checks the format argument itself.
                string path = Path.Combine(Path.GetTempPath(), "fcimage_" + Guid.NewGuid().ToString("N") + ".bmp");
                Assert.True(ctl.SaveImage(path, ImageFormat.Bmp));
                using (Bitmap back = new Bitmap(path))
                {
                    Assert.Equal(ImageFormat.Bmp, back.RawFormat);
                    Assert.Equal(new Size(100, 50), back.Size);
                    // (50, 25) is the centre of the 100x50 image.
                    Assert.True(Same(Ink, back.GetPixel(50, 25)));
                }
            }
        }

        [Fact]
        public void WithoutImageSaveAndCopyReportFalse()
        {
            using (FcImage ctl = new FcImage())
            {
                // No image was ever opened, so both calls must report false and not throw.
                Assert.False(ctl.SaveImage(Path.Combine(Path.GetTempPath(), "fcimage_none.png"), ImageFormat.Png));
                Assert.False(ctl.CopyClipBoard());
            }
        }

        [Fact]
        public void DesignerActionListShowsAndSetsColours()
        {
            using (Container host = new Container())
            {
                // ControlDesigner.Initialize reads the component's site name, so the control is sited in a container.
                FcImage ctl = new FcImage { Location = new Point(5, 6), Size = new Size(70, 80) };
                // The name "fcImage1" becomes the site name that the designer reads.
                host.Add(ctl, "fcImage1");
                // The designer is the one FcImage's [Designer] attribute names.
                FcImageControlDesigner designer = Assert.IsType<FcImageControlDesigner>(TypeDescriptor.CreateDesigner(ctl, typeof(IDesigner)));
                designer.Initialize(ctl);
                // The first action list must be the control's own list type.
                FcImageControlActionList list = Assert.IsType<FcImageControlActionList>(designer.ActionLists[0]);
                DesignerActionItemCollection items = list.GetSortedActionItems();
                // Property items must appear in this order.
                Assert.Equal(new[] { "ForeColor", "BackColor" }, items.OfType<DesignerActionPropertyItem>().Select(i => i.MemberName));
                // DesignerActionHeaderItem derives from DesignerActionTextItem, so headers are
                // filtered out to leave only the Location and Size lines.
                Assert.Equal(new[] { "Location : " + new Point(5, 6), "Size : " + new Size(70, 80) },
                             items.OfType<DesignerActionTextItem>().Where(i => !(i is DesignerActionHeaderItem)).Select(i => i.DisplayName));
                // Setting colours through the list must reach the control.
                list.BackColor = Color.Red;
                list.ForeColor = Color.Green;
                Assert.Equal(Color.Red, ctl.BackColor);
                Assert.Equal(Color.Green, ctl.ForeColor);
            }
        }

        static string Run(string file, string args)
        {
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(psi))
            {
                // Standard output is read to the end before WaitForExit, so the child cannot block
                // on a full pipe.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        // On the default printer of tests/run.sh: cups-pdf writes the job to the Out directory of its
        // configuration (its built-in default if none), and pdftoppm (poppler-utils) renders it at 100 dpi,
        // so one pixel is one page unit.
        [Fact]
        public void PrintedPdfPageHoldsImage()
        {
            // An Out line in the configuration replaces this default, and its ${HOME} and ${USER}
            // placeholders are then replaced.
            string dir = "/var/spool/cups-pdf/${USER}";
            foreach (string line in File.ReadAllLines("/etc/cups/cups-pdf.conf"))
                if (line.StartsWith("Out "))
                    dir = line.Substring(4).Trim();
            dir = dir.Replace("${HOME}", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)).Replace("${USER}", Environment.UserName);
            // The one-second margin accepts files whose timestamp rounds to just before the print
            // call.
            DateTime start = DateTime.Now.AddSeconds(-1);
            using (FcImage ctl = NewViewer(ImageFormat.Png))
                Assert.True(ctl.PrintImage());
            FileInfo pdf = null;
            // Polls for at most 120 × 500 ms = 60 s. A PDF is taken only once lpstat lists no
            // pending jobs for PDF, and then the newest file written since start is chosen.
            for (int i = 0; i < 120 && pdf == null; i++)
            {
                System.Threading.Thread.Sleep(500);
                if (Run("lpstat", "-o PDF").Trim() == "" && Directory.Exists(dir))
                    pdf = new DirectoryInfo(dir).GetFiles("*.pdf").Where(f => f.LastWriteTime >= start).OrderBy(f => f.LastWriteTime).LastOrDefault();
            }
            Assert.NotNull(pdf);
            string png = Path.Combine(Path.GetTempPath(), "fcimage_" + Guid.NewGuid().ToString("N"));
            // With -singlefile, pdftoppm appends ".png" to the given prefix.
            Run("pdftoppm", "-r 100 -png -singlefile \"" + pdf.FullName + "\" " + png);
            using (Bitmap page = new Bitmap(png + ".png"))
            {
                // These points show the image's right edge lies between x 197 and 203 and its top
                // edge between y 95 and 125.
                Assert.True(Same(Ink, page.GetPixel(150, 125)));
                Assert.True(Same(Ink, page.GetPixel(197, 147)));
                Assert.True(Same(Color.White, page.GetPixel(203, 125)));
                Assert.True(Same(Color.White, page.GetPixel(150, 95)));
            }
        }
    }
}
