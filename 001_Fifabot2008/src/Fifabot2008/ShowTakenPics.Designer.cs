namespace Fifabot2008
{
    partial class ShowTakenPics
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pic_preview = new System.Windows.Forms.PictureBox();
            this.b_save = new System.Windows.Forms.Button();
            this.b_next = new System.Windows.Forms.Button();
            this.b_prev = new System.Windows.Forms.Button();
            this.save_pic = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pic_preview)).BeginInit();
            this.SuspendLayout();
            // 
            // pic_preview
            // 
            this.pic_preview.Dock = System.Windows.Forms.DockStyle.Top;
            this.pic_preview.Location = new System.Drawing.Point(0, 0);
            this.pic_preview.Name = "pic_preview";
            this.pic_preview.Size = new System.Drawing.Size(260, 134);
            this.pic_preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pic_preview.TabIndex = 0;
            this.pic_preview.TabStop = false;
            // 
            // b_save
            // 
            this.b_save.Location = new System.Drawing.Point(91, 161);
            this.b_save.Name = "b_save";
            this.b_save.Size = new System.Drawing.Size(75, 23);
            this.b_save.TabIndex = 2;
            this.b_save.Text = "Save";
            this.b_save.UseVisualStyleBackColor = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_next
            // 
            this.b_next.Location = new System.Drawing.Point(172, 161);
            this.b_next.Name = "b_next";
            this.b_next.Size = new System.Drawing.Size(30, 23);
            this.b_next.TabIndex = 3;
            this.b_next.Text = "=>";
            this.b_next.UseVisualStyleBackColor = true;
            this.b_next.Click += new System.EventHandler(this.b_next_Click);
            // 
            // b_prev
            // 
            this.b_prev.Location = new System.Drawing.Point(55, 161);
            this.b_prev.Name = "b_prev";
            this.b_prev.Size = new System.Drawing.Size(30, 23);
            this.b_prev.TabIndex = 1;
            this.b_prev.Text = "<=";
            this.b_prev.UseVisualStyleBackColor = true;
            this.b_prev.Click += new System.EventHandler(this.b_prev_Click);
            // 
            // save_pic
            // 
            this.save_pic.DefaultExt = "jpg";
            this.save_pic.FileName = "Picture";
            this.save_pic.Filter = "jpg-pictures|*.jpg|All Files|*.*";
            // 
            // ShowTakenPics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 224);
            this.Controls.Add(this.b_prev);
            this.Controls.Add(this.b_next);
            this.Controls.Add(this.b_save);
            this.Controls.Add(this.pic_preview);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "ShowTakenPics";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ShowTakenPics";
            ((System.ComponentModel.ISupportInitialize)(this.pic_preview)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pic_preview;
        private System.Windows.Forms.Button b_save;
        private System.Windows.Forms.Button b_next;
        private System.Windows.Forms.Button b_prev;
        private System.Windows.Forms.SaveFileDialog save_pic;
    }
}
