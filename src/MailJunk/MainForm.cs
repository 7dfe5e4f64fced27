using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CsvHelper;
using System.IO;
using List_Janitor.Properties;
using System.Threading;
using ActiveUp.Net.Mail;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net.Mail;
using System.Dynamic;
using System.Numerics;
using BridaRex;
using System.Security.Policy;

namespace List_Janitor
{
    public partial class Main : Form
    {
        dynamic _mainTerms;
        EmailList _curList;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip tStrip;
        private System.Windows.Forms.ToolStripButton tsImportList;
        private System.Windows.Forms.SplitContainer spltMain;
        private System.Windows.Forms.ListView lvwListNames;
        private System.Windows.Forms.ColumnHeader clmIndex;
        private System.Windows.Forms.ColumnHeader clmName;
        private System.Windows.Forms.ColumnHeader clmCount;
        private System.Windows.Forms.ColumnHeader clmDescription;
        private System.Windows.Forms.ToolStripButton tsExit;
        private System.Windows.Forms.ListView lvwEmails;
        private System.Windows.Forms.ColumnHeader clmLsIndex;
        private System.Windows.Forms.ColumnHeader clmLsEmail;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton tsExportList;
        private System.Windows.Forms.ToolStripMenuItem lsExportCSV;
        private System.Windows.Forms.ToolStripMenuItem lsExportText;
        private System.Windows.Forms.ToolStripButton tsSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsDeleteList;
        private System.Windows.Forms.ToolStripDropDownButton tsTools;
        private System.Windows.Forms.ToolStripMenuItem mergeListsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem subtractListsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem findCommonAddressesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findAddressesNotInSecondListToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripButton tsHelp;
        private System.Windows.Forms.ToolStripDropDownButton tsSubLists;
        private System.Windows.Forms.ToolStripMenuItem subListByCountToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem subListForDomainToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listOfDuplicatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterByDateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listForCountryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lsExportInvalidCSV;
        private System.Windows.Forms.ToolStripMenuItem lsExportInvalidText;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem lsExportEntireCSV;
        private System.Windows.Forms.ToolStripMenuItem lsExportEntireText;
        private System.Windows.Forms.ToolStripButton tsDomainStats;
        private System.Windows.Forms.ToolStripButton tsCheck;
        private System.Windows.Forms.Label lblSelect;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.ComboBox cmbSelectCol;
        private System.Windows.Forms.ToolStripButton tsEmailCheck;
        private System.Windows.Forms.ContextMenuStrip cmnEmails;
        private System.Windows.Forms.ToolStripMenuItem cmnMarkValid;
        private System.Windows.Forms.ToolStripMenuItem cmnMarkRejected;
        private System.Windows.Forms.ToolStripMenuItem cmnDeleteEmail;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label lblinvalid;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblvalid;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblunknown;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripMenuItem exportErrorListToCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportErrorListToTextToolStripMenuItem;

        public Main()
        {
            _mainTerms = Globals.Language.Terms.Main;
            InitializeComponent();
            LocalizeInterface();
            InitForm();
            this.Text = this.Text + " " + Globals.Version.ToString() + " by ValteVia";
        }

        private void Main_Load(object sender, EventArgs e)
        {
            Thread update = new Thread(new Updater(System.Reflection.Assembly.GetExecutingAssembly().Location.Substring(System.Reflection.Assembly.GetExecutingAssembly().Location.LastIndexOf(@"\"))).CheckUpdate);
            update.Start();
        }

        private void tsImportList_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Import a list";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = "txt";
            dlg.Filter = "Email List (*.txt) |*.txt| CSV File (*.csv) |*.csv| All files (*.*) | *.*";
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string filepath = dlg.FileName;
                    string ext = System.IO.Path.GetExtension(filepath);
                    if (ext.ToLower() == ".csv")
                    {
                        IMportCSV(filepath);
                    }
                    else
                    {
                        ImportText(filepath);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(_mainTerms.ErrorOccurred.Value, _mainTerms.ErrorOccurredTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void InitForm()
        {
            if (Settings.Default.MainWindowState == "Normal")
            {
                this.Width = Settings.Default.MainWidth;
                this.Height = Settings.Default.MainHeight;
            }
            else
            {
                if (Settings.Default.MainWindowState == "Maximized")
                {
                    WindowState = FormWindowState.Maximized;
                }
            }
        }

        private void IMportCSV(string filename)
        {
            ImportCSVOptions options = new ImportCSVOptions();
            options.Filename = filename;
            if (options.ShowDialog(this) == DialogResult.OK)
            {
                string delimiter = options.Delimiter;
                string emailcol = options.EmailCol;
                CsvHelper.Configuration.CsvConfiguration config = new CsvHelper.Configuration.CsvConfiguration();
                config.Delimiter = delimiter;
                config.IgnoreBlankLines = true;
                config.SkipEmptyRecords = true;
                EmailList lst = new EmailList();
                lst.Name = Path.GetFileNameWithoutExtension(filename);
                lst.Description = filename;
                lst.Rows = new List<List<string>>();
                lst.Header = new List<string>();
                using (TextReader reader = File.OpenText(filename))
                {
                    CsvReader parser = new CsvReader(reader);
                    int emailcolIndex = 0;
                    lst.Header.Add(emailcol);
                    int i = 0;
                    parser.ReadHeader();
                    foreach (string h in parser.FieldHeaders)
                    {
                        if (h != emailcol)
                        {
                            lst.Header.Add(h);
                        }
                        else
                        {
                            emailcolIndex = i;
                        }
                        i++;
                    }
                    while (parser.Read())
                    {
                        List<string> fieldlist = GetRecord(parser, emailcolIndex);
                        if (fieldlist.Count > 0)
                        {
                            lst.AddRow(fieldlist);
                        }
                    }
                }
                if (Globals.AppVer.Elite == Globals.Version && lst.Rows.Count > 25000)
                {
                    if (MessageBox.Show(_mainTerms.Upgrade.Value, _mainTerms.UpgradeTitle.Value, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process.Start(new ProcessStartInfo("http://vendor.example/pro-upgrade"));
                    }
                }
                else
                {
                    _lists.Add(lst);
                    ShowLists();

                }
            }
        }

        private List<string> GetRecord(CsvReader reader, int emailcolInde)
        {
            List<string> row = new List<string>();
            int columns;
            columns = reader.CurrentRecord.Count();
            if (!string.IsNullOrEmpty(reader[emailcolInde]) && !string.IsNullOrWhiteSpace(reader[emailcolInde]))
            {
                row.Add(reader[emailcolInde]);
                for (int i = 0; i < columns; i++)
                {
                    if (i != emailcolInde)
                    {
                        row.Add(reader[i].ToString());
                    }
                }
            }
            return row;
        }

        private void ImportText(string filename)
        {
            List<string> emails = Janitor.GetEmailsFromText(File.ReadAllText(filename));
            if (Globals.AppVer.Elite == Globals.Version && emails.Count > 25000)
            {
                if (MessageBox.Show("You have exceeded your limit of add maximum of 25000 emails list. Would you like to upgrade to Pro Version?", "Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Process.Start(new ProcessStartInfo("http://vendor.example/pro-upgrade"));
                }
            }
            else
            {
                EmailList lst = new EmailList();
                lst.Name = Path.GetFileNameWithoutExtension(filename);
                lst.Description = filename;
                lst.Rows = new List<List<string>>();
                lst.Header = new List<string>() { "Email" };
                foreach (string email in emails)
                {
                    if (!string.IsNullOrEmpty(email) && !string.IsNullOrWhiteSpace(email) && email.Contains("@") && email.Contains("."))
                    {
                        List<string> row = new List<string>() { email };
                        lst.AddRow(row);
                    }
                }
                _lists.Add(lst);
                ShowLists();
            }
        }
        private void ShowLists()
        {
            lvwListNames.Items.Clear();
            if (_lists.Count > 0)
            {
                for (int i = 0; i <= _lists.Count - 1; i++)
                {
                    EmailList lst = _lists[i];
                    ListViewItem itm = new ListViewItem(((i + 1)).ToString());
                    itm.Tag = i;
                    itm.SubItems.Add(lst.Name);
                    itm.SubItems.Add(lst.Rows.Count.ToString("n0"));
                    itm.SubItems.Add(lst.Description);
                    lvwListNames.Items.Add(itm);
                    if (i % 2 == 0)
                    {
                        itm.BackColor = Globals.GRID_BG_COLOR;
                    }
                }
            }
            else
            {
                lvwEmails.VirtualListSize = 0;
                lvwEmails.Items.Clear();
            }
        }
    }
}
