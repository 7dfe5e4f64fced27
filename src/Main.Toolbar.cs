using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using ActiveUp.Net.Mail;
using CsvHelper;
using CsvHelper.Configuration;
using Newtonsoft.Json;
using List_Janitor.Forms;
using Timer = System.Timers.Timer;

namespace List_Janitor
{
    public partial class Main : Form
    {
        /// <summary>
        /// Checks the first selected list with the clean-up options saved in Settings. The options
        /// are read at click time, so a change in Settings applies to the next check.
        /// </summary>
        private void tsCheck_Click(object sender, EventArgs e)
        {
            // Without a selection there is no index to look up, so the user is told to add a list.
            if (lvwListNames.SelectedItems.Count <= 0)
            {
                MessageBox.Show(_mainTerms.AddList.Value, _mainTerms.AddListTitle.Value, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            // The row index is used directly as an index into _lists, so the list view rows must
            // stay in the same order as _lists.
            var selected = lvwListNames.SelectedItems[0].Index;
            var data = _lists[selected];

            var options = new EmailList.MailCheckOptions()
            {
                Remove_Duplicates = Properties.Settings.Default.RemoveDuplicates,
                Remove_Invalid_Email = Properties.Settings.Default.RemoveInvalidEmails,
                Remove_Role_Spam = Properties.Settings.Default.RemoveRole,
                Remove_Spam_Traps = Properties.Settings.Default.RemoveSpam,
                Verify_Domains = Properties.Settings.Default.VerifyDomain,
                Verify_Emails = Properties.Settings.Default.VerifySMTP
            };
            // The dialog is kept in Globals.Status rather than in a local variable, so it stays
            // reachable while it is open.
            Globals.Status = new Status(data, options);

            // Only a finished check returns OK. Closing the dialog some other way leaves the
            // counts and the list view as they were.
            if (Globals.Status.ShowDialog(this) == DialogResult.OK)
            {
                //List status text update
                lblvalid.Text = data.Status.Where(x => x.Valid).ToList().Count.ToString();
                // Rows with Error set count as unknown, never as invalid, even though they are not
                // Valid.
                lblinvalid.Text = data.Status.Where(x => !x.Valid && !x.Error).ToList().Count.ToString();
                lblunknown.Text = data.Status.Where(x => x.Error).ToList().Count.ToString();
                ShowListData(data);
            }
        }

        private void tsEmailCheck_Click(object sender, EventArgs e)
        {
            var options = new ListOptions();
            options.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            options.Dispose();
        }

        private void tsSettings_Click(object sender, EventArgs e)
        {
            var options = new Settings();
            options.ShowDialog(this);
        }

        private void listOfDuplicatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Elite version offers the upgrade page instead of the feature. Answering No does
            // nothing.
            if (Globals.Version == Globals.AppVer.Elite)
            {
                if (MessageBox.Show(_mainTerms.UpgradePro.Value, _mainTerms.UpgradeProTitle.Value, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Process.Start(new ProcessStartInfo("http://store.example/upgrade"));
            }
            else
            {
                ShowDuplicates();
            }
        }

        private void subListByCountToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Globals.Version == Globals.AppVer.Elite)
            {
                if (MessageBox.Show(_mainTerms.UpgradePro.Value, _mainTerms.UpgradeProTitle.Value, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Process.Start(new ProcessStartInfo("http://store.example/upgrade"));
            }
            else
            {
                SubListByCount();
            }
        }

        private void tsDomainStats_Click(object sender, EventArgs e)
        {
            if (Globals.Version == Globals.AppVer.Elite)
            {
                if (MessageBox.Show("Upgrade to pro to avail this feature. Would you like to upgrade to Pro Version?", "Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Process.Start(new ProcessStartInfo("http://store.example/upgrade"));
            }
            else
            {

                // DomainStats runs off the UI thread, so the window stays responsive. Anything it
                // does to controls has to be marshalled back to the UI thread.
                var thread = new Thread(DomainStats);
                thread.Start();
            }
        }

        private void subListForDomainToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Globals.Version == Globals.AppVer.Elite)
            {
                if (MessageBox.Show("Upgrade to pro to avail this feature. Would you like to upgrade to Pro Version?", "Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Process.Start(new ProcessStartInfo("http://store.example/upgrade"));
            }
            else
            {
                ShowSubDomainList();
            }
        }

        private void listForCountryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Globals.Version == Globals.AppVer.Elite)
            {
                if (MessageBox.Show("Upgrade to pro to avail this feature. Would you like to upgrade to Pro Version?", "Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Process.Start(new ProcessStartInfo("http://store.example/upgrade"));
            }
            else
            {

                SubListByColumn();
            }
        }

        private void mergeListsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MergeList();
        }

        private void subtractListsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SubtractList();
        }

        private void findAddressesNotInSecondListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FindEmailsNotInSecondList();
        }

        private void findCommonAddressesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FindCommonEmails();
        }
    }
}
