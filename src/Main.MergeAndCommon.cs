/*
 * Two handlers open a NewListDialog over the loaded lists, one in merge mode and one in
 * find-common mode, and add the dialog's new list to _lists before calling ShowLists. Each runs
 * only when lvwListNames holds at least one item. Otherwise it shows the AddList error.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using static List_Janitor.EmailList;

namespace List_Janitor
{
    public partial class Main : Form
    {
        private void MergeList()
        {
            // The guard checks the list view's item count, not _lists itself.
            if (lvwListNames.Items.Count > 0)
            {
                Globals.NewListDialog = new NewListDialog(_lists, SubListType.Merge, "Merge List");
                if (Globals.NewListDialog.ShowDialog() == DialogResult.OK)
                {
                    // The merged list is added even when it has no rows, unlike in
                    // FindCommonEmails.
                    _lists.Add(Globals.NewListDialog.newlist);
                    ShowLists();
                }
            }
            else
                MessageBox.Show(_mainTerms.AddList.Value, _mainTerms.AddListTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void FindCommonEmails()
        {
            if (lvwListNames.Items.Count > 0)
            {
                Globals.NewListDialog = new NewListDialog(_lists, SubListType.FindCommon, "Find Common Emails");
                if (Globals.NewListDialog.ShowDialog() == DialogResult.OK)
                {
                    // An empty result is reported through NoCommonMails and not added, but
                    // ShowLists still runs after either branch.
                    if (Globals.NewListDialog.newlist.Rows.Count > 0)
                    {
                        _lists.Add(Globals.NewListDialog.newlist);
                    }
                    else
                    {
                        MessageBox.Show(_mainTerms.NoCommonMails.Value, _mainTerms.NoCommonMailsTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    ShowLists();
                }
            }
            else
                MessageBox.Show(_mainTerms.AddList.Value, _mainTerms.AddListTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
