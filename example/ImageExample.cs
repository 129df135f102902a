using System.Drawing;
using System.IO;

namespace Example
{
    public partial class MainForm
    {
        /// <summary>An FcImage showing a picture the example draws and writes to a temporary PNG.</summary>
        void AddImageExample()
        {
            string path = Path.Combine(Path.GetTempPath(), "dorvoza_example.png");
            using (Bitmap bmp = new Bitmap(160, 100))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.LightYellow);
                g.FillEllipse(Brushes.SteelBlue, 10, 10, 80, 80);
                g.FillRectangle(Brushes.IndianRed, 80, 30, 70, 60);
                bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            // Spelled out: the FcImage assembly also holds the namespace FcImage.Properties.
            DorvoZa.Control.FcImage image = new DorvoZa.Control.FcImage();
            image.Location = new Point(10, 50);
            image.Size = new Size(400, 300);
            image.OpenImageFile(path);
            Controls.Add(image);
        }
    }
}
