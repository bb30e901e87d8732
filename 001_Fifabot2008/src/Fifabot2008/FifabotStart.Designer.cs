namespace Fifabot2008
{
    partial class FifabotStart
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
            this.components = new System.ComponentModel.Container();
            this.panel_settings = new System.Windows.Forms.Panel();
            this.l_server = new System.Windows.Forms.Label();
            this.tb_server = new System.Windows.Forms.TextBox();
            this.l_port = new System.Windows.Forms.Label();
            this.tb_port = new System.Windows.Forms.TextBox();
            this.l_botname = new System.Windows.Forms.Label();
            this.tb_botname = new System.Windows.Forms.TextBox();
            this.l_realname = new System.Windows.Forms.Label();
            this.tb_realname = new System.Windows.Forms.TextBox();
            this.l_channel = new System.Windows.Forms.Label();
            this.tb_channel = new System.Windows.Forms.TextBox();
            this.l_channelpw = new System.Windows.Forms.Label();
            this.tb_channelpw = new System.Windows.Forms.TextBox();
            this.l_host = new System.Windows.Forms.Label();
            this.tb_host = new System.Windows.Forms.TextBox();
            this.l_client = new System.Windows.Forms.Label();
            this.tb_client = new System.Windows.Forms.TextBox();
            this.l_matchtype = new System.Windows.Forms.Label();
            this.tb_matchtype = new System.Windows.Forms.TextBox();
            this.l_version = new System.Windows.Forms.Label();
            this.combo_version = new System.Windows.Forms.ComboBox();
            this.l_template = new System.Windows.Forms.Label();
            this.tb_template = new System.Windows.Forms.TextBox();
            this.b_browse = new System.Windows.Forms.Button();
            this.b_start = new System.Windows.Forms.Button();
            this.b_stop = new System.Windows.Forms.Button();
            this.b_options = new System.Windows.Forms.Button();
            this.b_screenshot = new System.Windows.Forms.Button();
            this.b_showpics = new System.Windows.Forms.Button();
            this.timer_panel = new System.Windows.Forms.Timer(this.components);
            this.open_template = new System.Windows.Forms.OpenFileDialog();
            this.panel_settings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_settings
            // 
            this.panel_settings.Controls.Add(this.l_server);
            this.panel_settings.Controls.Add(this.tb_server);
            this.panel_settings.Controls.Add(this.l_port);
            this.panel_settings.Controls.Add(this.tb_port);
            this.panel_settings.Controls.Add(this.l_botname);
            this.panel_settings.Controls.Add(this.tb_botname);
            this.panel_settings.Controls.Add(this.l_realname);
            this.panel_settings.Controls.Add(this.tb_realname);
            this.panel_settings.Controls.Add(this.l_channel);
            this.panel_settings.Controls.Add(this.tb_channel);
            this.panel_settings.Controls.Add(this.l_channelpw);
            this.panel_settings.Controls.Add(this.tb_channelpw);
            this.panel_settings.Controls.Add(this.l_host);
            this.panel_settings.Controls.Add(this.tb_host);
            this.panel_settings.Controls.Add(this.l_client);
            this.panel_settings.Controls.Add(this.tb_client);
            this.panel_settings.Controls.Add(this.l_matchtype);
            this.panel_settings.Controls.Add(this.tb_matchtype);
            this.panel_settings.Controls.Add(this.l_version);
            this.panel_settings.Controls.Add(this.combo_version);
            this.panel_settings.Controls.Add(this.l_template);
            this.panel_settings.Controls.Add(this.tb_template);
            this.panel_settings.Controls.Add(this.b_browse);
            this.panel_settings.Location = new System.Drawing.Point(9, 9);
            this.panel_settings.Name = "panel_settings";
            this.panel_settings.Size = new System.Drawing.Size(275, 298);
            this.panel_settings.TabIndex = 0;
            // 
            // l_server
            // 
            this.l_server.AutoSize = true;
            this.l_server.Location = new System.Drawing.Point(3, 15);
            this.l_server.Name = "l_server";
            this.l_server.Text = "IRC server:";
            // 
            // tb_server
            // 
            this.tb_server.Location = new System.Drawing.Point(105, 12);
            this.tb_server.Name = "tb_server";
            this.tb_server.Size = new System.Drawing.Size(160, 20);
            this.tb_server.TabIndex = 0;
            this.tb_server.Text = "";
            // 
            // l_port
            // 
            this.l_port.AutoSize = true;
            this.l_port.Location = new System.Drawing.Point(3, 41);
            this.l_port.Name = "l_port";
            this.l_port.Text = "Port:";
            // 
            // tb_port
            // 
            this.tb_port.Location = new System.Drawing.Point(105, 38);
            this.tb_port.Name = "tb_port";
            this.tb_port.Size = new System.Drawing.Size(160, 20);
            this.tb_port.TabIndex = 1;
            this.tb_port.Text = "6667";
            // 
            // l_botname
            // 
            this.l_botname.AutoSize = true;
            this.l_botname.Location = new System.Drawing.Point(3, 67);
            this.l_botname.Name = "l_botname";
            this.l_botname.Text = "Bot name:";
            // 
            // tb_botname
            // 
            this.tb_botname.Location = new System.Drawing.Point(105, 64);
            this.tb_botname.Name = "tb_botname";
            this.tb_botname.Size = new System.Drawing.Size(160, 20);
            this.tb_botname.TabIndex = 2;
            this.tb_botname.Text = "Fifabot08";
            // 
            // l_realname
            // 
            this.l_realname.AutoSize = true;
            this.l_realname.Location = new System.Drawing.Point(3, 93);
            this.l_realname.Name = "l_realname";
            this.l_realname.Text = "Real name:";
            // 
            // tb_realname
            // 
            this.tb_realname.Location = new System.Drawing.Point(105, 90);
            this.tb_realname.Name = "tb_realname";
            this.tb_realname.Size = new System.Drawing.Size(160, 20);
            this.tb_realname.TabIndex = 3;
            this.tb_realname.Text = "Fifabot2008";
            // 
            // l_channel
            // 
            this.l_channel.AutoSize = true;
            this.l_channel.Location = new System.Drawing.Point(3, 119);
            this.l_channel.Name = "l_channel";
            this.l_channel.Text = "Channel:";
            // 
            // tb_channel
            // 
            this.tb_channel.Location = new System.Drawing.Point(105, 116);
            this.tb_channel.Name = "tb_channel";
            this.tb_channel.Size = new System.Drawing.Size(160, 20);
            this.tb_channel.TabIndex = 4;
            this.tb_channel.Text = "#fifabot";
            // 
            // l_channelpw
            // 
            this.l_channelpw.AutoSize = true;
            this.l_channelpw.Location = new System.Drawing.Point(3, 145);
            this.l_channelpw.Name = "l_channelpw";
            this.l_channelpw.Text = "Channel password:";
            // 
            // tb_channelpw
            // 
            this.tb_channelpw.Location = new System.Drawing.Point(105, 142);
            this.tb_channelpw.Name = "tb_channelpw";
            this.tb_channelpw.Size = new System.Drawing.Size(160, 20);
            this.tb_channelpw.TabIndex = 5;
            this.tb_channelpw.Text = "";
            // 
            // l_host
            // 
            this.l_host.AutoSize = true;
            this.l_host.Location = new System.Drawing.Point(3, 171);
            this.l_host.Name = "l_host";
            this.l_host.Text = "Host player:";
            // 
            // tb_host
            // 
            this.tb_host.Location = new System.Drawing.Point(105, 168);
            this.tb_host.Name = "tb_host";
            this.tb_host.Size = new System.Drawing.Size(160, 20);
            this.tb_host.TabIndex = 6;
            this.tb_host.Text = "";
            // 
            // l_client
            // 
            this.l_client.AutoSize = true;
            this.l_client.Location = new System.Drawing.Point(3, 197);
            this.l_client.Name = "l_client";
            this.l_client.Text = "Client player:";
            // 
            // tb_client
            // 
            this.tb_client.Location = new System.Drawing.Point(105, 194);
            this.tb_client.Name = "tb_client";
            this.tb_client.Size = new System.Drawing.Size(160, 20);
            this.tb_client.TabIndex = 7;
            this.tb_client.Text = "";
            // 
            // l_matchtype
            // 
            this.l_matchtype.AutoSize = true;
            this.l_matchtype.Location = new System.Drawing.Point(3, 223);
            this.l_matchtype.Name = "l_matchtype";
            this.l_matchtype.Text = "Match type:";
            // 
            // tb_matchtype
            // 
            this.tb_matchtype.Location = new System.Drawing.Point(105, 220);
            this.tb_matchtype.Name = "tb_matchtype";
            this.tb_matchtype.Size = new System.Drawing.Size(160, 20);
            this.tb_matchtype.TabIndex = 8;
            this.tb_matchtype.Text = "";
            // 
            // l_version
            // 
            this.l_version.AutoSize = true;
            this.l_version.Location = new System.Drawing.Point(3, 249);
            this.l_version.Name = "l_version";
            this.l_version.Text = "Game edition:";
            // 
            // combo_version
            // 
            this.combo_version.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_version.Items.AddRange(new object[] {
            "DVD",
            "EADL",
            "DD"});
            this.combo_version.Location = new System.Drawing.Point(105, 246);
            this.combo_version.Name = "combo_version";
            this.combo_version.Size = new System.Drawing.Size(160, 21);
            this.combo_version.TabIndex = 9;
            // 
            // l_template
            // 
            this.l_template.AutoSize = true;
            this.l_template.Location = new System.Drawing.Point(3, 275);
            this.l_template.Name = "l_template";
            this.l_template.Text = "Template:";
            // 
            // tb_template
            // 
            this.tb_template.Location = new System.Drawing.Point(105, 272);
            this.tb_template.Name = "tb_template";
            this.tb_template.Size = new System.Drawing.Size(130, 20);
            this.tb_template.TabIndex = 10;
            this.tb_template.Text = "Data\\Templates\\Default.tpl";
            // 
            // b_browse
            // 
            this.b_browse.Location = new System.Drawing.Point(240, 271);
            this.b_browse.Name = "b_browse";
            this.b_browse.Size = new System.Drawing.Size(25, 21);
            this.b_browse.TabIndex = 11;
            this.b_browse.Text = "...";
            this.b_browse.UseVisualStyleBackColor = true;
            this.b_browse.Click += new System.EventHandler(this.b_browse_Click);
            // 
            // b_start
            // 
            this.b_start.Location = new System.Drawing.Point(12, 316);
            this.b_start.Name = "b_start";
            this.b_start.Size = new System.Drawing.Size(83, 23);
            this.b_start.TabIndex = 1;
            this.b_start.Text = "Start";
            this.b_start.UseVisualStyleBackColor = true;
            this.b_start.Click += new System.EventHandler(this.b_start_Click);
            // 
            // b_stop
            // 
            this.b_stop.Location = new System.Drawing.Point(101, 316);
            this.b_stop.Name = "b_stop";
            this.b_stop.Size = new System.Drawing.Size(83, 23);
            this.b_stop.TabIndex = 2;
            this.b_stop.Text = "Stop";
            this.b_stop.UseVisualStyleBackColor = true;
            this.b_stop.Click += new System.EventHandler(this.b_stop_Click);
            // 
            // b_options
            // 
            this.b_options.Location = new System.Drawing.Point(190, 316);
            this.b_options.Name = "b_options";
            this.b_options.Size = new System.Drawing.Size(83, 23);
            this.b_options.TabIndex = 3;
            this.b_options.Text = "Options";
            this.b_options.UseVisualStyleBackColor = true;
            this.b_options.Click += new System.EventHandler(this.b_options_Click);
            // 
            // b_screenshot
            // 
            this.b_screenshot.Location = new System.Drawing.Point(12, 345);
            this.b_screenshot.Name = "b_screenshot";
            this.b_screenshot.Size = new System.Drawing.Size(83, 23);
            this.b_screenshot.TabIndex = 4;
            this.b_screenshot.Text = "Screenshot";
            this.b_screenshot.UseVisualStyleBackColor = true;
            this.b_screenshot.Click += new System.EventHandler(this.b_screenshot_Click);
            // 
            // b_showpics
            // 
            this.b_showpics.Location = new System.Drawing.Point(101, 345);
            this.b_showpics.Name = "b_showpics";
            this.b_showpics.Size = new System.Drawing.Size(164, 23);
            this.b_showpics.TabIndex = 5;
            this.b_showpics.Text = "Show screenshots";
            this.b_showpics.UseVisualStyleBackColor = true;
            this.b_showpics.Click += new System.EventHandler(this.b_showpics_Click);
            // 
            // timer_panel
            // 
            this.timer_panel.Enabled = true;
            this.timer_panel.Interval = 500;
            this.timer_panel.Tick += new System.EventHandler(this.timer_panel_Tick);
            // 
            // open_template
            // 
            this.open_template.Filter = "Templates (*.tpl)|*.tpl|All files (*.*)|*.*";
            // 
            // FifabotStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(293, 378);
            this.Controls.Add(this.b_showpics);
            this.Controls.Add(this.b_screenshot);
            this.Controls.Add(this.b_options);
            this.Controls.Add(this.b_stop);
            this.Controls.Add(this.b_start);
            this.Controls.Add(this.panel_settings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FifabotStart";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fifabot2008";
            this.panel_settings.ResumeLayout(false);
            this.panel_settings.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel_settings;
        private System.Windows.Forms.Label l_server;
        private System.Windows.Forms.TextBox tb_server;
        private System.Windows.Forms.Label l_port;
        private System.Windows.Forms.TextBox tb_port;
        private System.Windows.Forms.Label l_botname;
        private System.Windows.Forms.TextBox tb_botname;
        private System.Windows.Forms.Label l_realname;
        private System.Windows.Forms.TextBox tb_realname;
        private System.Windows.Forms.Label l_channel;
        private System.Windows.Forms.TextBox tb_channel;
        private System.Windows.Forms.Label l_channelpw;
        private System.Windows.Forms.TextBox tb_channelpw;
        private System.Windows.Forms.Label l_host;
        private System.Windows.Forms.TextBox tb_host;
        private System.Windows.Forms.Label l_client;
        private System.Windows.Forms.TextBox tb_client;
        private System.Windows.Forms.Label l_matchtype;
        private System.Windows.Forms.TextBox tb_matchtype;
        private System.Windows.Forms.Label l_version;
        private System.Windows.Forms.ComboBox combo_version;
        private System.Windows.Forms.Label l_template;
        private System.Windows.Forms.TextBox tb_template;
        private System.Windows.Forms.Button b_browse;
        private System.Windows.Forms.Button b_start;
        private System.Windows.Forms.Button b_stop;
        private System.Windows.Forms.Button b_options;
        private System.Windows.Forms.Button b_screenshot;
        private System.Windows.Forms.Button b_showpics;
        private System.Windows.Forms.Timer timer_panel;
        private System.Windows.Forms.OpenFileDialog open_template;
    }
}
