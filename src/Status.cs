/*
 * A progress window that runs a clean of an email list on a background thread and shows an overall
 * bar and a per-row bar. Status_Load starts the worker, which subscribes to the list's Finished
 * event and calls Clean with the chosen options. The four Set methods may be called from any
 * thread; each reposts itself to the UI thread. The form closes with an OK result when overall
 * progress reaches 100, row progress reaches the row count, or Finished fires. Any other close
 * unsubscribes, aborts the worker and sets IsClosed.
 */
namespace List_Janitor
{
    using Microsoft.CSharp.RuntimeBinder;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public class Status : Form
    {
        private IContainer components;
        /// <summary>
        /// Looked up at runtime and indexed by control-name keys; each entry's Value holds that
        /// control's displayed text.
        /// </summary>
        private dynamic _StatusTerms;
        public EmailList _list;
        public EmailList.MailCheckOptions _mailops;
        private Button button1;
        private GroupBox groupBox1;
        private Label curStatus;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label lblListname;
        private Label lblpercent;
        private Label mainprogress;
        private ProgressBar overallProgress;
        private ProgressBar progressBar;
        private Thread thread;
        /// <summary>
        /// Set only when the form closes without an OK result, meaning the user stopped the check
        /// early.
        /// </summary>
        public bool IsClosed;

        public Status()
        {
            this._StatusTerms = Globals.Language.Terms.Status;
            this.InitializeComponent();
        }

        private void LocalizeInterface()
        {
            this.label3.Text = this._StatusTerms["label3.Text"].Value;
            this.label4.Text = this._StatusTerms["label4.Text"].Value;
            this.groupBox1.Text = this._StatusTerms["groupBox1.Text"].Value;
            this.label5.Text = this._StatusTerms["label5.Text"].Value;
            this.label1.Text = this._StatusTerms["label1.Text"].Value;
            this.lblpercent.Text = this._StatusTerms["lblpercent.Text"].Value;
            this.mainprogress.Text = this._StatusTerms["mainprogress.Text"].Value;
            this.label2.Text = this._StatusTerms["label2.Text"].Value;
            this.curStatus.Text = this._StatusTerms["curStatus.Text"].Value;
        }

        /// <summary>
        /// The constructor to use when running a check, because Status_Load reads _list. Localizing
        /// after InitializeComponent replaces the designer's default texts.
        /// </summary>
        public Status(EmailList list, EmailList.MailCheckOptions mailops)
        {
            this._StatusTerms = Globals.Language.Terms.Status;
            this.InitializeComponent();
            this._list = list;
            this._mailops = mailops;
            this.lblListname.Text = this._list.Name;
            this.LocalizeInterface();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Status_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only the completion paths set OK, so the Close button or the title bar counts as a
            // cancel.
            if (base.DialogResult != DialogResult.OK)
            {
                this._list.Finished -= new Action(this._list_Finished);
                this.thread.Abort();
                this.IsClosed = true;
            }
        }

        private void _list_Finished()
        {
            // Finished is raised on the worker thread. BeginInvoke queues this same method on the
            // UI thread, where InvokeRequired is false.
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new Action(this._list_Finished), new object[0]);
            }
            else
            {
                this._list.Finished -= new Action(this._list_Finished);
                // With OK set, Status_FormClosed skips the abort, since the worker has already
                // finished.
                base.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Status));
            this.overallProgress = new ProgressBar();
            this.label1 = new Label();
            this.label2 = new Label();
            this.progressBar = new ProgressBar();
            this.curStatus = new Label();
            this.mainprogress = new Label();
            this.button1 = new Button();
            this.lblpercent = new Label();
            this.label3 = new Label();
            this.groupBox1 = new GroupBox();
            this.lblListname = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.overallProgress.Location = new Point(26, 77);
            this.overallProgress.Name = "overallProgress";
            this.overallProgress.Size = new Size(489, 23);
            this.overallProgress.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(23, 57);
            this.label1.Name = "label1";
            this.label1.Size = new Size(124, 18);
            this.label1.TabIndex = 1;
            this.label1.Text = "Total Progress";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(23, 136);
            this.label2.Name = "label2";
            this.label2.Size = new Size(144, 18);
            this.label2.TabIndex = 3;
            this.label2.Text = "Current Progress";
            this.progressBar.Location = new Point(26, 158);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(489, 23);
            this.progressBar.TabIndex = 2;
            this.curStatus.AutoSize = true;
            this.curStatus.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.curStatus.Location = new Point(23, 184);
            this.curStatus.Name = "curStatus";
            this.curStatus.Size = new Size(61, 18);
            this.curStatus.TabIndex = 4;
            this.curStatus.Text = "Status";
            this.mainprogress.AutoSize = true;
            this.mainprogress.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.mainprogress.Location = new Point(23, 103);
            this.mainprogress.Name = "mainprogress";
            this.mainprogress.Size = new Size(61, 18);
            this.mainprogress.TabIndex = 5;
            this.mainprogress.Text = "Status";
            this.button1.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button1.Location = new Point(547, 158);
            this.button1.Name = "button1";
            this.button1.Size = new Size(125, 56);
            this.button1.TabIndex = 0;
            this.button1.Text = "&Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.lblpercent.AutoSize = true;
            this.lblpercent.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblpercent.Location = new Point(145, 56);
            this.lblpercent.Name = "lblpercent";
            this.lblpercent.Size = new Size(69, 18);
            this.lblpercent.TabIndex = 7;
            this.lblpercent.Text = "percent";
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Verdana", 14.25f, FontStyle.Bold);
            this.label3.Location = new Point(16, 8);
            this.label3.Name = "label3";
            this.label3.Size = new Size(208, 23);
            this.label3.TabIndex = 8;
            this.label3.Text = "Checking Emails...";
            this.groupBox1.Controls.Add(this.lblListname);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.mainprogress);
            this.groupBox1.Controls.Add(this.overallProgress);
            this.groupBox1.Controls.Add(this.progressBar);
            this.groupBox1.Controls.Add(this.lblpercent);
            this.groupBox1.Controls.Add(this.curStatus);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.groupBox1.Location = new Point(20, 58);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(688, 229);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Email Checking in Progress";
            this.lblListname.AutoSize = true;
            this.lblListname.Font = new Font("Verdana", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblListname.Location = new Point(127, 25);
            this.lblListname.Name = "lblListname";
            this.lblListname.Size = new Size(0, 18);
            this.lblListname.TabIndex = 9;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(23, 25);
            this.label5.Name = "label5";
            this.label5.Size = new Size(98, 18);
            this.label5.TabIndex = 8;
            this.label5.Text = "List Name:";
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label4.Location = new Point(17, 34);
            this.label4.Name = "label4";
            this.label4.Size = new Size(342, 14);
            this.label4.TabIndex = 29;
            this.label4.Text = "Gives you an overview of the email checking process.";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(720, 299);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Status";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Checking Emails";
            base.Load += new EventHandler(this.Status_Load);
            base.FormClosed += new FormClosedEventHandler(this.Status_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void SetMainProgress(int done)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new Action<int>(this.SetMainProgress), new object[] { done });
            }
            else
            {
                // The bar keeps the default Maximum of 100, so done is a percentage. For example,
                // 37 shows "37%".
                this.overallProgress.Value = done;
                this.lblpercent.Text = done + "%";
                if (done >= 100)
                {
                    base.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        public void SetMainText(string text)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new Action<string>(this.SetMainText), new object[] { text });
            }
            else
            {
                this.mainprogress.Text = text;
            }
        }

        public void SetProgress(int done)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new Action<int>(this.SetProgress), new object[] { done });
            }
            else
            {
                // Values outside 0 to Rows.Count are dropped silently. The completion check below
                // still runs.
                try
                {
                    this.progressBar.Value = done;
                }
                catch
                {
                }
                // For example, with 250 rows a call with 250 closes the form with OK.
                if (done >= this._list.Rows.Count)
                {
                    base.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        public void SetText(string text)
        {
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new Action<string>(this.SetText), new object[] { text });
            }
            else
            {
                this.curStatus.Text = text;
            }
        }

        private void Status_Load(object sender, EventArgs e)
        {
            // Matching the row count lets callers pass the number of rows processed.
            this.progressBar.Maximum = this._list.Rows.Count;
            Action work = delegate
                {
                    // Subscribing before Clean runs ensures that a Finished raised by Clean
                    // reaches the handler.
                    this._list.Finished += new Action(this._list_Finished);
                    this._list.Clean(this._mailops);
                };
            // Kept in a field so Status_FormClosed can abort it on cancel.
            this.thread = new Thread(new ThreadStart(work.Invoke));
            this.thread.Start();
        }
    }
}
