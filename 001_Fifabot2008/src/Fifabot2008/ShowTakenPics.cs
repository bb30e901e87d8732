/*
 * Shows a list of bitmaps one at a time at two thirds of their size, with arrow buttons to step
 * through them and a button to save the current one as JPEG. PicCounter is the index all handlers
 * share, and the title shows it 1-based next to the total. The window and buttons are sized from
 * the largest width and height in the list. Each preview is a new scaled copy, so the original
 * bitmaps are never altered, and they are what gets saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Fifabot2008
{
    public partial class ShowTakenPics : Form
    {
        /// <summary>
        /// Holds the caller's list itself, not a copy.
        /// </summary>
        private List<Bitmap> myPics;
        private int PicCounter = 0;
        private int myHeight = 0;
        private int myWidth = 0;
        public ShowTakenPics(List<Bitmap> Pics)
        {
            myPics = Pics;

            InitializeComponent();

            // Width and height maxima are tracked separately, so they may come from different
            // pictures.
            for (int i = 0; i < Pics.Count; i++)
            {
                 if (myWidth < Pics[i].Width)
                    myWidth = Pics[i].Width;
                if (myHeight < Pics[i].Height)
                    myHeight = Pics[i].Height;
            }

            // Layout uses the 1/1.5 scale; a 1200x900 picture gives an 800x600 area, a 810x700
            // window, buttons at y=625, and Save, back and next at x=360, 324 and 441.
            this.Size = new Size(Convert.ToInt32(myWidth / 1.5) + 10, Convert.ToInt32(myHeight / 1.5) + 100);
            b_save.Location = new Point(Convert.ToInt32(myWidth / 1.5) / 2 - 40, Convert.ToInt32(myHeight / 1.5) + 25);
            b_prev.Location = new Point(Convert.ToInt32(myWidth / 1.5) / 2  - 36 - 40, Convert.ToInt32(myHeight / 1.5) +25);
            b_next.Location = new Point(Convert.ToInt32(myWidth / 1.5) / 2 + 81 - 40, Convert.ToInt32(myHeight / 1.5) +25);
            this.Text = "Screenviewer (Screen " + Convert.ToString(PicCounter + 1) + "/" + myPics.Count.ToString() + ")";

            // The list must hold at least one picture, since Pics[0] is read here.
            Bitmap img = new Bitmap(Convert.ToInt32(Pics[0].Width / 1.5), Convert.ToInt32(Pics[0].Height / 1.5));
            Graphics g = Graphics.FromImage(img);
            g.DrawImage(Pics[0], 0, 0, Convert.ToInt32(Pics[0].Width / 1.5), Convert.ToInt32(Pics[0].Height / 1.5));
            g.Dispose();

            // Only the height follows the image; the box stays docked at the top at form width and
            // centers the picture.
            pic_preview.Height = img.Height;
            pic_preview.Image = img;
        }
        private void b_next_Click(object sender, EventArgs e)
        {
            // A step past the last index is undone with a message, so PicCounter stays within
            // 0..Count-1.
            PicCounter++;
            if (PicCounter == myPics.Count)
            {
                PicCounter--;
                MessageBox.Show("There are no more screenshots!", "Error!");
            }
            else
            {
                this.Text = "Screenviewer (Screen " + Convert.ToString(PicCounter + 1) + "/" + myPics.Count.ToString() + ")";

                Bitmap img = new Bitmap(Convert.ToInt32(myPics[PicCounter].Width / 1.5), Convert.ToInt32(myPics[PicCounter].Height / 1.5));
                Graphics g = Graphics.FromImage(img);
                g.DrawImage(myPics[PicCounter], 0, 0, Convert.ToInt32(myPics[PicCounter].Width / 1.5), Convert.ToInt32(myPics[PicCounter].Height / 1.5));
                g.Dispose();

                // The preview shown so far is released once the new one is in place.
                Image shown = pic_preview.Image;
                pic_preview.Height = img.Height;
                pic_preview.Image = img;
                shown.Dispose();
            }
        }

        private void b_prev_Click(object sender, EventArgs e)
        {
            // Mirrors the forward handler: a step below zero is undone.
            PicCounter--;
            if (PicCounter < 0)
            {
                PicCounter++;
                MessageBox.Show("There is no previous screenshot!", "Error!");
            }
            else
            {
                this.Text = "Screenviewer (Screen " + Convert.ToString(PicCounter + 1) + "/" + myPics.Count.ToString() + ")";

                Bitmap img = new Bitmap(Convert.ToInt32(myPics[PicCounter].Width / 1.5), Convert.ToInt32(myPics[PicCounter].Height / 1.5));
                Graphics g = Graphics.FromImage(img);
                g.DrawImage(myPics[PicCounter], 0, 0, Convert.ToInt32(myPics[PicCounter].Width / 1.5), Convert.ToInt32(myPics[PicCounter].Height / 1.5));
                g.Dispose();

                // The preview shown so far is released once the new one is in place.
                Image shown = pic_preview.Image;
                pic_preview.Height = img.Height;
                pic_preview.Image = img;
                shown.Dispose();
            }
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // Saves the unscaled original at the current index, not the preview, so the file keeps
            // full resolution.
            if (save_pic.ShowDialog() == DialogResult.OK)
                myPics[PicCounter].Save(save_pic.FileName, ImageFormat.Jpeg);
        }
    }
}
