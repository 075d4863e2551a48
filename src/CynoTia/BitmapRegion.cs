/*
 * Gives a control the outline of its background image. CreateControlRegion sizes the control to
 * the image and strips the border of a bordered form. It then sets the control's Region from a
 * path that CalculateGraphicsPath builds from the pixels that differ from the top-left colour.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CynoTia
{
    public class BitmapRegion
    {
        public BitmapRegion() { }

        /// <summary>
        /// The control needs a BackgroundImage that is a Bitmap, and its size is taken from that
        /// image before any border change.
        /// </summary>
        public static void CreateControlRegion(Control i_Control)
        {
            i_Control.Width = i_Control.BackgroundImage.Width;
            i_Control.Height = i_Control.BackgroundImage.Height;
            // Only a form that still has a border is enlarged here, and it then loses the border,
            // so a later call skips this block.
            if (i_Control is Form && ((Form)i_Control).FormBorderStyle != FormBorderStyle.None)
            {
                ((Form)i_Control).Width += 15;
                ((Form)i_Control).Height += 35;
                ((Form)i_Control).FormBorderStyle = FormBorderStyle.None;
            }

            Bitmap controlBackground = i_Control.BackgroundImage as Bitmap;
            using (GraphicsPath gp = CalculateGraphicsPath(controlBackground))
            {
                i_Control.Region = new Region(gp);
            }
        }
        
        private static GraphicsPath CalculateGraphicsPath(Bitmap i_Bitmap)
        {
            GraphicsPath gp = new GraphicsPath();
            // Whatever colour sits at (0, 0) counts as background, so any pixel of that colour
            // falls outside the region.
            Color backgroundColor = i_Bitmap.GetPixel(0, 0);
            int rectStartX = 0;
            for (int i = 0; i < i_Bitmap.Height; i++)
            {
                rectStartX = 0;
                for (int j = 0; j < i_Bitmap.Width; j++)
                {
                    if (i_Bitmap.GetPixel(j, i) != backgroundColor)
                    {
                        rectStartX = j;
                        int rectEndX;
                        for (rectEndX = rectStartX; rectEndX < i_Bitmap.Width; rectEndX++)
                        {
                            if (i_Bitmap.GetPixel(rectEndX, i) == backgroundColor)
                            { break; }
                        }
                        // Each run of other pixels in a row becomes a rectangle one pixel high.
                        // For example, pixels 3 to 7 give x = 3, width 5. The loop then skips
                        // rectEndX, which is already known to be background.
                        gp.AddRectangle(new Rectangle(rectStartX, i, rectEndX - rectStartX, 1));
                        j = rectEndX;
                    }
                }
            }

            return gp;
        }
    }
}
