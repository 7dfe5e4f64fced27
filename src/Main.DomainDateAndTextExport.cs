/*
 * Handles main-form menu actions that derive new email lists and write them out. Two dialogs build
 * a sub-list from the loaded lists, one by domain and one by date range. Either derived list is
 * appended to the shared _lists collection, and the view is redrawn through ShowLists. The text
 * export filters the selected list by each row's verification flags. It finds that list through
 * the index kept in the list view item's Tag and writes one value per line to a file the user
 * picks.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

using Newtonsoft.Json;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;

namespace List_Janitor
{
    public partial class Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Needs at least one loaded list. The dialog is kept in Globals so its newlist can be read
        /// after it closes.
        /// </summary>
        private void ShowSubDomainList()
        {
            if (_lists.Count > 0)
            {
                Globals.DomainSubList = new DomainSubList(_lists);
                if (Globals.DomainSubList.ShowDialog() == DialogResult.OK)
                {
                    // An empty result is not added and the error message appears instead, yet
                    // ShowLists still runs, so the view is redrawn either way.
                    if (Globals.DomainSubList.newlist.Rows.Count > 0)
                    {
                        _lists.Add(Globals.DomainSubList.newlist);
                    }
                    else
                    {
                        MessageBox.Show(_mainTerms.CommonEmails.Value, _mainTerms.CommonEmailsTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    ShowLists();
                }
            }
            else
            {
                MessageBox.Show(_mainTerms.AddList.Value, _mainTerms.AddListTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ListByDateRange()
        {
            // Unlike the domain path, this gate tests for a selected list name, while showing the
            // same add-list message when none is selected.
            if (lvwListNames.SelectedItems.Count > 0)
            {
                Globals.DateRangeList = new DateRangeList(_lists);
                if (Globals.DateRangeList.ShowDialog() == DialogResult.OK)
                {
                    if (Globals.DateRangeList.newlist.Rows.Count > 0)
                    {
                        _lists.Add(Globals.DateRangeList.newlist);
                    }
                    else
                    {


                        MessageBox.Show(_mainTerms.CommonEmails.Value, _mainTerms.CommonEmailsTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    ShowLists();
                }

            }
            else
                MessageBox.Show(_mainTerms.AddList.Value, _mainTerms.AddListTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void filterByDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Elite builds get a Yes/No prompt instead of the feature. Yes opens the upgrade page
            // in the default browser, and either answer returns without filtering.
            if (Globals.Version == Globals.AppVer.Elite)
            {
                var result = MessageBox.Show("Upgrade to pro to avail this feature. Would you like to upgrade to Pro Version?", "Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                    Process.Start(new System.Diagnostics.ProcessStartInfo("http://upgrade-portal.example/pro"));
                return;
            }
            ListByDateRange();
        }

        private void Main_Resize(object sender, EventArgs e)
        {
            // Refits the email view's columns to the new form size.
            AdjustViewColumns(lvwEmails);
        }

        private void tsHelp_Click(object sender, EventArgs e)
        {
            var about = new About();
            about.ShowDialog();
        }

        private void tsRemoveRole_Click(object sender, EventArgs e)
        {

        }

        private void ExportTxt(EmailList.ExportStatus Result)
        {
            // Nothing happens unless a list exists and one is selected in the list view.
            if (_lists != null && _lists.Count > 0 && lvwListNames.SelectedItems.Count > 0)
            {
                EmailList newlist = new EmailList();
                // The Tag holds the list's position in _lists.
                int listid = Convert.ToInt32(lvwListNames.SelectedItems[0].Tag);
                var list = _lists[listid];
                int count = list.Rows.Count;
                // status is shared across iterations and reassigned only in the three status
                // modes. For Entire it stays false, so each row is added once by its own branch,
                // and any other mode adds nothing.
                bool status = false;
                for (var i = 0; i < count; i++)
                {
                    if (Result == EmailList.ExportStatus.Verified)
                    {
                        // Unchecked rows are left out of every status mode, e.g. a row with Valid
                        // true and Unchecked true is not exported as verified.
                        status = list.Status[i].Valid && !list.Status[i].Unchecked;
                    }
                    else if (Result == EmailList.ExportStatus.Rejected)
                    {
                        status = !list.Status[i].Valid && !list.Status[i].Unchecked;
                    }
                    else if (Result == EmailList.ExportStatus.Error)
                    {
                        // Error mode tests the Error flag rather than Valid, so one row can
                        // qualify as both rejected and error.
                        status = list.Status[i].Error && !list.Status[i].Unchecked;
                    }
                    else if (Result == EmailList.ExportStatus.Entire)
                    {
                        newlist.AddRow(list.Rows[i]);
                    }
                    if (status)
                    {
                        newlist.AddRow(list.Rows[i]);
                    }
                }

                if (newlist.Rows.Count > 0)
                {
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.Title = "Save Cleaned Emails";
                    saveFileDialog1.Filter = "Text File (*.txt)|*.txt";
                    saveFileDialog1.DefaultExt = "*.txt";
                    if (saveFileDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        string fileName = saveFileDialog1.FileName;
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < newlist.Rows.Count; i++)
                        {
                            // Each cell goes on its own line, so a row with two cells yields two
                            // lines.
                            foreach (string cell in newlist.Rows[i])
                            {
                                sb.Append(cell + Environment.NewLine);
                            }
                        }
                        // WriteAllText replaces any existing file at that path.
                        System.IO.File.WriteAllText(fileName, sb.ToString());
                    }
                }
                else
                {
                    // Shown whenever the chosen mode leaves no rows, not only for the verified
                    // mode.
                    MessageBox.Show(_mainTerms.NoEmailVeriFied.Value, _mainTerms.NoEmailVeriFiedTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
