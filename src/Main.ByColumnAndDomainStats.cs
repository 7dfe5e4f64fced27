/*
 * Two list-menu actions each open a modal dialog that builds a new list and, on OK, append it to
 * the shared _lists collection when it has rows, then refresh the display with ShowLists. Column
 * sub-listing needs at least one loaded list; domain stats works on the list selected in
 * lvwListNames. Each dialog instance is kept in Globals.
 */
using System;
using System.Windows.Forms;

using CsvHelper;
using Newtonsoft.Json.Linq;


namespace List_Janitor
{
    public partial class Main : Form
    {
        #region Methods
        #region ListMenu

        private void SubListByColumn()
        {
            if (_lists.Count > 0)
            {
                Globals.SubListByColumn = new SubListByColumn(_lists);
                if (Globals.SubListByColumn.ShowDialog() == DialogResult.OK)
                {
                    if (Globals.SubListByColumn.newlist.Rows.Count > 0)
                    {
                        // An empty result is not added; the user gets a warning instead.
                        _lists.Add(Globals.SubListByColumn.newlist);
                    }
                    else
                    {
                        MessageBox.Show(_mainTerms.CommonEmails.Value, _mainTerms.CommonEmailsTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    // Runs on every OK, even when nothing was added.
                    ShowLists();
                }
            }
            else
            {
                MessageBox.Show(_mainTerms.AddList.Value, _mainTerms.AddListTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void DomainStats()
        {
            // When called off the UI thread, the method reposts itself asynchronously to the
            // form's thread and returns, because the list view and dialog belong to that thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(DomainStats));
                return;
            }

            if (lvwListNames.SelectedItems.Count > 0)
            {
                // Only the first selected item is used; its Tag is read as the index of its list
                // in _lists.
                int id = Convert.ToInt32(lvwListNames.SelectedItems[0].Tag);

                Globals.DomainStats = new DomainStats(_lists[id]);
                if (Globals.DomainStats.ShowDialog() == DialogResult.OK)
                {
                    if (Globals.DomainStats.newlist.Rows.Count > 0)
                    {
                        _lists.Add(Globals.DomainStats.newlist);
                    }
                    else
                    {
                        MessageBox.Show(_mainTerms.CommonEmails.Value, _mainTerms.CommonEmailsTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    ShowLists();
                }
            }
            else
            {
                MessageBox.Show(_mainTerms.SelectList.Value, _mainTerms.SelectListTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion
        #endregion
    }
}
