/*
 * Shows an image in a modal tool window sized to fit the primary screen's working area, which
 * closes when the image or the form is clicked. ShowDialog builds a fresh form into the shared
 * static fields on each call, InitializeComponent adds the picture box, MyResize sets the window
 * size from the image, and the dialog then blocks until it is closed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Structure
{
    public static class OriginalImageView
    {
        static PictureBox _pbImage;

        private static Form _form;

        public static void ShowDialog(Image img)
        {
            if (img == null)
                return;

            _form = new Form();
            _form.Size = Size.Empty;
            InitializeComponent();

            _pbImage.Image = img;

            MyResize();

            _form.StartPosition = FormStartPosition.CenterParent;

            _form.ShowIcon = false;
            _form.ShowInTaskbar = false;

            _form.Cursor = Cursors.Hand;

            _form.ShowDialog();
        }

        private static void LargeImageView_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// AutoSize makes the picture box take the image's size, so its Right and Bottom plus the
        /// margins give the client size that shows the image at full scale.
        /// </summary>
        private static void MyResize()
        {
            _pbImage.SizeMode = PictureBoxSizeMode.AutoSize;
            _pbImage.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            Size neededSize = new Size(_pbImage.Right + _pbImage.Margin.Horizontal + _form.Margin.Horizontal,
                                        _pbImage.Bottom + _pbImage.Margin.Vertical + _form.Margin.Vertical);

            // Height is fitted first, then width on the already scaled size: a needed 2000x1500 on
            // a 1200x1000 working area becomes 1333x1000 by the height ratio 0.667, then 1200x900
            // by the width ratio 0.9.
            bool needResize = false;
            float ratio;

            // prüfen - zukleine höhe?
                ratio = (float)Screen.PrimaryScreen.WorkingArea.Height / (float)neededSize.Height;

                if (ratio < 1.0)
                {
                    neededSize.Height = (int)(neededSize.Height * ratio);
                    neededSize.Width = (int)(neededSize.Width * ratio);
                    needResize = true;
                }

            // überprüfen - zu kleine breite?
                ratio = (float)Screen.PrimaryScreen.WorkingArea.Width / (float)neededSize.Width;

                if (ratio < 1.0)
                {
                    neededSize.Width = (int)(neededSize.Width * ratio);
                    neededSize.Height = (int)(neededSize.Height * ratio);
                    needResize = true;
                }

            // noch nötig?
                if (needResize)
                {
                    // Zoom with all four anchors lets the image shrink with the reduced client
                    // size while keeping its aspect ratio.
                    _pbImage.SizeMode = PictureBoxSizeMode.Zoom;
                    _pbImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }

                _form.ClientSize = neededSize;

        }

        private static void InitializeComponent()
        {
            _pbImage = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)_pbImage).BeginInit();
            _form.SuspendLayout();
            // _pbImage
            _pbImage.Location = new Point(12, 12);
            _pbImage.Name = "_pbImage";
            _pbImage.Size = new Size(114, 73);
            _pbImage.SizeMode = PictureBoxSizeMode.AutoSize;
            _pbImage.TabIndex = 0;
            _pbImage.TabStop = false;
            _pbImage.Click += new EventHandler(MyClick);
            // LargeImageView
            _form.AutoScaleDimensions = new SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.ClientSize = new Size(138, 97);
            _form.Controls.Add(_pbImage);
            _form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            _form.MaximizeBox = false;
            _form.Name = "OriginalImageView";
            _form.Load += new EventHandler(LargeImageView_Load);
            _form.Click += new EventHandler(MyClick);
            ((System.ComponentModel.ISupportInitialize)_pbImage).EndInit();
            _form.ResumeLayout(false);
            _form.PerformLayout();
        }

        /// <summary>
        /// Closing the shared _form ends the blocking ShowDialog call.
        /// </summary>
        static void MyClick(object sender, EventArgs e)
        {
            _form.Close();
        }


    }
}
