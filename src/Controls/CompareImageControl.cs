/*
 * Compares two bitmaps pixel by pixel and shows the result in the docked picture box. ScanPicture
 * copies the source, locks all three bitmaps as 32-bit ARGB, walks the overlapping area, counts
 * mismatches in NumDifferences and repaints the copy according to the chosen ResultMode. Pixels
 * are compared as whole four-byte values, so a change in any channel, alpha included, counts as a
 * difference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace TeamEXPRO.Controls
{
    public partial class CompareImageControl : UserControl
    {
        /// <summary>
        /// Reset to zero at the start of every ScanPicture call and left at zero when either bitmap
        /// is null; it counts pixels, not regions.
        /// </summary>
        public int NumDifferences { get; set; }

        /// <summary>
        /// Squared brightens differing channels, BlackAndWhite draws differences white on black,
        /// and Red paints differences red over the source image.
        /// </summary>
        public enum ResultMode
        {
            Squared,
            BlackAndWhite,
            Red
        }

        public CompareImageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Packs the four bytes at offset into one integer in machine byte order; it is only used
        /// for equality, so that order does not matter.
        /// </summary>
        private unsafe uint GetColor32BPP(byte* stream, int offset)
        {
            return BitConverter.ToUInt32(new byte[] { stream[offset], stream[offset + 1], stream[offset + 2], stream[offset + 3] }, 0);
        }

        private unsafe bool IsSame(byte* src, byte* comp, int offsetSrc, int offsetComp)
        {
            if (GetColor32BPP(src, offsetSrc) == GetColor32BPP(comp, offsetComp))
                return true;
            return false;
        }

        public unsafe void ScanPicture(Bitmap sourceBitmap, Bitmap compareBitmap, ResultMode resultMode)
        {
            NumDifferences = 0;

            if (sourceBitmap == null || compareBitmap == null)
            {
                pictureBoxEx1.Image = null;
                return;
            }

            Bitmap bmp = new Bitmap(sourceBitmap);
            // All three locks use Format32bppArgb, which is why each pixel is read as 4 bytes at
            // offset x times 4; in memory the bytes run blue, green, red, alpha.
            BitmapData bmp_data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            BitmapData source_data = sourceBitmap.LockBits(new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData comp_data = compareBitmap.LockBits(new Rectangle(0, 0, compareBitmap.Width, compareBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            int bpp_src = 4;
            int bpp_comp = 4;

            // Only the overlap is compared, e.g. a 100x80 source against a 90x100 compare scans
            // 90x80; pixels outside it keep the copied source colour and are not counted.
            int width = Math.Min(Math.Min(source_data.Width, comp_data.Width), bmp_data.Width);
            int height = Math.Min(Math.Min(source_data.Height, comp_data.Height), bmp_data.Height);

            for (int y = 0; y < height; y++)
            {
                byte* source_stream = (byte*)source_data.Scan0 + (y * source_data.Stride);
                byte* comp_stream = (byte*)comp_data.Scan0 + (y * comp_data.Stride);
                byte* output_stream = (byte*)bmp_data.Scan0 + (y * bmp_data.Stride);

                for (int x = 0; x < width; x++)
                {
                    if (IsSame(source_stream, comp_stream, (x * bpp_src), (x * bpp_comp)) == false)
                    {
                        NumDifferences++;

                        if (resultMode == ResultMode.Squared)
                        {
                            for (int i = 0; i < bpp_src; i++)
                            {
                                // Example: source 100 and compare 90 give diff 10 and 100 + 100 =
                                // 200; compare 80 gives 100 + 400 = 500, clamped to 255. The alpha
                                // byte goes through the same formula.
                                int diff = source_stream[(x * bpp_src) + i] - comp_stream[(x * bpp_comp) + i];
                                int squared = source_stream[(x * bpp_src) + i] + (diff * diff);
                                if (squared > 255)
                                    squared = 255;
                                else if (squared < 0)
                                    squared = 0;

                                output_stream[(x * bpp_src) + i] = (byte)(squared);
                            }
                        }
                        else if (resultMode == ResultMode.Red)
                        {
                            // Blue 0, green 0, red 255, alpha 255 in BGRA memory order, giving
                            // opaque red.
                            output_stream[(x * bpp_src) + 0] = 0;
                            output_stream[(x * bpp_src) + 1] = 0;
                            output_stream[(x * bpp_src) + 2] = 0xFF;
                            output_stream[(x * bpp_src) + 3] = 0xFF;
                        }
                        else if (resultMode == ResultMode.BlackAndWhite)
                        {
                            output_stream[(x * bpp_src) + 0] = 0xFF;
                            output_stream[(x * bpp_src) + 1] = 0xFF;
                            output_stream[(x * bpp_src) + 2] = 0xFF;
                            output_stream[(x * bpp_src) + 3] = 0xFF;
                        }
                    }
                    else
                    {
                        if (resultMode == ResultMode.BlackAndWhite)
                        {
                            output_stream[(x * bpp_src) + 0] = 0;
                            output_stream[(x * bpp_src) + 1] = 0;
                            output_stream[(x * bpp_src) + 2] = 0;
                            output_stream[(x * bpp_src) + 3] = 0xFF;
                        }
                        else
                        {
                            output_stream[(x * bpp_src)] = source_stream[(x * bpp_src)];
                        }
                    }
                }
            }

            // Each locked bitmap is unlocked before the output is handed to the picture box.
            bmp.UnlockBits(bmp_data);
            compareBitmap.UnlockBits(comp_data);
            sourceBitmap.UnlockBits(source_data);

            // The view draws from its own copy, so the result is released here.
            pictureBoxEx1.Image = bmp;
            bmp.Dispose();
        }
    }
}
