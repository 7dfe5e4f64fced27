/*
 * A dialog that lets the user pick one of the supplied email lists, finds that list's duplicate
 * rows through Janitor.ListEmailsDuplicates, and shows them in a virtual ListView with each row's
 * check status. On load and on the Get button, the selected list's _validDomains and _mxRecords
 * are moved into Globals and nulled, the list is deep-copied, and the two fields are then put
 * back, so the copy is made without them. The duplicates are held in newlist. RetrieveVirtualItem
 * reads newlist row by row, and the Ok button renames it and returns it to the caller through
 * DialogResult OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace List_Janitor
{
    /// <summary>
    /// Display the list of duplicate email addresses with their verification status
    /// </summary>
    public class DuplicatesEmails : Form
    {
        /// <summary>
        /// Dynamic table of localized strings keyed by "control.Property" names, read only by
        /// LocalizeInterface.
        /// </summary>
        private dynamic _DuplicatesEmailsTerms = Globals.Language.Terms.DuplicatesEmails;

        public List<EmailList> lists { get; set; }
        public EmailList newlist { get; set; }
        public List<ListViewItem> _Emails;

        private IContainer components;
        private ListView lvw_duplicates_emails;
        private ColumnHeader clmindex;
        private ColumnHeader clmemails;
        private Button btnCancel;
        private Button addList;
        private Label label2;
        private Label lblcount;
        private Label label4;
        private GroupBox groupBox1;
        private ComboBox cmbList;
        private Button button1;
        private Label label1;
        private Label label3;

        /// <summary>
        /// Leaves lists unset and skips localization, so lists must be assigned before the form
        /// loads because the Load handler indexes into it.
        /// </summary>
        public DuplicatesEmails()
        {
            _Emails = new List<ListViewItem>();
            InitializeComponent();
        }

        /// <summary>
        /// Overwrites the designer's default texts, so it has to run after InitializeComponent has
        /// created the controls.
        /// </summary>
        private void LocalizeInterface()
        {
            label4.Text = _DuplicatesEmailsTerms["label4.Text"].Value;
            label3.Text = _DuplicatesEmailsTerms["label3.Text"].Value;
            groupBox1.Text = _DuplicatesEmailsTerms["groupBox1.Text"].Value;
            label1.Text = _DuplicatesEmailsTerms["label1.Text"].Value;
            label2.Text = _DuplicatesEmailsTerms["label2.Text"].Value;
            clmemails.Text = _DuplicatesEmailsTerms["clmemails.Text"].Value;
        }

        /// <summary>
        /// Sets lists before the form can load, then builds the controls, then replaces their texts
        /// with the localized ones.
        /// </summary>
        public DuplicatesEmails(List<EmailList> emaillist)
        {
            _Emails = new List<ListViewItem>();
            lists = emaillist;
            InitializeComponent();
            LocalizeInterface();
        }

        /// <summary>
        /// Cancel button click
        /// set DialogResult to Cancel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Ok Button click
        /// set DialogResult = Ok
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addList_Click(object sender, EventArgs e)
        {
            // newlist is first assigned in the Load handler, so it exists by the time the button
            // can be clicked. With zero duplicates the form stays open and DialogResult is not
            // set.
            if (newlist.Rows.Count > 0)
            {
                this.DialogResult = DialogResult.OK;
                newlist.Name = "Duplicates Emails List";
            }
            else
            {
                MessageBox.Show("There is no Duplicates Emails", "No Duplicates Email found", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Create header for listview
        /// </summary>
        /// <param name="list"></param>
        private void MakeHeader(EmailList list)
        {
            // Column order is "#", the first header, Status, then the remaining headers. This has
            // to match the subitem order built in RetrieveVirtualItem. For example, the header
            // [Email, Name, City] gives #, Email, Status, Name, City.
            this.lvw_duplicates_emails.Columns.Add("#", 40);
            this.lvw_duplicates_emails.Columns.Add(list.Header[0], 300);
            this.lvw_duplicates_emails.Columns.Add("Status", 300);
            for (int x = 1; x <= list.Header.Count - 1; x++)
            {
                this.lvw_duplicates_emails.Columns.Add(list.Header[x], 150);
            }
        }

        /// <summary>
        /// Load listDuplicates
        /// </summary>
        private void LoadDuplicatesEmails(EmailList emaillist)
        {
            // Removes the designer's two columns as well, so the header is rebuilt from the
            // selected list every time.
            lvw_duplicates_emails.Columns.Clear();
            newlist = HCloner.DeepCopy<EmailList>(Janitor.ListEmailsDuplicates(emaillist));
            lblcount.Text = (newlist.Rows.Count).ToString();
            MakeHeader(emaillist);
            // In virtual mode this count is how many rows the view will request through
            // RetrieveVirtualItem; a count of 0 shows an empty grid.
            lvw_duplicates_emails.VirtualListSize = newlist.Rows.Count;
        }

        /// <summary>
        /// Re-color rows
        /// </summary>
        private void RecolorItems()
        {
            if (lvw_duplicates_emails.Items.Count > 0)
            {
                for (int i = 0; i <= lvw_duplicates_emails.Items.Count - 1; i++)
                {
                    if (i % 2 == 0)
                    {
                        lvw_duplicates_emails.Items[i].BackColor = Globals.GRID_BG_COLOR;
                    }
                }
            }
        }

        private void DuplicatesEmails_Load(object sender, EventArgs e)
        {
            LoadList();
            // The domain and MX data are parked in Globals and nulled on the list so that the deep
            // copy below is made without them. They are restored right after.
            Globals._validDomains = lists[cmbList.SelectedIndex]._validDomains;
            Globals._mxRecords = lists[cmbList.SelectedIndex]._mxRecords;
            lists[cmbList.SelectedIndex]._mxRecords = null;
            lists[cmbList.SelectedIndex]._validDomains = null;
            LoadDuplicatesEmails(HCloner.DeepCopy<EmailList>(lists[cmbList.SelectedIndex]));
            // Puts the parked data back so the caller's list keeps its domain and MX data.
            lists[cmbList.SelectedIndex]._mxRecords = Globals._mxRecords;
            lists[cmbList.SelectedIndex]._validDomains = Globals._validDomains;
        }

        /// <summary>
        /// Lad list to combo box
        /// </summary>
        private void LoadList()
        {
            foreach (EmailList list in lists)
            {
                cmbList.Items.Add(list.Name);
            }
            // Selects the first list so that SelectedIndex is 0 for the Load handler. An empty
            // lists has no item 0, so this indexing throws.
            cmbList.SelectedItem = cmbList.Items[0];
        }

        /// <summary>
        /// Supply an item to the virtual listview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvw_duplicates_emails_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Any exception is swallowed, leaving e.Item unassigned for that index.
            try
            {
                if (newlist.Rows.Count > 0)
                {
                    List<string> email = newlist.Rows[e.ItemIndex];
                    // Status is read by the same index as Rows, so the two collections are
                    // expected to line up one to one.
                    EmailList.CheckResult.CheckStatus checkstatus = newlist.Status[e.ItemIndex].GetStatus();
                    string status = checkstatus.ToString();
                    if (checkstatus == EmailList.CheckResult.CheckStatus.Invalid)
                    {
                        // For rejected addresses the server's reply is appended, giving for
                        // example "Invalid : " followed by the response text.
                        status = status + " : " + newlist.Status[e.ItemIndex].ServerResponse;
                    }
                    // Row numbers shown to the user are 1-based, so index 0 is displayed as "1".
                    ListViewItem item = new ListViewItem((e.ItemIndex + 1).ToString());
                    item.SubItems.Add(email[0]);
                    item.SubItems.Add(status);
                    for (int x = 1; x <= email.Count - 1; x++)
                    {
                        item.SubItems.Add(email[x]);
                    }
                    // Even indices (0, 2, 4, …) get the grid background, which stripes every other
                    // row.
                    if (e.ItemIndex % 2 == 0)
                    {
                        item.BackColor = Globals.GRID_BG_COLOR;
                    }
                    // Valid, Error and Invalid each get their own text color; any other status
                    // keeps the default color.
                    if (checkstatus == EmailList.CheckResult.CheckStatus.Valid)
                    {
                        item.ForeColor = Globals.GRID_VERIFIED_FORCOLOR;
                    }
                    else if (checkstatus == EmailList.CheckResult.CheckStatus.Error)
                    {
                        item.ForeColor = Globals.GRID_ERROR_FORCOLOR;
                    }
                    else if (checkstatus == EmailList.CheckResult.CheckStatus.Invalid)
                    {
                        item.ForeColor = Globals.GRID_REJECTED_FORCOLOR;
                    }
                    e.Item = item;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Changing the selection does nothing by itself; the list is only reloaded when the Get
        /// button is clicked.
        /// </summary>
        private void cmbList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Load proper list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Same park-copy-restore sequence as the Load handler, applied to whichever list is
            // currently selected.
            Globals._validDomains = lists[cmbList.SelectedIndex]._validDomains;
            Globals._mxRecords = lists[cmbList.SelectedIndex]._mxRecords;
            lists[cmbList.SelectedIndex]._mxRecords = null;
            lists[cmbList.SelectedIndex]._validDomains = null;
            LoadDuplicatesEmails(HCloner.DeepCopy<EmailList>(lists[cmbList.SelectedIndex]));
            lists[cmbList.SelectedIndex]._mxRecords = Globals._mxRecords;
            lists[cmbList.SelectedIndex]._validDomains = Globals._validDomains;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Virtual mode is enabled here, so rows come only from the RetrieveVirtualItem handler.
        /// The two columns added here are cleared and rebuilt when a list is loaded.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DuplicatesEmails));
            this.lvw_duplicates_emails = new ListView();
            this.clmindex = new ColumnHeader();
            this.clmemails = new ColumnHeader();
            this.btnCancel = new Button();
            this.addList = new Button();
            this.label2 = new Label();
            this.lblcount = new Label();
            this.label4 = new Label();
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.button1 = new Button();
            this.cmbList = new ComboBox();
            this.label3 = new Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvw_duplicates_emails
            // 
            this.lvw_duplicates_emails.Columns.AddRange(new ColumnHeader[] {
            this.clmindex,
            this.clmemails});
            this.lvw_duplicates_emails.Font = new Font("Verdana", 11.25F);
            this.lvw_duplicates_emails.FullRowSelect = true;
            this.lvw_duplicates_emails.GridLines = true;
            this.lvw_duplicates_emails.HideSelection = false;
            this.lvw_duplicates_emails.Location = new Point(12, 125);
            this.lvw_duplicates_emails.Name = "lvw_duplicates_emails";
            this.lvw_duplicates_emails.Size = new Size(780, 224);
            this.lvw_duplicates_emails.Sorting = SortOrder.None;
            this.lvw_duplicates_emails.TabIndex = 0;
            this.lvw_duplicates_emails.UseCompatibleStateImageBehavior = false;
            this.lvw_duplicates_emails.View = View.Details;
            this.lvw_duplicates_emails.VirtualMode = true;
            this.lvw_duplicates_emails.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.lvw_duplicates_emails_RetrieveVirtualItem);
            // 
            // clmindex
            // 
            this.clmindex.Text = "#";
            // 
            // clmemails
            // 
            this.clmemails.Text = "Emails";
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new Point(667, 355);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(125, 56);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // addList
            // 
            this.addList.Font = new Font("Verdana", 12F);
            this.addList.Location = new Point(524, 355);
            this.addList.Name = "addList";
            this.addList.Size = new Size(125, 56);
            this.addList.TabIndex = 0;
            this.addList.Text = "&Ok";
            this.addList.UseVisualStyleBackColor = true;
            this.addList.Click += new EventHandler(this.addList_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(685, 103);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 18);
            this.label2.TabIndex = 5;
            this.label2.Text = "Count:";
            // 
            // lblcount
            // 
            this.lblcount.AutoSize = true;
            this.lblcount.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblcount.Location = new Point(754, 104);
            this.lblcount.Name = "lblcount";
            this.lblcount.Size = new Size(38, 18);
            this.lblcount.TabIndex = 6;
            this.lblcount.Text = "100";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Verdana", 14.25F, FontStyle.Bold);
            this.label4.Location = new Point(12, 7);
            this.label4.Name = "label4";
            this.label4.Size = new Size(276, 23);
            this.label4.TabIndex = 7;
            this.label4.Text = "List of Duplicates Emails";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.cmbList);
            this.groupBox1.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new Point(16, 57);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(374, 62);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select List";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(28, 28);
            this.label1.Name = "label1";
            this.label1.Size = new Size(84, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select List:";
            // 
            // button1
            // 
            this.button1.Location = new Point(265, 22);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 26);
            this.button1.TabIndex = 1;
            this.button1.Text = "Get";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // cmbList
            // 
            this.cmbList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbList.FormattingEnabled = true;
            this.cmbList.Location = new Point(118, 24);
            this.cmbList.Name = "cmbList";
            this.cmbList.Size = new Size(121, 24);
            this.cmbList.TabIndex = 0;
            this.cmbList.SelectedIndexChanged += new EventHandler(this.cmbList_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Verdana", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(13, 34);
            this.label3.Name = "label3";
            this.label3.Size = new Size(329, 14);
            this.label3.TabIndex = 29;
            this.label3.Text = "Streamlines all the duplicate email addresses here.";
            // 
            // DuplicatesEmails
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(804, 421);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblcount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.addList);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lvw_duplicates_emails);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DuplicatesEmails";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "List of Duplicates Emails";
            this.Load += new EventHandler(this.DuplicatesEmails_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
