using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using List_Janitor;
using Xunit;

namespace ListJanitor.Tests
{
    public class DomainStatsTests
    {
        static EmailList ImportFiveAddresses(Main main)
        {
            return Ui.ImportText(main, "five", "ann@gmail.com", "bob@yahoo.com", "cid@gmail.com", "dee@other.org", "eve@mail.net");
        }

        /// <summary>Domain Stats runs its dialog from a thread, through the window's messages</summary>
        static void OpenDomainStats(Main main)
        {
            // cleared so the wait sees this test's window, not one left by an earlier test
            Globals.DomainStats = null;
            Ui.Click(main, "tsDomainStats_Click");
            // the click returns before the window is done: wait until it has been made and closed
            // again
            Ui.Wait(() => Globals.DomainStats != null && !Globals.DomainStats.Visible);
        }

        [Fact]
        public void DomainStatsCountsEachDomainOnceAndChartsTheProviders()
        {
            Main main = Ui.NewMain();
            Ui.Select(main, ImportFiveAddresses(main));
            string[] domains = null;
            Chart chart = null;
            Ui.Answer<DomainStats>(f =>
            {
                // columns 1 and 2 hold the domain and its number of addresses
                domains = f._Domains.Select(x => x.SubItems[1].Text + " " + x.SubItems[2].Text).ToArray();
                chart = Ui.Get<Chart>(f, "domainChart");
                Ui.Press(f, "Cancel");
            });
            OpenDomainStats(main);
            Assert.Equal(new[] { "gmail.com 2", "yahoo.com 1", "other.org 1", "mail.net 1" }, domains);
            // gmail and yahoo get their own point; other.org and mail.net together make Others 2
            Assert.Equal(new[] { "Gmail 2", "Yahoo 1", "Others 2" }, chart.Series.SelectMany(s => s.Points).Select(p => p.X + " " + p.Y));
            main.Dispose();
        }

        [Fact]
        public void CreateSubListTakesTheChosenDomainsAddresses()
        {
            Main main = Ui.NewMain();
            EmailList list = ImportFiveAddresses(main);
            list.Status[1].Valid = false;
            list.Status[1].Unchecked = false;
            Ui.Select(main, list);
            string said = null;
            Ui.Answer<DomainStats>(f =>
            {
                // the first press, with no domain selected, shows a message; answered so the press
                // returns
                var message = Ui.AnswerMessage();
                Ui.Press(f, "Create Sub List");
                said = message();
                // row 0 is gmail.com, the domain with most addresses
                Ui.Get<ListView>(f, "lvw_domains").SelectedIndices.Add(0);
                Ui.Press(f, "Create Sub List");
            });
            OpenDomainStats(main);
            Assert.Equal("No Domain were Selected", said);
            Assert.Equal("ann@gmail.com cid@gmail.com", string.Join(" ", Ui.Lists.Last().Rows.Select(x => x[0])));
            // rows of the new list start unchecked and valid
            Assert.Equal(new[] { true, true }, Ui.Lists.Last().Status.Select(x => x.Unchecked && x.Valid));
            main.Dispose();
        }

        [Fact]
        public void DomainStatsWithNoListSelectedAsksForOne()
        {
            Main main = Ui.NewMain();
            var said = Ui.AnswerMessage();
            Ui.Click(main, "tsDomainStats_Click");
            // the message comes from the window's thread, so it is waited for
            Ui.Wait(() => said() != null);
            Assert.Equal("No List Selected", said());
            main.Dispose();
        }
    }
}
