/*
 * A dialog that shows, for one email list, how many addresses fall under each domain, a chart that
 * groups a few named webmail domains against the rest, and the rows of whichever domains the user
 * selects. The constructor deep-copies the incoming list, and everything else in the form works on
 * that copy. On load, FetchDomain fills _Domains and domainnames, and FillChart then reads
 * domainnames. Selecting domains builds newlist from the copy and feeds its rows into _Emails.
 * Both list views run in virtual mode and draw their rows from _Domains and _Emails. The caller
 * reads newlist after the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Net.Mail;

namespace List_Janitor
{
    public class DomainStats : Form
    {
        /// <summary>
        /// Localized terms looked up by control key; each entry's Value becomes the control's text.
        /// </summary>
        dynamic _DomainStatsTerms;
        public EmailList _list;
        /// <summary>
        /// One item per distinct domain in first-seen order; this is the backing store for the
        /// virtual domain list.
        /// </summary>
        public List<ListViewItem> _Domains;
        public List<ListViewItem> _Emails;
        /// <summary>
        /// Lowercased distinct domain names, kept in the same order as _Domains; FillChart reads
        /// only this list.
        /// </summary>
        List<string> domainnames;
        /// <summary>
        /// Stays null until the user changes the domain selection; lvw_domains_SelectedIndexChanged
        /// replaces it on every change.
        /// </summary>
        public EmailList newlist { get; set; }

        private IContainer components;
        private Label label1;
        private ListView lvw_domains;
        private ColumnHeader clmindex;
        private ColumnHeader clmdomain;
        private ListView lvw_emails;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Chart domainChart;
        private Button btnCreateList;
        private Button btnCancel;
        private Label label4;
        private ColumnHeader clmcount;

        /// <summary>
        /// Leaves _list unset and skips LocalizeInterface, so the controls keep their designer
        /// texts.
        /// </summary>
        public DomainStats()
        {
            _DomainStatsTerms = Globals.Language.Terms.DomainStats;
            _Domains = new List<ListViewItem>();
            _Emails = new List<ListViewItem>();
            domainnames = new List<string>();
            InitializeComponent();
        }

        /// <summary>
        /// Must run after InitializeComponent, because it writes into controls that are created
        /// there.
        /// </summary>
        private void LocalizeInterface()
        {
            label4.Text = _DomainStatsTerms["label4.Text"].Value;
            label1.Text = _DomainStatsTerms["label1.Text"].Value;
            clmdomain.Text = _DomainStatsTerms["clmdomain.Text"].Value;
            clmcount.Text = _DomainStatsTerms["clmcount.Text"].Value;
            columnHeader2.Text = _DomainStatsTerms["columnHeader2.Text"].Value;
        }

        public DomainStats(EmailList list)
        {
            _DomainStatsTerms = Globals.Language.Terms.DomainStats;
            _Domains = new List<ListViewItem>();
            _Emails = new List<ListViewItem>();
            domainnames = new List<string>();
            // The two fields are parked in Globals and set to null while the copy is taken. They
            // are then put back, so the caller's list ends up with its original references.
            Globals._validDomains = list._validDomains;
            Globals._mxRecords = list._mxRecords;
            list._mxRecords = null;
            list._validDomains = null;
            _list = HCloner.DeepCopy(list);
            list._mxRecords = Globals._mxRecords;
            list._validDomains = Globals._validDomains;
            InitializeComponent();
            LocalizeInterface();
        }

        /// <summary>
        /// Accepts only a sublist with at least one row. Setting DialogResult on a modal form
        /// closes it, and the sublist is renamed after the source list.
        /// </summary>
        private void btnCreateList_Click(object sender, EventArgs e)
        {
            if (newlist != null && newlist.Rows.Count > 0)
            {
                this.DialogResult = DialogResult.OK;
                newlist.Name = "Domain SubList of-"+_list.Name;

            }
            else
            { MessageBox.Show(@"Please select a domain to create sublist",@"No Domain were Selected",MessageBoxButtons.OK,MessageBoxIcon.Hand); }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Columns are index, domain and count at widths 40, 300 and 150; the domain and count
        /// headers reuse the localized column texts.
        /// </summary>
        private void MakeHeaderForDomain(EmailList list)
        {
            this.lvw_domains.Columns.Add("#", 40);
            this.lvw_domains.Columns.Add(clmdomain.Text, 300);
            this.lvw_domains.Columns.Add(clmcount.Text, 150);
        }

        /// <summary>
        /// The column order must match the subitem order built in LoadEmails: index, first list
        /// column, status, then list columns from index 1 onward.
        /// </summary>
        void MakeHeaderForEmails(EmailList list)
        {
            this.lvw_emails.Columns.Add("#", 40);
            this.lvw_emails.Columns.Add(list.Header[0], 300);
            this.lvw_emails.Columns.Add("Status", 150);
            for (int i = 1; i <= list.Header.Count - 1; i++)
                this.lvw_emails.Columns.Add(list.Header[i], 150);
        }

        void FetchDomain()
        {
            Int32 cnt = 0;
            lvw_domains.Columns.Clear();
            MakeHeaderForDomain(_list);
            // Only rows whose first column contains both "@" and "." are parsed. A MailAddress
            // parse failure is swallowed by the catch and the row is skipped.
            for (int i = 0; i <= _list.Rows.Count - 1; i++)
            {
                List<string> _columns = _list.Rows[i];
                if (_columns[0].Contains("@") && _columns[0].Contains("."))
                {
                    try
                    {
                        MailAddress address = new MailAddress(_columns[0]);
                        ListViewItem itemToAdd = new ListViewItem((i + 1).ToString());
                        String DomainName = address.Host;
                        itemToAdd.Name = DomainName;
                        itemToAdd.SubItems.Add(DomainName.ToLower()); // all domain added in lower case
                        if (!_Domains.Exists(x => string.Compare(x.Name, itemToAdd.Name, true) == 0))
                        {
                            // The row-based text is replaced with a running domain number, so the
                            // first new domain shows 1, the next 2, and so on.
                            itemToAdd.Text = (++cnt).ToString();
                            itemToAdd.Tag = cnt;
                            // The count comes from a separate scan of every row for each distinct
                            // domain.
                            itemToAdd.SubItems.Add(Janitor.ListEmailsDomains(_list.Rows, itemToAdd.Name).Count.ToString());
                            domainnames.Add(itemToAdd.SubItems[1].Text.ToLower());
                            _Domains.Add(itemToAdd);
                            // The virtual view only asks for as many items as VirtualListSize
                            // allows, so the size is raised after every addition.
                            this.lvw_domains.VirtualListSize = (_Domains.Count);
                            lvw_domains.Refresh();
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Gives even-indexed rows the grid background, which produces alternating stripes starting
        /// with row 0.
        /// </summary>
        void RecolorItemsDomain()
        {
            if (lvw_domains.Items.Count > 0)
            {
                for (int i = 0; i <= lvw_domains.Items.Count - 1; i++)
                    if (i % 2 == 0)
                        lvw_domains.Items[i].BackColor = Globals.GRID_BG_COLOR;
            }
        }

        void RecolorItemsEmails()
        {
            if (lvw_emails.Items.Count > 0)
            {
                for (int i = 0; i <= lvw_emails.Items.Count - 1; i++)
                    if (i % 2 == 0)
                        lvw_emails.Items[i].BackColor = Globals.GRID_BG_COLOR;
            }
        }

        /// <summary>
        /// Rebuilds _Emails from scratch. Rows[i] is paired with Status[i], so both lists must have
        /// the same length.
        /// </summary>
        private void LoadEmails(EmailList list)
        {
            _Emails.Clear();
            this.lvw_emails.Columns.Clear();
            MakeHeaderForEmails(list);
            ListViewItem itemToAdd;
            for (int i = 0; i <= list.Rows.Count - 1; i++)
            {
                List<string> _columns = list.Rows[i];
                EmailList.CheckResult.CheckStatus _cs = list.Status[i].GetStatus();
                itemToAdd = new ListViewItem((i + 1).ToString());
                itemToAdd.SubItems.Add(_columns[0]);
                itemToAdd.SubItems.Add(list.Status[i].GetStatus().ToString());
                for (int j = 1; j <= _columns.Count - 1; j++)
                    itemToAdd.SubItems.Add(_columns[j]);
                // Even rows get the grid background. The fore color follows the check status, and
                // any status other than Valid, Error or Invalid keeps the default color.
                if (i % 2 == 0)
                    itemToAdd.BackColor = Globals.GRID_BG_COLOR;
                if (_cs == EmailList.CheckResult.CheckStatus.Valid)
                    itemToAdd.ForeColor = Globals.GRID_VERIFIED_FORCOLOR;
                else if (_cs == EmailList.CheckResult.CheckStatus.Error)
                    itemToAdd.ForeColor = Globals.GRID_ERROR_FORCOLOR;
                else if (_cs == EmailList.CheckResult.CheckStatus.Invalid)
                    itemToAdd.ForeColor = Globals.GRID_REJECTED_FORCOLOR;
                _Emails.Add(itemToAdd);
            }
            // Resizing the virtual view makes it request the new rows from _Emails.
            this.lvw_emails.VirtualListSize = (_Emails.Count);
        }

        /// <summary>
        /// A series is added for each known domain that is present, plus an always-present Others
        /// series, so the lookups inside the loop find their series. Every other domain's count is
        /// summed into others. For example, gmail.com with 5 rows, a.org with 2 and b.net with 3
        /// plot as Gmail 5 and Others 5.
        /// </summary>
        void FillChart(EmailList points)
        {
            Int32 others = 0;
            if (points.Rows.Count > 0)
            {
                // A title is added on every call, so this should run once per form; Load is its
                // only caller here.
                domainChart.Titles.Add("Domain Chart");
                domainChart.ChartAreas["ChartArea1"].AxisX.LabelStyle.Interval = 1;
                if (domainnames.Contains("gmail.com")) { domainChart.Series.Add("Gmail"); }
                if (domainnames.Contains("yahoo.com")) { domainChart.Series.Add("Yahoo"); }
                if (domainnames.Contains("hotmail.com")) { domainChart.Series.Add("HotMail"); }
                if (domainnames.Contains("rediffmail.com")) { domainChart.Series.Add("Rediff"); }
                // live.com and live.in share the Live series, and each adds its own point to it.
                if (domainnames.Contains("live.com") || domainnames.Contains("live.in")) { domainChart.Series.Add("Live"); }
                domainChart.Series.Add("Others");
                foreach (string dn in domainnames)
                {

                    if (dn == "gmail.com")
                    {
                        domainChart.Series["Gmail"].IsValueShownAsLabel = true;
                        domainChart.Series["Gmail"]["DrawingStyle"] = "Cylinder";
                        domainChart.Series["Gmail"].Points.AddXY("Gmail", Janitor.ListEmailsDomains(points.Rows, dn).Count);
                    }
                    else if (dn == "yahoo.com")
                    {
                        domainChart.Series["Yahoo"]["DrawingStyle"] = "Cylinder";
                        domainChart.Series["Yahoo"].IsValueShownAsLabel = true;
                        domainChart.Series["Yahoo"].Points.AddXY("Yahoo", Janitor.ListEmailsDomains(points.Rows, dn).Count);
                    }
                    else if (dn == "live.com" || dn == "live.in")
                    {
                        domainChart.Series["Live"]["DrawingStyle"] = "Cylinder";
                        domainChart.Series["Live"].IsValueShownAsLabel = true;
                        domainChart.Series["Live"].Points.AddXY("Live", Janitor.ListEmailsDomains(points.Rows, dn).Count);
                    }
                    else if (dn == "rediffmail.com")
                    {
                        domainChart.Series["Rediff"]["DrawingStyle"] = "Cylinder";
                        domainChart.Series["Rediff"].IsValueShownAsLabel = true;
                        domainChart.Series["Rediff"].Points.AddXY("Rediff", Janitor.ListEmailsDomains(points.Rows, dn).Count);
                    }
                    else if (dn == "hotmail.com")
                    {
                        domainChart.Series["HotMail"]["DrawingStyle"] = "Cylinder";
                        domainChart.Series["HotMail"].IsValueShownAsLabel = true;
                        domainChart.Series["HotMail"].Points.AddXY("HotMail", Janitor.ListEmailsDomains(points.Rows, dn).Count);
                    }
                    else
                    {
                        others = others + Janitor.ListEmailsDomains(points.Rows, dn).Count;
                    }

                }
                domainChart.Series["Others"]["DrawingStyle"] = "Cylinder";
                domainChart.Series["Others"].IsValueShownAsLabel = true;
                domainChart.Series["Others"].Points.AddXY("Others", others);
            }
        }

        #region Event Handlers
        /// <summary>
        /// FetchDomain must run before FillChart, because the chart is built from domainnames.
        /// </summary>
        private void DomainStats_Load(object sender, EventArgs e)
        {
            FetchDomain();
            RecolorItemsDomain();
            FillChart(_list);
        }

        /// <summary>
        /// The sublist starts as a deep copy of _list with Rows and Status emptied, which keeps its
        /// other data such as Header. Rows from each selected domain are appended in selection
        /// order, and an empty selection yields an empty list that btnCreateList_Click rejects.
        /// </summary>
        private void lvw_domains_SelectedIndexChanged(object sender, EventArgs e)
        {
            EmailList newlist = HCloner.DeepCopy(_list);
            newlist.Rows.Clear();
            newlist.Status.Clear();
            foreach (Int32 itemindex in lvw_domains.SelectedIndices)
            {
                foreach (List<string> row in Janitor.ListEmailsDomains(_list.Rows, lvw_domains.Items[itemindex].Name))
                    newlist.AddRow(row);
            }
            this.newlist = newlist;
            LoadEmails(newlist);
            
        }

        /// <summary>
        /// A new ListViewItem starts with one empty subitem. The stored subitems are appended and
        /// that empty first one is then removed, so the stored text becomes column one. Name is
        /// copied so the selection handler can look up the domain, and any exception leaves e.Item
        /// unset.
        /// </summary>
        private void lvw_domains_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                if (_Domains.Count > 0)
                {
                    e.Item = new ListViewItem();
                    foreach (ListViewItem.ListViewSubItem t in _Domains[e.ItemIndex].SubItems)
                        e.Item.SubItems.Add(t);
                    e.Item.SubItems.RemoveAt(0);
                    e.Item.Name = _Domains[e.ItemIndex].Name;
                    if (e.ItemIndex % 2 == 0)
                        e.Item.BackColor = Globals.GRID_BG_COLOR;
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the item in the same way as the domain list, copying only the stored subitems.
        /// </summary>
        private void lvw_emails_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                if (_Emails.Count > 0)
                {
                    e.Item = new ListViewItem();
                    foreach (ListViewItem.ListViewSubItem t in _Emails[e.ItemIndex].SubItems)
                        e.Item.SubItems.Add(t);
                    e.Item.SubItems.RemoveAt(0);
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Disposes designer components before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the designer layout. Both list views use VirtualMode with RetrieveVirtualItem
        /// wired, and the chart area is named "ChartArea1", which is the name FillChart looks up.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DomainStats));
            this.label1 = new Label();
            this.lvw_domains = new ListView();
            this.clmindex = new ColumnHeader();
            this.clmdomain = new ColumnHeader();
            this.clmcount = new ColumnHeader();
            this.lvw_emails = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.domainChart = new Chart();
            this.btnCreateList = new Button();
            this.btnCancel = new Button();
            this.label4 = new Label();
            ((ISupportInitialize)(this.domainChart)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Verdana", 14.25F, FontStyle.Bold);
            this.label1.Location = new Point(12, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(156, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Domain Stats";
            // 
            // lvw_domains
            // 
            this.lvw_domains.Columns.AddRange(new ColumnHeader[] {
            this.clmindex,
            this.clmdomain,
            this.clmcount});
            this.lvw_domains.Font = new Font("Verdana", 11.25F);
            this.lvw_domains.FullRowSelect = true;
            this.lvw_domains.GridLines = true;
            this.lvw_domains.HideSelection = false;
            this.lvw_domains.Location = new Point(12, 46);
            this.lvw_domains.Name = "lvw_domains";
            this.lvw_domains.Size = new Size(424, 172);
            this.lvw_domains.TabIndex = 9;
            this.lvw_domains.UseCompatibleStateImageBehavior = false;
            this.lvw_domains.View = View.Details;
            this.lvw_domains.VirtualMode = true;
            this.lvw_domains.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.lvw_domains_RetrieveVirtualItem);
            this.lvw_domains.SelectedIndexChanged += new EventHandler(this.lvw_domains_SelectedIndexChanged);
            // 
            // clmindex
            // 
            this.clmindex.Text = "#";
            // 
            // clmdomain
            // 
            this.clmdomain.Text = "Domains";
            this.clmdomain.Width = 150;
            // 
            // clmcount
            // 
            this.clmcount.Text = "Count";
            // 
            // lvw_emails
            // 
            this.lvw_emails.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvw_emails.Font = new Font("Verdana", 11.25F);
            this.lvw_emails.FullRowSelect = true;
            this.lvw_emails.GridLines = true;
            this.lvw_emails.HideSelection = false;
            this.lvw_emails.Location = new Point(442, 45);
            this.lvw_emails.Name = "lvw_emails";
            this.lvw_emails.Size = new Size(350, 308);
            this.lvw_emails.TabIndex = 10;
            this.lvw_emails.UseCompatibleStateImageBehavior = false;
            this.lvw_emails.View = View.Details;
            this.lvw_emails.VirtualMode = true;
            this.lvw_emails.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.lvw_emails_RetrieveVirtualItem);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "#";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Emails";
            // 
            // domainChart
            // 
            chartArea1.Name = "ChartArea1";
            this.domainChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            legend1.Title = "Domains";
            this.domainChart.Legends.Add(legend1);
            this.domainChart.Location = new Point(12, 237);
            this.domainChart.Name = "domainChart";
            this.domainChart.Size = new Size(424, 172);
            this.domainChart.TabIndex = 11;
            this.domainChart.Text = "Domain Chart";
            // 
            // btnCreateList
            // 
            this.btnCreateList.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCreateList.Location = new Point(500, 359);
            this.btnCreateList.Name = "btnCreateList";
            this.btnCreateList.Size = new Size(149, 50);
            this.btnCreateList.TabIndex = 0;
            this.btnCreateList.Text = "&Create Sub List";
            this.btnCreateList.UseVisualStyleBackColor = true;
            this.btnCreateList.Click += new EventHandler(this.btnCreateList_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new Point(666, 359);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(126, 50);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Verdana", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(13, 27);
            this.label4.Name = "label4";
            this.label4.Size = new Size(316, 14);
            this.label4.TabIndex = 29;
            this.label4.Text = "Gives you an overview of email domain statistics.";
            // 
            // DomainStats
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(804, 421);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreateList);
            this.Controls.Add(this.domainChart);
            this.Controls.Add(this.lvw_emails);
            this.Controls.Add(this.lvw_domains);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DomainStats";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Domain Stats";
            this.Load += new EventHandler(this.DomainStats_Load);
            ((ISupportInitialize)(this.domainChart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
