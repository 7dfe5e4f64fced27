/*
 * Builds a sub-list of one chosen list from the rows whose chosen column equals a chosen value.
 * The choosers work in a chain: the list fills the column chooser from its header, and the column
 * fills the value chooser with that column's distinct values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace List_Janitor
{
    /// <summary>
    /// the rows of a list with one value in a column, such as a country
    /// </summary>
    public class SubListByColumn : DialogForm
    {
        private List<EmailList> _lists;
        private ComboBox cmbList;
        private ComboBox cmbColumn;
        private ComboBox cmbValue;

        public EmailList newlist { get; set; }

        public SubListByColumn(List<EmailList> lists) : base("List for Country")
        {
            _lists = lists;
            cmbList = AddChooser("List:", (sender, e) => Fill(cmbColumn, _lists[cmbList.SelectedIndex].Header));
            cmbColumn = AddChooser("Column:", (sender, e) => Fill(cmbValue, _lists[cmbList.SelectedIndex].Rows.Select(x => x[cmbColumn.SelectedIndex]).Distinct()));
            cmbValue = AddChooser("Value:", null);
            Fill(cmbList, lists.Select(x => x.Name));
        }

        protected override void Accept()
        {
            EmailList list = _lists[cmbList.SelectedIndex];
            // Compared with ==, so the match is exact and case-sensitive: a value "de" does not
            // match a cell "DE". With column Country and value DE, the name is "Country DE of" and
            // the list name.
            newlist = NewList(list, cmbColumn.Text + " " + cmbValue.Text + " of " + list.Name, list.Rows.Where(x => x[cmbColumn.SelectedIndex] == cmbValue.Text));
        }
    }
}
