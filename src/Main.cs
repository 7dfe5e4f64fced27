/*
 * Builds the main window in code, imports email lists from CSV or plain-text files, and shows
 * every loaded list in a table. Each import ends in a new EmailList that is added to the shared
 * static collection, after which ShowLists redraws the upper list table. Every row stores the
 * email first and any other fields after it, and the header is kept in the same order. An import
 * that goes past 25,000 addresses while the version is AppVer.Elite shows an upgrade prompt and
 * does not keep the list.
 */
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
using System.Security.Policy;

namespace List_Janitor
{
    public partial class Main : Form
    {
        /// <summary>
        /// Localized text for this form, read through dynamic members such as ErrorOccurred.Value;
        /// it is set in the constructor before any handler can use it.
        /// </summary>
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

        /// <summary>
        /// Static, so every loaded list is shared by all Main instances; a list's position here is
        /// the index stored in each list-table item's Tag.
        /// </summary>
        private static List<EmailList> _lists = new List<EmailList>();

        /// <summary>
        /// Dock layout depends on add order: controls added later are docked first. So the status
        /// strip and toolbar claim their edges before spltMain fills the rest, and searchBar takes
        /// the top of Panel2 before lvwEmails fills what is left. The email table is in
        /// VirtualMode, so its rows come only from lvwEmails_RetrieveVirtualItem, and the number
        /// shown is set through VirtualListSize.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel("Ready");
            this.tStrip = new ToolStrip();
            this.tsImportList = new ToolStripButton();
            this.tsDeleteList = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsExportList = new ToolStripDropDownButton();
            this.lsExportCSV = new ToolStripMenuItem();
            this.lsExportText = new ToolStripMenuItem();
            this.lsExportInvalidCSV = new ToolStripMenuItem();
            this.lsExportInvalidText = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripSeparator();
            this.exportErrorListToCSVToolStripMenuItem = new ToolStripMenuItem("Export Error List to CSV");
            this.exportErrorListToTextToolStripMenuItem = new ToolStripMenuItem("Export Error List to Text");
            this.lsExportEntireCSV = new ToolStripMenuItem();
            this.lsExportEntireText = new ToolStripMenuItem();
            this.tsTools = new ToolStripDropDownButton();
            this.mergeListsToolStripMenuItem = new ToolStripMenuItem();
            this.subtractListsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.findCommonAddressesToolStripMenuItem = new ToolStripMenuItem();
            this.findAddressesNotInSecondListToolStripMenuItem = new ToolStripMenuItem();
            this.tsSubLists = new ToolStripDropDownButton();
            this.subListByCountToolStripMenuItem = new ToolStripMenuItem();
            this.subListForDomainToolStripMenuItem = new ToolStripMenuItem();
            this.listOfDuplicatesToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.filterByDateToolStripMenuItem = new ToolStripMenuItem();
            this.listForCountryToolStripMenuItem = new ToolStripMenuItem();
            this.tsDomainStats = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tsEmailCheck = new ToolStripButton();
            this.tsCheck = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsSettings = new ToolStripButton();
            this.tsHelp = new ToolStripButton();
            this.tsExit = new ToolStripButton();
            this.spltMain = new SplitContainer();
            this.lvwListNames = new ListView();
            this.clmIndex = new ColumnHeader() { Text = "#", Width = 40 };
            this.clmName = new ColumnHeader() { Width = 250 };
            this.clmCount = new ColumnHeader() { Width = 100 };
            this.clmDescription = new ColumnHeader() { Width = 500 };
            this.lvwEmails = new ListView();
            this.clmLsIndex = new ColumnHeader() { Text = "#", Width = 40 };
            this.clmLsEmail = new ColumnHeader() { Width = 300 };
            this.cmnEmails = new ContextMenuStrip(this.components);
            this.cmnMarkValid = new ToolStripMenuItem("Mark Valid");
            this.cmnMarkRejected = new ToolStripMenuItem("Mark Rejected");
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.cmnDeleteEmail = new ToolStripMenuItem("Delete Email");
            FlowLayoutPanel searchBar = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 30 };
            this.lblSelect = new Label() { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
            this.cmbSelectCol = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
            this.txtSearch = new TextBox() { Width = 250 };
            this.label1 = new Label() { AutoSize = true, Padding = new Padding(20, 6, 0, 0), Text = "Valid:" };
            this.lblvalid = new Label() { AutoSize = true, Padding = new Padding(0, 6, 0, 0), Text = "0", ForeColor = Globals.GRID_VERIFIED_FORCOLOR };
            this.label3 = new Label() { AutoSize = true, Padding = new Padding(20, 6, 0, 0), Text = "Invalid:" };
            this.lblinvalid = new Label() { AutoSize = true, Padding = new Padding(0, 6, 0, 0), Text = "0", ForeColor = Globals.GRID_REJECTED_FORCOLOR };
            this.label4 = new Label() { AutoSize = true, Padding = new Padding(20, 6, 0, 0), Text = "Unknown:" };
            this.lblunknown = new Label() { AutoSize = true, Padding = new Padding(0, 6, 0, 0), Text = "0", ForeColor = Globals.GRID_ERROR_FORCOLOR };
            this.pictureBox1 = new PictureBox() { Size = new System.Drawing.Size(24, 24) };
            this.SuspendLayout();
            // 
            // tStrip
            // 
            this.tsExportList.DropDownItems.AddRange(new ToolStripItem[] { this.lsExportCSV, this.lsExportText, this.lsExportInvalidCSV, this.lsExportInvalidText, this.toolStripMenuItem4, this.exportErrorListToCSVToolStripMenuItem, this.exportErrorListToTextToolStripMenuItem, this.lsExportEntireCSV, this.lsExportEntireText });
            this.tsTools.DropDownItems.AddRange(new ToolStripItem[] { this.mergeListsToolStripMenuItem, this.subtractListsToolStripMenuItem, this.toolStripMenuItem2, this.findCommonAddressesToolStripMenuItem, this.findAddressesNotInSecondListToolStripMenuItem });
            this.tsSubLists.DropDownItems.AddRange(new ToolStripItem[] { this.subListByCountToolStripMenuItem, this.subListForDomainToolStripMenuItem, this.listOfDuplicatesToolStripMenuItem, this.toolStripMenuItem3, this.filterByDateToolStripMenuItem, this.listForCountryToolStripMenuItem });
            this.tStrip.Items.AddRange(new ToolStripItem[] { this.tsImportList, this.tsDeleteList, this.toolStripSeparator1, this.tsExportList, this.tsTools, this.tsSubLists, this.tsDomainStats, this.toolStripSeparator2, this.tsEmailCheck, this.tsCheck, this.toolStripSeparator3, this.tsSettings, this.tsHelp, this.tsExit });
            this.tsImportList.Click += new EventHandler(this.tsImportList_Click);
            this.tsDeleteList.Click += new EventHandler(this.tsDeleteList_Click);
            this.lsExportCSV.Click += new EventHandler(this.lsExportCSV_Click);
            this.lsExportText.Click += new EventHandler(this.lsExportText_Click);
            this.lsExportInvalidCSV.Click += new EventHandler(this.lsExportInvalidCSV_Click);
            this.lsExportInvalidText.Click += new EventHandler(this.lsExportInvalidText_Click);
            this.exportErrorListToCSVToolStripMenuItem.Click += new EventHandler(this.exportErrorListToCSVToolStripMenuItem_Click);
            this.exportErrorListToTextToolStripMenuItem.Click += new EventHandler(this.exportErrorListToTextToolStripMenuItem_Click);
            this.lsExportEntireCSV.Click += new EventHandler(this.lsExportEntireCSV_Click);
            this.lsExportEntireText.Click += new EventHandler(this.lsExportEntireText_Click);
            this.mergeListsToolStripMenuItem.Click += new EventHandler(this.mergeListsToolStripMenuItem_Click);
            this.subtractListsToolStripMenuItem.Click += new EventHandler(this.subtractListsToolStripMenuItem_Click);
            this.findCommonAddressesToolStripMenuItem.Click += new EventHandler(this.findCommonAddressesToolStripMenuItem_Click);
            this.findAddressesNotInSecondListToolStripMenuItem.Click += new EventHandler(this.findAddressesNotInSecondListToolStripMenuItem_Click);
            this.tsSubLists.Click += new EventHandler(this.tsSubLists_Click);
            this.subListByCountToolStripMenuItem.Click += new EventHandler(this.subListByCountToolStripMenuItem_Click);
            this.subListForDomainToolStripMenuItem.Click += new EventHandler(this.subListForDomainToolStripMenuItem_Click);
            this.listOfDuplicatesToolStripMenuItem.Click += new EventHandler(this.listOfDuplicatesToolStripMenuItem_Click);
            this.filterByDateToolStripMenuItem.Click += new EventHandler(this.filterByDateToolStripMenuItem_Click);
            this.listForCountryToolStripMenuItem.Click += new EventHandler(this.listForCountryToolStripMenuItem_Click);
            this.tsDomainStats.Click += new EventHandler(this.tsDomainStats_Click);
            this.tsEmailCheck.Click += new EventHandler(this.tsEmailCheck_Click);
            this.tsCheck.Click += new EventHandler(this.tsCheck_Click);
            this.tsSettings.Click += new EventHandler(this.tsSettings_Click);
            this.tsHelp.Click += new EventHandler(this.tsHelp_Click);
            this.tsExit.Click += new EventHandler(this.tsExit_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.Add(this.toolStripStatusLabel1);
            this.toolStripStatusLabel1.Click += new EventHandler(this.toolStripStatusLabel1_Click);
            // 
            // lvwListNames
            // 
            this.lvwListNames.Columns.AddRange(new ColumnHeader[] { this.clmIndex, this.clmName, this.clmCount, this.clmDescription });
            this.lvwListNames.Dock = DockStyle.Fill;
            this.lvwListNames.FullRowSelect = true;
            this.lvwListNames.HideSelection = false;
            this.lvwListNames.MultiSelect = false;
            this.lvwListNames.View = View.Details;
            this.lvwListNames.SelectedIndexChanged += new EventHandler(this.lvwListNames_SelectedIndexChanged);
            // 
            // lvwEmails
            // 
            this.cmnEmails.Items.AddRange(new ToolStripItem[] { this.cmnMarkValid, this.cmnMarkRejected, this.toolStripMenuItem1, this.cmnDeleteEmail });
            this.cmnMarkValid.Click += new EventHandler(this.cmnMarkValid_Click);
            this.cmnMarkRejected.Click += new EventHandler(this.cmnMarkRejected_Click);
            this.cmnDeleteEmail.Click += new EventHandler(this.cmnDeleteEmail_Click);
            this.lvwEmails.Columns.AddRange(new ColumnHeader[] { this.clmLsIndex, this.clmLsEmail });
            this.lvwEmails.ContextMenuStrip = this.cmnEmails;
            this.lvwEmails.Dock = DockStyle.Fill;
            this.lvwEmails.FullRowSelect = true;
            this.lvwEmails.HideSelection = false;
            this.lvwEmails.View = View.Details;
            this.lvwEmails.VirtualMode = true;
            this.lvwEmails.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.lvwEmails_RetrieveVirtualItem);
            this.lvwEmails.ColumnClick += new ColumnClickEventHandler(this.lvwEmails_ColumnClick);
            this.txtSearch.TextChanged += new EventHandler(this.txtSearch_TextChanged);
            searchBar.Controls.AddRange(new Control[] { this.lblSelect, this.cmbSelectCol, this.txtSearch, this.label1, this.lblvalid, this.label3, this.lblinvalid, this.label4, this.lblunknown, this.pictureBox1 });
            // 
            // spltMain
            // 
            this.spltMain.Dock = DockStyle.Fill;
            this.spltMain.Size = new System.Drawing.Size(984, 600);
            this.spltMain.Orientation = Orientation.Horizontal;
            this.spltMain.FixedPanel = FixedPanel.Panel1;
            this.spltMain.SplitterDistance = 150;
            this.spltMain.Panel1.Controls.Add(this.lvwListNames);
            this.spltMain.Panel2.Controls.Add(this.lvwEmails);
            this.spltMain.Panel2.Controls.Add(searchBar);
            // 
            // Main
            // 
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.spltMain);
            this.Controls.Add(this.tStrip);
            this.Controls.Add(this.statusStrip1);
            this.Name = "Main";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Globals.APP_NAME;
            this.Load += new EventHandler(this.Main_Load);
            this.FormClosing += new FormClosingEventHandler(this.Main_FormClosing);
            this.Resize += new EventHandler(this.Main_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Main()
        {
            // Set before InitializeComponent so the terms are ready before any control or handler
            // exists.
            _mainTerms = Globals.Language.Terms.Main;
            InitializeComponent();
            LocalizeInterface();
            // InitForm runs after InitializeComponent so that a saved width and height replace the
            // 984x661 client size set there.
            InitForm();
            this.Text = this.Text + " " + Globals.Version.ToString() + " by ValteVia";
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // The update check runs on its own thread so the form can finish loading without
            // waiting for it; the thread is a foreground thread, so the process stays alive until
            // CheckUpdate returns.
            Thread update = new Thread(new Updater(Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)).CheckUpdate);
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
                    // The extension check ignores case, so ".CSV" also goes to the CSV path; .txt
                    // files and any other extension go to text extraction.
                    if (ext.ToLower() == ".csv")
                    {
                        ImportCSV(filepath);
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
            // Only "Normal" and "Maximized" are acted on; any other saved state keeps the size
            // from InitializeComponent.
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

        private void ImportCSV(string filename)
        {
            ImportCSVOptions options = new ImportCSVOptions();
            options.Filename = filename;
            if (options.ShowDialog(this) == DialogResult.OK)
            {
                string delimiter = options.Delimiter;
                string emailcol = options.EmailCol;
                CsvHelper.Configuration.Configuration config = new CsvHelper.Configuration.Configuration();
                config.Delimiter = delimiter;
                config.IgnoreBlankLines = true;
                // Records whose fields are all empty are skipped, along with blank lines.
                config.ShouldSkipRecord = record => record.All(string.IsNullOrEmpty);
                EmailList lst = new EmailList();
                lst.Name = Path.GetFileNameWithoutExtension(filename);
                lst.Description = filename;
                lst.Rows = new List<List<string>>();
                lst.Header = new List<string>();
                using (TextReader reader = File.OpenText(filename))
                {
                    CsvReader parser = new CsvReader(reader, config);
                    int emailcolIndex = 0;
                    // The chosen email column is placed first so Header lines up with the rows
                    // GetRecord builds.
                    lst.Header.Add(emailcol);
                    int i = 0;
                    // Read then ReadHeader loads the first record as the header, so the while loop
                    // below starts at the first data row.
                    parser.Read();
                    parser.ReadHeader();
                    foreach (string h in parser.Context.HeaderRecord)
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
                        // GetRecord returns an empty list when the email cell is blank, so those
                        // records are dropped here.
                        if (fieldlist.Count > 0)
                        {
                            lst.AddRow(fieldlist);
                        }
                    }
                }
                // The limit is checked only after the whole file has been parsed; an over-limit
                // list is thrown away rather than cut down.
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

        /// <summary>
        /// Returns the email field followed by every other field in file order, leaving out the
        /// email position. If the email cell is empty or only whitespace, it returns an empty list.
        /// </summary>
        private List<string> GetRecord(CsvReader reader, int emailcolIndex)
        {
            List<string> row = new List<string>();
            int columns;
            // The column count comes from the current record, so a short or long row gives that
            // many fields rather than the header's count.
            columns = reader.Context.Record.Count();
            if (!string.IsNullOrEmpty(reader[emailcolIndex]) && !string.IsNullOrWhiteSpace(reader[emailcolIndex]))
            {
                row.Add(reader[emailcolIndex]);
                for (int i = 0; i < columns; i++)
                {
                    if (i != emailcolIndex)
                    {
                        row.Add(reader[i].ToString());
                    }
                }
            }
            return row;
        }

        private void ImportText(string filename)
        {
            // Addresses are pulled out of the whole file text at once; the limit check below
            // counts them before any filtering.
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
                    // A light check: an entry is kept only if it is not blank and contains both
                    // "@" and "."; otherwise it is dropped without notice.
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
        /// <summary>
        /// Rebuilds the list table from _lists. The shown number starts at 1, while Tag holds the
        /// 0-based index; for example, the third list shows "3" and has Tag 2.
        /// </summary>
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
                    // "n0" adds thousands separators and no decimals, so 25000 shows as "25,000"
                    // under a culture that groups with commas.
                    itm.SubItems.Add(lst.Rows.Count.ToString("n0"));
                    itm.SubItems.Add(lst.Description);
                    lvwListNames.Items.Add(itm);
                    // Even indices, which are shown as rows 1, 3, 5 and so on, get the alternate
                    // background to give a striped table.
                    if (i % 2 == 0)
                    {
                        itm.BackColor = Globals.GRID_BG_COLOR;
                    }
                }
            }
            else
            {
                // With no lists left, setting the virtual size to zero clears the email table,
                // since its rows come only from the virtual item callback.
                lvwEmails.VirtualListSize = 0;
            }
        }
    }
}
