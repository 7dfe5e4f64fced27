/*
 * Builds a sub-list of one chosen list from the rows whose chosen column holds a date between two
 * picked days. The handler given with the list chooser refills the column chooser from that list's
 * header, so the column index read in Accept refers to the same list's cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace List_Janitor
{
    /// <summary>
    /// the rows of a list whose value in a column is a date from the first to the last day
    /// </summary>
    public class DateRangeList : DialogForm
    {
        private List<EmailList> _lists;
        private ComboBox cmbList;
        private ComboBox cmbColumn;
        private DateTimePicker dtFrom;
        private DateTimePicker dtTo;

        public EmailList newlist { get; set; }

        public DateRangeList(List<EmailList> lists) : base("Filter by Date")
        {
            _lists = lists;
            cmbList = AddChooser("List:", (sender, e) => Fill(cmbColumn, _lists[cmbList.SelectedIndex].Header));
            cmbColumn = AddChooser("Date Column:", null);
            dtFrom = AddRow("From:", new DateTimePicker());
            dtTo = AddRow("To:", new DateTimePicker());
            Fill(cmbList, lists.Select(x => x.Name));
        }

        protected override void Accept()
        {
            EmailList list = _lists[cmbList.SelectedIndex];
            int column = cmbColumn.SelectedIndex;
            // Only the date parts are compared, so both ends are included: with From 1 Mar and To
            // 3 Mar, a cell of 3 Mar 23:59 passes. Cells that DateTime.TryParse rejects under the
            // current culture are dropped. If From is after To, no row passes.
            newlist = NewList(list, list.Name + " " + cmbColumn.Text + " " + dtFrom.Value.ToShortDateString() + " - " + dtTo.Value.ToShortDateString(),
                list.Rows.Where(x => DateTime.TryParse(x[column], out DateTime date) && date.Date >= dtFrom.Value.Date && date.Date <= dtTo.Value.Date));
        }
    }
}
