/*
 * Builds new email lists from the loaded ones through a NewListDialog, in two variants that differ
 * only in the sub-list type and caption they pass. Each variant opens the dialog modally and
 * stores it in Globals.NewListDialog. On OK, it appends the dialog's newlist to _lists when that
 * list has rows, then calls ShowLists.
 */
using ActiveUp.Net.Mail;
using CsvHelper;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace List_Janitor
{
    public partial class Main : Form
    {
        private void FindEmailsNotInSecondList()
        {
            // The dialog needs lists to choose from, so nothing opens while lvwListNames shows no
            // list.
            if (lvwListNames.Items.Count > 0)
            {
                Globals.NewListDialog = new NewListDialog(_lists, EmailList.SubListType.FindMailsNotinSecond, "Emails Not In Second List");
                if (Globals.NewListDialog.ShowDialog() == DialogResult.OK)
                {
                    // A result with zero rows is dropped and only a message is shown.
                    if (Globals.NewListDialog.newlist.Rows.Count > 0)
                    {
                        _lists.Add(Globals.NewListDialog.newlist);
                    }
                    else
                    {
                        MessageBox.Show(_mainTerms.CommonEmails.Value, _mainTerms.CommonEmailsTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    // This refresh runs after every OK, even when nothing was added.
                    ShowLists();
                }
            }
            else
            {
                MessageBox.Show(_mainTerms.AddList.Value, _mainTerms.AddListTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void SubtractList()
        {
            if (lvwListNames.Items.Count > 0)
            {
                // Same flow as FindEmailsNotInSecondList, but it passes the Subtract sub-list
                // type.
                Globals.NewListDialog = new NewListDialog(_lists, EmailList.SubListType.Subtract, "Subtract List");
                if (Globals.NewListDialog.ShowDialog() == DialogResult.OK)
                {
                    if (Globals.NewListDialog.newlist.Rows.Count > 0)
                    {
                        _lists.Add(Globals.NewListDialog.newlist);
                    }
                    else
                    {
                        MessageBox.Show(_mainTerms.CommonEmails.Value, _mainTerms.CommonEmailsTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    ShowLists();
                }
            }
            else
            {
                MessageBox.Show(_mainTerms.AddList.Value, _mainTerms.AddListTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
