/*
 * Builds a sub-list of the first N rows of one chosen list, with N from 1 up to int.MaxValue.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace List_Janitor
{
    /// <summary>
    /// the first rows of a list
    /// </summary>
    public class SubListByCount : DialogForm
    {
        private List<EmailList> _lists;
        private ComboBox cmbList;
        private NumericUpDown numCount;

        public EmailList newlist { get; set; }

        public SubListByCount(List<EmailList> lists) : base("Sub List by Count")
        {
            _lists = lists;
            cmbList = AddChooser("List:", null);
            numCount = AddRow("Count:", new NumericUpDown() { Minimum = 1, Maximum = int.MaxValue });
            Fill(cmbList, lists.Select(x => x.Name));
        }

        protected override void Accept()
        {
            EmailList list = _lists[cmbList.SelectedIndex];
            // Take stops at the end of the list, so a count of 500 on a 120-row list gives all 120
            // rows. The cast to int cannot overflow, since Maximum is int.MaxValue.
            newlist = NewList(list, "First " + numCount.Value + " of " + list.Name, list.Rows.Take((int)numCount.Value));
        }
    }
}
