/*
 * Drives the main form's virtual-mode email grid and its list picker. Selecting a list name fills
 * the column combo and three count labels, then calls ShowListData. ShowListData rebuilds the
 * columns, points the shared _curList at the list and sets VirtualListSize. The ListView then asks
 * lvwEmails_RetrieveVirtualItem for each visible row, which reads _curList's row and status at the
 * same index. Other handlers confirm exit, open the options dialog, delete a list and save the
 * window size and state on close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace List_Janitor
{
    public partial class Main : Form
    {
        /// <summary>
        /// Builds each row on demand in the column order MakeHeader creates: a one-based number
        /// (ItemIndex 0 shows "1"), the first field, the status text, then the remaining fields.
        /// Any exception is swallowed, which leaves e.Item unset.
        /// </summary>
        private void lvwEmails_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                // An empty list produces no item at all.
                if (_curList.Rows.Count > 0)
                {
                    List<string> data = _curList.Rows[e.ItemIndex];
                    EmailList.CheckResult.CheckStatus status = _curList.Status[e.ItemIndex].GetStatus();

                    // Invalid and Error statuses get the server response appended, giving text
                    // such as "Invalid : " followed by the response.
                    string statusString = status.ToString();
                    if(status == EmailList.CheckResult.CheckStatus.Invalid)
                    {
                        statusString += " : " + _curList.Status[e.ItemIndex].ServerResponse;
                    }

                    if (status == EmailList.CheckResult.CheckStatus.Error)
                    {
                        statusString += " : " + _curList.Status[e.ItemIndex].ServerResponse;
                    }

                    ListViewItem lvi = new ListViewItem((e.ItemIndex+1).ToString());
                    lvi.SubItems.Add(data[0]);
                    lvi.SubItems.Add(statusString);
                    for (int i = 1; i <= data.Count - 1; i++)
                    {
                        lvi.SubItems.Add(data[i]);
                    }

                    // Even indexes get the alternate background, so displayed rows 1, 3, 5 and so
                    // on are shaded.
                    if (e.ItemIndex % 2 == 0)
                    {
                        lvi.BackColor = Globals.GRID_BG_COLOR;
                    }
                    // Any other status keeps the default fore color.
                    if (status == EmailList.CheckResult.CheckStatus.Valid)
                    {
                        lvi.ForeColor = Globals.GRID_VERIFIED_FORCOLOR;
                    }
                    else if (status == EmailList.CheckResult.CheckStatus.Error)
                    {
                        lvi.ForeColor = Globals.GRID_ERROR_FORCOLOR;
                    }
                    else if (status == EmailList.CheckResult.CheckStatus.Invalid)
                    {
                        lvi.ForeColor = Globals.GRID_REJECTED_FORCOLOR;
                    }

                    e.Item = lvi;
                }
            }
            catch { }
        }

        private void ShowListData(EmailList list)
        {
            // Old columns are cleared first so headers from the previous list do not pile up.
            lvwEmails.Columns.Clear();
            MakeHeader(list);
            // _curList must be assigned before VirtualListSize changes, so that rows requested
            // after the resize read the new list.
            _curList = list;
            lvwEmails.VirtualListSize = _curList.Rows.Count;
            lvwEmails.Refresh();
        }

        /// <summary>
        /// Applies the same even-index shading as lvwEmails_RetrieveVirtualItem to the items
        /// reachable through Items.
        /// </summary>
        private void RecolorItems()
        {
            if (lvwEmails.Items.Count > 0)
            {
                for (int index = 0; index <= lvwEmails.Items.Count - 1; index++)
                {
                    if (index % 2 == 0)
                    {
                        lvwEmails.Items[index].BackColor = Globals.GRID_BG_COLOR;
                    }
                }
            }
        }

        /// <summary>
        /// Columns are "#", the first header, "Status", then the other headers at width 150.
        /// Header[0] must exist.
        /// </summary>
        private void MakeHeader(EmailList list)
        {
            lvwEmails.Columns.Add("#", 40);
            lvwEmails.Columns.Add(list.Header[0], 300);
            lvwEmails.Columns.Add("Status", 300);
            
            for (int i = 1; i <= list.Header.Count - 1; i++)
            {
                lvwEmails.Columns.Add(list.Header[i], 150);
            }
        }

        private void tsExit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(_mainTerms.Exit.Value, _mainTerms.ExitTitle.Value, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
            {
                Application.Exit();
            }
        }

        private void lvwListNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbSelectCol.Items.Clear();

            if (lvwListNames.SelectedItems.Count > 0)
            {
                // The list index comes from the item's Tag, not from its position.
                int curList = Convert.ToInt32(lvwListNames.SelectedItems[0].Tag);

                foreach (string col in _lists[curList].Header)
                {
                    cmbSelectCol.Items.Add(col);
                }

                // Counts come from the status flags: invalid means neither valid nor error, valid
                // means valid and checked, and unknown means error and checked.
                lblinvalid.Text = _lists[curList].Status.Where(x => x.Valid == false && x.Error == false).ToList().Count.ToString();
                lblvalid.Text = _lists[curList].Status.Where(x => x.Valid == true && x.Unchecked == false).ToList().Count.ToString();
                lblunknown.Text = _lists[curList].Status.Where(x => x.Error == true && x.Unchecked == false).ToList().Count.ToString();

                ShowListData(_lists[curList]);

                // Items[0] needs the selected list to have at least one header.
                cmbSelectCol.SelectedItem = cmbSelectCol.Items[0];
            }
        }

        private void tsListOptions_Click(object sender, EventArgs e)
        {
            ListOptions lstOpts = new ListOptions();
            lstOpts.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            lstOpts.Dispose();
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The size is stored only in the Normal state, so maximized dimensions never replace
            // the restore size. A minimized window stores nothing new, but the settings are still
            // saved.
            if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.MainHeight = this.Height;
                Properties.Settings.Default.MainWidth = this.Width;
                Properties.Settings.Default.MainWindowState = "Normal";
            }
            else if (WindowState == FormWindowState.Maximized)
            {
                Properties.Settings.Default.MainWindowState = "Maximized";
            }
            Properties.Settings.Default.Save();
        }

        private void tsDeleteList_Click(object sender, EventArgs e)
        {
            if (lvwListNames.SelectedItems.Count > 0)
            {
                // Here the list to remove is found by the item's position in lvwListNames.
                int curList = lvwListNames.SelectedItems[0].Index;
                if (MessageBox.Show(_mainTerms.Delete.Value, _mainTerms.DeleteTitle.Value, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _lists.RemoveAt(curList);

                    ShowLists();

                    // After the deletion the first remaining list is shown. If no list remains,
                    // the grid keeps its previous contents.
                    if(_lists.Count > 0)
                    {
                        ShowListData(_lists[0]);
                    }
                }
            }
        }
    }
}
