/*
 * Builds a sub-list of one chosen list from the rows whose address, in column 0, is at a chosen
 * domain. The domain chooser is filled from the chosen list's rows, and Janitor.ListEmailsDomains
 * picks the rows for that domain.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace List_Janitor
{
    /// <summary>
    /// the rows of a list whose e-mail is at one domain
    /// </summary>
    public class DomainSubList : DialogForm
    {
        private List<EmailList> _lists;
        private ComboBox cmbList;
        private ComboBox cmbDomain;

        public EmailList newlist { get; set; }

        public DomainSubList(List<EmailList> lists) : base("Sub List for Domain")
        {
            _lists = lists;
            cmbList = AddChooser("List:", (sender, e) => Fill(cmbDomain, _lists[cmbList.SelectedIndex].Rows.Where(x => x[0].Contains("@")).Select(x => x[0].Split('@')[1]).Distinct()));
            cmbDomain = AddChooser("Domain:", null);
            Fill(cmbList, lists.Select(x => x.Name));
        }

        protected override void Accept()
        {
            EmailList list = _lists[cmbList.SelectedIndex];
            newlist = NewList(list, cmbDomain.Text + " of " + list.Name, Janitor.ListEmailsDomains(list.Rows, cmbDomain.Text));
        }
    }
}
