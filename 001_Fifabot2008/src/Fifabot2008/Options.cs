/*
 * Saves the dialog's choices to Settings.dsf in the application's Data folder as plain text, one
 * line per ticked entry written as its visible label, plus one line holding the ms value behind a
 * ":::" prefix. The constructor builds the controls and then reads the file back, so saved ticks
 * reappear when the dialog opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Fifabot2008
{
    public partial class Options : Form
    {
        private void b_save_Click(object sender, EventArgs e)
        {
                             
            // The file is rebuilt from scratch on each save; nothing from an earlier save is kept.
            if (File.Exists(Program.AppPath +  "\\Data\\Settings.dsf"))
                File.Delete(Program.AppPath + "\\Data\\Settings.dsf");

            StreamWriter sw = new StreamWriter(Program.AppPath + "\\Data\\Settings.dsf");
            for (int i = 0; i < this.checklist_options.CheckedItems.Count; i++)
            {
                string checkedItem = this.checklist_options.CheckedItems[i].ToString();
                sw.WriteLine(checkedItem);
                sw.Flush();
            }
            // The checkboxes are stored by caption as well, so renaming a caption stops older
            // files from matching it on load.
            if(cb_demo.Checked)
                sw.WriteLine(cb_demo.Text);
            if (cb_logging.Checked)
                sw.WriteLine(cb_logging.Text);
            if (cb_stream.Checked)
                sw.WriteLine(cb_stream.Text);

            // The prefix lets LoadSettings tell this line from the labels; "300" is written as
            // ":::300".
            sw.WriteLine(":::" + combo_ms.Text);

            sw.Close();

        }

        private void b_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public Options()
        {
            InitializeComponent();

            // Must come after InitializeComponent, because loading ticks items in controls it
            // creates.
            LoadSettings();      
        }

        private void LoadSettings()
        {
            // With no file yet, the designer defaults stay: nothing ticked and 300 ms.
            if (!File.Exists(Program.AppPath + "\\Data\\Settings.dsf"))
                return;

            StreamReader sr = new StreamReader(Program.AppPath + "\\Data\\Settings.dsf");
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                // Each line is compared with every list item and checkbox caption; a line that
                // matches none of them changes nothing.
                for (int i = 0; i < checklist_options.Items.Count; i++)
                {
                    if (checklist_options.Items[i].ToString() == line)
                        checklist_options.SetItemChecked(i, true);
                }
                if (line == cb_demo.Text)
                    cb_demo.Checked = true;
                if (line == cb_logging.Text)
                    cb_logging.Checked = true;
                if (line == cb_stream.Text)
                    cb_stream.Checked = true;
                // Removes the three-character prefix, so ":::400" sets the box text to "400"; the
                // value is not checked against the list.
                if (line.StartsWith(":::"))
                    combo_ms.Text = line.Remove(0, 3);
            }
            sr.Close();
        }
    }
}
