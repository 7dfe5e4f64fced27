/*
 * Two actions open a dialog over the loaded lists and, when it returns OK, append the dialog's
 * result table to _lists and redraw with ShowLists. Each stores its dialog in a Globals field
 * before showing it, and shows an error when no list is loaded or when the result has no rows. A
 * static helper fits ListView column widths into the control's visible width.
 */
using System.Drawing;
using System.Windows.Forms;

namespace List_Janitor
{
    public partial class Main : Form
    {

        private void ShowDuplicates()
        {
            if (_lists.Count > 0)
            {
                Globals.DuplicatesEmails = new DuplicatesEmails(_lists);
                if (Globals.DuplicatesEmails.ShowDialog() == DialogResult.OK)
                {
                    // An empty result is not added, but ShowLists still runs after the message.
                    if (Globals.DuplicatesEmails.newlist.Rows.Count > 0)
                    {
                        _lists.Add(Globals.DuplicatesEmails.newlist);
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

       
        private void SubListByCount()
        {
            if (_lists.Count > 0)
            {
                Globals.SubListByCount = new SubListByCount(_lists);
                if (Globals.SubListByCount.ShowDialog() == DialogResult.OK)
                {
                    // Same flow as ShowDuplicates, including the same empty-result message.
                    if (Globals.SubListByCount.newlist.Rows.Count > 0)
                    {
                         _lists.Add(Globals.SubListByCount.newlist);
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

        

        private static void AdjustViewColumns(ListView view)
        {
            // Space for a vertical scrollbar is reserved whether or not one is shown; a
            // FixedSingle border takes 2 more pixels and Fixed3D takes 4.
            int totalColumnsWidth = view.Size.Width - SystemInformation.VerticalScrollBarWidth;
            // Column.Width is int
            switch (view.BorderStyle)
            {
                case BorderStyle.FixedSingle:
                    totalColumnsWidth -= 2;
                    break;
                case BorderStyle.Fixed3D:
                    totalColumnsWidth -= 4;
                    break;
            }

            for (int i = 0; i < view.Columns.Count; i++)
            {
                // Columns keep their width while it is strictly less than the remaining space; the
                // first one that reaches it is cut to fit, and every later column is hidden at
                // zero width.
                if (view.Columns[i].Width < totalColumnsWidth)
                {
                    totalColumnsWidth -= view.Columns[i].Width;
                }
                else
                {
                    view.Columns[i].Width = totalColumnsWidth;
                    // set the subsequent widths to zero
                    for (int j = i + 1; j < view.Columns.Count; j++)
                        view.Columns[j].Width = 0;
                    return;
                }
            }

            // When all columns fit, the leftover goes to the last one: a width of 300 with a
            // 17-pixel scrollbar and a FixedSingle border leaves 281, so columns of 100 and 80
            // leave 101, and the last becomes 181.
            view.Columns[view.Columns.Count - 1].Width += totalColumnsWidth;
        }
    }
}
