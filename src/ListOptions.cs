/*
 * Shows a fixed dialog of six checkboxes that mirror boolean application settings for list
 * checking. The constructor loads localized terms, builds the controls, then replaces their
 * designer text with those terms. The Load event copies the stored settings into the checkboxes,
 * and the OK handler writes them back, persists them, confirms and closes. Cancel closes through
 * the form's CancelButton without saving anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using List_Janitor.Properties;

namespace List_Janitor
{
    public class ListOptions : Form
    {
        /// <summary>
        /// Typed as dynamic, so each key lookup is resolved at runtime and a mistyped key is not
        /// caught at compile time.
        /// </summary>
        dynamic _ListOptionsTerms;

        private IContainer components = null;
        private Label label1;
        private GroupBox groupBox1;
        private CheckBox varifySMTP;
        private CheckBox varifyDomain;
        private CheckBox removeInvalidEmails;
        private CheckBox removeSpam;
        private CheckBox removeRole;
        private CheckBox removeDuplicates;
        private Button btnClose;
        private Button btnSave;
        private Label lblDesc;

        public ListOptions()
        {
            _ListOptionsTerms = Globals.Language.Terms.ListOptions;
            InitializeComponent();
            // Must follow InitializeComponent, because the controls it sets text on are created
            // there; otherwise the fields would still be null.
            LocalizeInterface();
        }

        private void LocalizeInterface()
        {
            label1.Text = _ListOptionsTerms["label1.Text"].Value;
            lblDesc.Text = _ListOptionsTerms["lblDesc.Text"].Value;
            groupBox1.Text = _ListOptionsTerms["groupBox1.Text"].Value;
            removeDuplicates.Text = _ListOptionsTerms["removeDuplicates.Text"].Value;
            removeRole.Text = _ListOptionsTerms["removeRole.Text"].Value;
            removeSpam.Text = _ListOptionsTerms["removeSpam.Text"].Value;
            removeInvalidEmails.Text = _ListOptionsTerms["removeInvalidEmails.Text"].Value;
            varifyDomain.Text = _ListOptionsTerms["varifyDomain.Text"].Value;
            varifySMTP.Text = _ListOptionsTerms["varifySMTP.Text"].Value;
        }
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

       

        /// <summary>
        /// Runs each time the form loads, before it is shown, so the checkboxes start from the
        /// currently stored values rather than designer defaults.
        /// </summary>
        private void ListOptions_Load(object sender, EventArgs e)
        {
            removeDuplicates.Checked = Settings.Default.RemoveDuplicates ;
            removeInvalidEmails.Checked = Settings.Default.RemoveInvalidEmails;
            removeRole.Checked = Settings.Default.RemoveRole;
            removeSpam.Checked = Settings.Default.RemoveSpam ;
            varifyDomain.Checked = Settings.Default.VerifyDomain;
            varifySMTP.Checked = Settings.Default.VerifySMTP ;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Copies every checkbox into Settings.Default, then calls Save so the values outlast the
        /// session; without Save they would last only in memory.
        /// </summary>
        private void btnSave_Click_1(object sender, EventArgs e)
        {
            Settings.Default.RemoveDuplicates = removeDuplicates.Checked;
            Settings.Default.RemoveInvalidEmails = removeInvalidEmails.Checked;
            Settings.Default.RemoveRole = removeRole.Checked;
            Settings.Default.RemoveSpam = removeSpam.Checked;
            Settings.Default.VerifyDomain = varifyDomain.Checked;
            Settings.Default.VerifySMTP = varifySMTP.Checked;
            Settings.Default.Save();
            MessageBox.Show("Setting Saved", "Save", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }

        /// <summary>
        /// The child controls are disposed by base.Dispose along with the form.
        /// </summary>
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ListOptions));
            this.label1 = new Label();
            this.groupBox1 = new GroupBox();
            this.varifySMTP = new CheckBox();
            this.varifyDomain = new CheckBox();
            this.removeInvalidEmails = new CheckBox();
            this.removeSpam = new CheckBox();
            this.removeRole = new CheckBox();
            this.removeDuplicates = new CheckBox();
            this.btnClose = new Button();
            this.btnSave = new Button();
            this.lblDesc = new Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Verdana", 14.25F, FontStyle.Bold);
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(245, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "List Checking Options";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.varifySMTP);
            this.groupBox1.Controls.Add(this.varifyDomain);
            this.groupBox1.Controls.Add(this.removeInvalidEmails);
            this.groupBox1.Controls.Add(this.removeSpam);
            this.groupBox1.Controls.Add(this.removeRole);
            this.groupBox1.Controls.Add(this.removeDuplicates);
            this.groupBox1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new Point(16, 86);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(776, 277);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Options";
            // 
            // varifySMTP
            // 
            this.varifySMTP.AutoSize = true;
            this.varifySMTP.Location = new Point(35, 183);
            this.varifySMTP.Name = "varifySMTP";
            this.varifySMTP.Size = new Size(235, 20);
            this.varifySMTP.TabIndex = 5;
            this.varifySMTP.Text = "Verify Each &Email Address (SMTP)";
            this.varifySMTP.UseVisualStyleBackColor = true;
            // 
            // varifyDomain
            // 
            this.varifyDomain.AutoSize = true;
            this.varifyDomain.Location = new Point(35, 154);
            this.varifyDomain.Name = "varifyDomain";
            this.varifyDomain.Size = new Size(118, 20);
            this.varifyDomain.TabIndex = 4;
            this.varifyDomain.Text = "Verify &Domains";
            this.varifyDomain.UseVisualStyleBackColor = true;
            // 
            // removeInvalidEmails
            // 
            this.removeInvalidEmails.AutoSize = true;
            this.removeInvalidEmails.Location = new Point(35, 125);
            this.removeInvalidEmails.Name = "removeInvalidEmails";
            this.removeInvalidEmails.Size = new Size(165, 20);
            this.removeInvalidEmails.TabIndex = 3;
            this.removeInvalidEmails.Text = "Remove &Invalid Emails";
            this.removeInvalidEmails.UseVisualStyleBackColor = true;
            // 
            // removeSpam
            // 
            this.removeSpam.AutoSize = true;
            this.removeSpam.Location = new Point(35, 94);
            this.removeSpam.Name = "removeSpam";
            this.removeSpam.Size = new Size(157, 20);
            this.removeSpam.TabIndex = 2;
            this.removeSpam.Text = "Remove &Spam Traps";
            this.removeSpam.UseVisualStyleBackColor = true;
            // 
            // removeRole
            // 
            this.removeRole.AutoSize = true;
            this.removeRole.Location = new Point(35, 64);
            this.removeRole.Name = "removeRole";
            this.removeRole.Size = new Size(231, 20);
            this.removeRole.TabIndex = 1;
            this.removeRole.Text = "Remove &Role && Spam Addresses";
            this.removeRole.UseVisualStyleBackColor = true;
            // 
            // removeDuplicates
            // 
            this.removeDuplicates.AutoSize = true;
            this.removeDuplicates.Location = new Point(35, 35);
            this.removeDuplicates.Name = "removeDuplicates";
            this.removeDuplicates.Size = new Size(146, 20);
            this.removeDuplicates.TabIndex = 0;
            this.removeDuplicates.Text = "Remove &Duplicates";
            this.removeDuplicates.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new Point(662, 369);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(130, 50);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "&Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new Point(516, 369);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(130, 50);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "&OK";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click_1);
            // 
            // lblDesc
            // 
            this.lblDesc.Font = new Font("Verdana", 9.75F);
            this.lblDesc.Location = new Point(13, 38);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new Size(771, 45);
            this.lblDesc.TabIndex = 10;
            this.lblDesc.Text = "Select which checks you want to run on the emails. You can remove the checkbox from the options you don't want to run. For best results we recommend you use all.";
            // 
            // ListOptions
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(804, 428);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListOptions";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "List Checking Options";
            this.Load += new EventHandler(this.ListOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
