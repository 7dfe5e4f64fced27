/*
 * Makes a new list from two chosen lists by the type given at construction. Merge appends the
 * second list's rows to the first's. FindCommon keeps the first list's rows whose column 0 value
 * occurs in the second. Any other type keeps the first list's rows whose value does not occur. The
 * name joins the dialog title and both list names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace List_Janitor
{
    /// <summary>
    /// a new list from two lists: merge, subtract, common e-mails or e-mails not in the second list
    /// </summary>
    public class NewListDialog : DialogForm
    {
        private List<EmailList> _lists;
        private EmailList.SubListType _type;
        private ComboBox cmbFirst;
        private ComboBox cmbSecond;

        public EmailList newlist { get; set; }

        public NewListDialog(List<EmailList> lists, EmailList.SubListType type, string title) : base(title)
        {
            _lists = lists;
            _type = type;
            cmbFirst = AddChooser("First List:", null);
            cmbSecond = AddChooser("Second List:", null);
            Fill(cmbFirst, lists.Select(x => x.Name));
            Fill(cmbSecond, lists.Select(x => x.Name));
            // The second chooser starts on the last list in the collection.
            cmbSecond.SelectedIndex = lists.Count - 1;
        }

        protected override void Accept()
        {
            EmailList first = _lists[cmbFirst.SelectedIndex];
            EmailList second = _lists[cmbSecond.SelectedIndex];
            HashSet<string> inSecond = new HashSet<string>(second.Rows.Select(x => x[0]));
            IEnumerable<List<string>> rows;
            if (_type == EmailList.SubListType.Merge)
            {
                // Merge keeps duplicates: a row in both lists appears twice, and choosing the same
                // list twice doubles it.
                rows = first.Rows.Concat(second.Rows);
            }
            else if (_type == EmailList.SubListType.FindCommon)
            {
                rows = first.Rows.Where(x => inSecond.Contains(x[0]));
            }
            else
            {
                // If the same list is chosen for both, this gives no rows.
                rows = first.Rows.Where(x => !inSecond.Contains(x[0]));
            }
            newlist = NewList(first, Text + ": " + first.Name + ", " + second.Name, rows);
        }
    }
}
