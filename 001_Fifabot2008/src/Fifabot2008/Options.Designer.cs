namespace Fifabot2008
{
    partial class Options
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
            this.checklist_options = new System.Windows.Forms.CheckedListBox();
            this.b_save = new System.Windows.Forms.Button();
            this.b_close = new System.Windows.Forms.Button();
            this.l_output = new System.Windows.Forms.Label();
            this.cb_stream = new System.Windows.Forms.CheckBox();
            this.cb_logging = new System.Windows.Forms.CheckBox();
            this.cb_demo = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.combo_ms = new System.Windows.Forms.ComboBox();
            this.l_ms = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checklist_options
            // 
            this.checklist_options.CheckOnClick = true;
            this.checklist_options.FormattingEnabled = true;
            this.checklist_options.Items.AddRange(new object[] {
            "Auto/Manual",
            "Gamesettings",
            "Lineups",
            "Statistics",
            "Corners",
            "Offsides",
            "Freekicks/Fouls",
            "Formation changes",
            "Player changes"});
            this.checklist_options.Location = new System.Drawing.Point(15, 95);
            this.checklist_options.Name = "checklist_options";
            this.checklist_options.Size = new System.Drawing.Size(153, 139);
            this.checklist_options.TabIndex = 4;
            // 
            // b_save
            // 
            this.b_save.Location = new System.Drawing.Point(93, 240);
            this.b_save.Name = "b_save";
            this.b_save.Size = new System.Drawing.Size(75, 23);
            this.b_save.TabIndex = 6;
            this.b_save.Text = "Save";
            this.b_save.UseVisualStyleBackColor = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_close
            // 
            this.b_close.Location = new System.Drawing.Point(12, 240);
            this.b_close.Name = "b_close";
            this.b_close.Size = new System.Drawing.Size(75, 23);
            this.b_close.TabIndex = 5;
            this.b_close.Text = "Close";
            this.b_close.UseVisualStyleBackColor = true;
            this.b_close.Click += new System.EventHandler(this.b_close_Click);
            // 
            // l_output
            // 
            this.l_output.AutoSize = true;
            this.l_output.Location = new System.Drawing.Point(12, 79);
            this.l_output.Name = "l_output";
            this.l_output.Size = new System.Drawing.Size(83, 13);
            this.l_output.TabIndex = 3;
            this.l_output.Text = "Output Settings:";
            // 
            // cb_stream
            // 
            this.cb_stream.AutoSize = true;
            this.cb_stream.Location = new System.Drawing.Point(15, 25);
            this.cb_stream.Name = "cb_stream";
            this.cb_stream.Size = new System.Drawing.Size(73, 17);
            this.cb_stream.TabIndex = 1;
            this.cb_stream.Text = "Streaming";
            this.cb_stream.UseVisualStyleBackColor = true;
            // 
            // cb_logging
            // 
            this.cb_logging.AutoSize = true;
            this.cb_logging.Location = new System.Drawing.Point(94, 25);
            this.cb_logging.Name = "cb_logging";
            this.cb_logging.Size = new System.Drawing.Size(64, 17);
            this.cb_logging.TabIndex = 2;
            this.cb_logging.Text = "Logging";
            this.cb_logging.UseVisualStyleBackColor = true;
            // 
            // cb_demo
            // 
            this.cb_demo.AutoSize = true;
            this.cb_demo.Location = new System.Drawing.Point(15, 48);
            this.cb_demo.Name = "cb_demo";
            this.cb_demo.Size = new System.Drawing.Size(54, 17);
            this.cb_demo.TabIndex = 3;
            this.cb_demo.Text = "Demo";
            this.cb_demo.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Output Settings:";
            // 
            // combo_ms
            // 
            this.combo_ms.FormattingEnabled = true;
            this.combo_ms.Items.AddRange(new object[] {
            "200",
            "300",
            "400",
            "500"});
            this.combo_ms.Location = new System.Drawing.Point(116, 46);
            this.combo_ms.Name = "combo_ms";
            this.combo_ms.Size = new System.Drawing.Size(52, 21);
            this.combo_ms.TabIndex = 8;
            this.combo_ms.Text = "300";
            // 
            // l_ms
            // 
            this.l_ms.AutoSize = true;
            this.l_ms.Location = new System.Drawing.Point(87, 48);
            this.l_ms.Name = "l_ms";
            this.l_ms.Size = new System.Drawing.Size(23, 13);
            this.l_ms.TabIndex = 9;
            this.l_ms.Text = "ms:";
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(183, 275);
            this.Controls.Add(this.l_ms);
            this.Controls.Add(this.combo_ms);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_demo);
            this.Controls.Add(this.cb_logging);
            this.Controls.Add(this.cb_stream);
            this.Controls.Add(this.l_output);
            this.Controls.Add(this.b_close);
            this.Controls.Add(this.b_save);
            this.Controls.Add(this.checklist_options);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckedListBox checklist_options;
        private System.Windows.Forms.Button b_save;
        private System.Windows.Forms.Button b_close;
        private System.Windows.Forms.Label l_output;
        private System.Windows.Forms.CheckBox cb_stream;
        private System.Windows.Forms.CheckBox cb_logging;
        private System.Windows.Forms.CheckBox cb_demo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox combo_ms;
        private System.Windows.Forms.Label l_ms;
    }
}
