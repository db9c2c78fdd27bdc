/*
 * Displays an image on a custom panel, with zoom from 25% to 500% in 25% button steps and a label
 * giving size and pixel format. Setting Image stores a private Bitmap copy, resets zoom to 1 and
 * enables the zoom controls. The zoom buttons, the trackbar and UpdatePictureZoom all share the
 * _zoom field, and Panel1Paint draws the image centered at that scale. Pressing a mouse button on
 * the panel starts a file drag that carries Filename.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;

namespace TeamEXPRO
{
    public class PictureBoxEx : UserControl
    {
        private IContainer components;
        private PanelEx panel1;
        private KryptonButton ButtonZoomIn;
        private KryptonButton ButtonZoomOut;
        private KryptonTrackBar ZoomLevel;
        private KryptonLabel ImageInformation;

        /// <summary>
        /// Scale factor used when painting. UpdatePictureZoom clamps it to 0.25–5.0, and the
        /// trackbar holds it as a percentage (1.0 is 100).
        /// </summary>
        private float _zoom = 1.0f;

        public PictureBoxEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set apart from Image and read only when building drag data; nothing here loads the
        /// picture from it.
        /// </summary>
        public string Filename { get; set; }

        private Image _image;
        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                // A null value releases the shown copy, disables the zoom controls and clears the
                // details text.
                if (value == null)
                {
                    if (_image != null)
                    {
                        _image.Dispose();
                        _image = null;
                    }
                    panel1.Invalidate();
                    ButtonZoomIn.Enabled = false;
                    ButtonZoomOut.Enabled = false;
                    ZoomLevel.Enabled = false;
                    ImageInformation.Text = string.Empty;
                    return;
                }
                // The old copy is disposed before the new one is made, so the control holds at
                // most one bitmap. The caller's image is only copied and remains the caller's to
                // dispose.
                if (_image != null)
                {
                    _image.Dispose();
                    GC.Collect();
                }
                // If the copy fails, the old bitmap is already gone, so _image is set to null and
                // the panel shows the no-image text.
                try
                {
                    _image = new Bitmap(value);
                }
                catch (Exception)
                {
                    _image = null;

                    ButtonZoomIn.Enabled = false;
                    ButtonZoomOut.Enabled = false;
                    ZoomLevel.Enabled = false;
                    ImageInformation.Text = string.Empty;

                    return;
                }

                // Force to no zoom
                _zoom = 1F;

                // Update zooming and set the autoscroll bounds
                UpdatePictureZoom();

                // We have an image now so enable the controls
                ButtonZoomIn.Enabled = true;
                ButtonZoomOut.Enabled = true;
                ZoomLevel.Enabled = true;

                string pixelFormat = string.Empty;

                switch (_image.PixelFormat)
                {
                    case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                        pixelFormat = "1Bpp, Indexed";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
                        pixelFormat = "4Bpp, Indexed";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                        pixelFormat = "8Bpp, Indexed";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format16bppArgb1555:
                        pixelFormat = "16Bpp, ARGB1555";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
                        pixelFormat = "16Bpp, GrayScale";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format16bppRgb555:
                        pixelFormat = "16Bpp, RGB555";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format16bppRgb565:
                        pixelFormat = "16Bpp, RGB565";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                        pixelFormat = "24Bpp, RGB";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                        pixelFormat = "32Bpp, ARGB";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
                        pixelFormat = "32Bpp, PARGB";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                        pixelFormat = "32Bpp, RGB";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format48bppRgb:
                        pixelFormat = "48Bpp, RGB";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format64bppArgb:
                        pixelFormat = "64Bpp, ARGB";
                        break;
                    case System.Drawing.Imaging.PixelFormat.Format64bppPArgb:
                        pixelFormat = "64Bpp, PARGB";
                        break;
                }
                // For example, a 640x480 image in Format24bppRgb gives "640x480, 24Bpp, RGB". A
                // format missing from the switch leaves the part after the last comma empty.
                ImageInformation.Text = string.Format("{0}x{1}, {2}", _image.Width, _image.Height, pixelFormat);
            }
        }

        private void Panel1Paint(object sender, PaintEventArgs e)
        {
            // Clearing on each paint keeps the previous frame from showing around a smaller or
            // moved image.
            e.Graphics.Clear(Color.LightGray);

            // Detect no image first
            if (_image == null)
            {
                // The message is centered by measuring it in the control's font.
                SizeF size = e.Graphics.MeasureString("No Image Available.", Font);
                e.Graphics.DrawString("No Image Available.", Font, Brushes.Gray, (panel1.Width - size.Width) / 2f, (panel1.Height - size.Height) / 2f);

                return;
            }

            // Turn anti-aliasing on
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.
                                           SmoothingMode.AntiAlias;

            // Calculate the base 
            int width = (int) (_image.Width*_zoom);
            // Example: a 200x100 image at zoom 1.5 becomes 300x150, and in a 352x274 panel it
            // starts at left 26, top 62. If the scaled image is larger than the panel, left and
            // top go negative and the edges are clipped evenly.
            int height = (int) (_image.Height*_zoom);
            int left = (panel1.Width - width)/2;
            int top = (panel1.Height - height)/2;

            // Draw a border around our image
            e.Graphics.DrawRectangle(Pens.DarkGray, left - 1, top - 1, width + 2, height + 2);

            // Fill with white behind image
            e.Graphics.FillRectangle(Brushes.White, left, top, width, height);

            // Draw the image
            e.Graphics.DrawImage(_image, left, top, width, height);

            // Turn off anti-aliasing now
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.
                                           SmoothingMode.Default;
        }

        private void ButtonZoomInClick(object sender, EventArgs e)
        {
            // Each click adds 0.25, which is exact in binary, so from 4.75 a click reaches 5.0 and
            // later clicks are ignored.
            if (_zoom < 5)
            {
                if (_image != null)
                {
                    _zoom += 0.25f;

                    UpdatePictureZoom();
                }
            }
        }

        private void ButtonZoomOutClick(object sender, EventArgs e)
        {
            // From 0.5 one click gives 0.25, and the next click is ignored, so the zoom never
            // drops below a quarter.
            if (_zoom > 0.25)
            {
                if (_image != null)
                {
                    _zoom -= 0.25f;

                    UpdatePictureZoom();
                }
            }
        }

        /// <summary>
        /// Called by the Image setter, both buttons and the trackbar handler. The scroll area is
        /// sized with _zoom before it is clamped. The clamped value then goes to the trackbar as a
        /// percentage. When that value changes, the trackbar handler runs again and reads the same
        /// percentage back.
        /// </summary>
        private void UpdatePictureZoom()
        {
            if (_image != null)
            {
                // Force a redraw of the image
                panel1.Invalidate();

                // Update the auto scroll to suggest the scroll area we need
                AutoScrollMinSize = new Size((int) (_image.Width*_zoom), (int) (_image.Height*_zoom));

                // Trim zoom incase it was being dragged
                if (_zoom < 0.25F) _zoom = 0.25f;
                // Clamping here guards values from any caller; the buttons already stop at these
                // limits.
                if (_zoom > 5F) _zoom = 5.0f;

                // Update the zoom track bar
                ZoomLevel.Value = (int) (_zoom*100);
            }
        }

        /// <summary>
        /// Turns the trackbar percentage back into a factor, for example 150 becomes 1.5. Changes
        /// are ignored while no image is shown.
        /// </summary>
        private void KryptonTrackBar1ValueChanged(object sender, EventArgs e)
        {
            if (_image != null)
            {
                // Get the value from the trackbar
                _zoom = ZoomLevel.Value/100.0f;

                // Perform display update
                UpdatePictureZoom();
            }
        }

        private void panel1_DragLeave(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Any mouse button press starts a copy drag holding Filename as a one-item file-drop list,
        /// even when no image is loaded.
        /// </summary>
        private void Panel1MouseDown(object sender, MouseEventArgs e)
        {
            DoDragDrop(new DataObject(DataFormats.FileDrop, new[] { Filename }), DragDropEffects.Copy);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The bitmap copy belongs to this control and is released with it.
            if (disposing && _image != null)
            {
                _image.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ButtonZoomIn = new KryptonButton();
            ButtonZoomOut = new KryptonButton();
            ZoomLevel = new KryptonTrackBar();
            ImageInformation = new KryptonLabel();
            panel1 = new PanelEx();
            SuspendLayout();
            // 
            // ButtonZoomIn
            // 
            ButtonZoomIn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ButtonZoomIn.Enabled = false;
            ButtonZoomIn.Location = new Point(113, 277);
            ButtonZoomIn.Name = "ButtonZoomIn";
            ButtonZoomIn.Size = new Size(26, 25);
            ButtonZoomIn.TabIndex = 1;
            ButtonZoomIn.Values.Image = Resources.zoomin16x16;
            ButtonZoomIn.Values.Text = "";
            ButtonZoomIn.Click += new EventHandler(ButtonZoomInClick);
            // 
            // ButtonZoomOut
            // 
            ButtonZoomOut.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ButtonZoomOut.Enabled = false;
            ButtonZoomOut.Location = new Point(3, 277);
            ButtonZoomOut.Name = "ButtonZoomOut";
            ButtonZoomOut.Size = new Size(26, 25);
            ButtonZoomOut.TabIndex = 1;
            ButtonZoomOut.Values.Image = Resources.zoomout16x16;
            ButtonZoomOut.Values.Text = "";
            ButtonZoomOut.Click += new EventHandler(ButtonZoomOutClick);
            // 
            // ZoomLevel
            // 
            ZoomLevel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ZoomLevel.BackStyle = PaletteBackStyle.ControlCustom1;
            ZoomLevel.DrawBackground = true;
            ZoomLevel.Enabled = false;
            ZoomLevel.LargeChange = 150;
            ZoomLevel.Location = new Point(31, 279);
            ZoomLevel.Maximum = 500;
            ZoomLevel.Minimum = 25;
            ZoomLevel.Name = "ZoomLevel";
            ZoomLevel.Size = new Size(80, 20);
            ZoomLevel.SmallChange = 25;
            ZoomLevel.TabIndex = 2;
            ZoomLevel.TickFrequency = 25;
            ZoomLevel.TickStyle = TickStyle.TopLeft;
            ZoomLevel.TrackBarSize = PaletteTrackBarSize.Small;
            ZoomLevel.Value = 25;
            ZoomLevel.VolumeControl = true;
            ZoomLevel.ValueChanged += new EventHandler(KryptonTrackBar1ValueChanged);
            // 
            // ImageInformation
            // 
            ImageInformation.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ImageInformation.AutoSize = false;
            ImageInformation.LabelStyle = LabelStyle.BoldPanel;
            ImageInformation.Location = new Point(145, 279);
            ImageInformation.Name = "ImageInformation";
            ImageInformation.Size = new Size(209, 23);
            ImageInformation.TabIndex = 3;
            ImageInformation.Values.Text = "";
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.Location = new Point(3, 2);
            panel1.Name = "panel1";
            panel1.Size = new Size(352, 274);
            panel1.TabIndex = 0;
            panel1.DragLeave += new EventHandler(panel1_DragLeave);
            panel1.Paint += new PaintEventHandler(Panel1Paint);
            panel1.MouseDown += new MouseEventHandler(Panel1MouseDown);
            // 
            // PictureBoxEx
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(ImageInformation);
            Controls.Add(ZoomLevel);
            Controls.Add(ButtonZoomOut);
            Controls.Add(ButtonZoomIn);
            Controls.Add(panel1);
            Name = "PictureBoxEx";
            Size = new Size(358, 304);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
