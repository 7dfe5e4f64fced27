/*
 * Tests the sub-list commands of Main end to end. Each test imports lists through Ui and registers
 * answers for the dialog, and any message box, before clicking the menu handler, because the
 * handler opens them modally and blocks. It then checks the rows of the newest list in Main's list
 * store and disposes its Main.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using List_Janitor;
using Xunit;

namespace ListJanitor.Tests
{
    public class SubListTests
    {
        /// <summary>
        /// A semicolon CSV whose Email is the second column; three rows are from Spain, two use
        /// gmail.com, and the Joined dates straddle the range used below, with Dee before it and
        /// Cid after it.
        /// </summary>
        static readonly string[] People =
        {
            "Name;Email;Country;Joined",
            "Ann;ann@gmail.com;Spain;2024-01-05",
            "Bob;bob@yahoo.com;France;2024-02-10",
            "Cid;cid@gmail.com;Spain;2024-03-15",
            "Dee;dee@other.org;Italy;2023-12-31",
            "Eve;eve@mail.net;Spain;2024-02-29",
        };

        /// <summary>
        /// Joins the first cell of each row, which holds the address once imported, as the header
        /// check below shows.
        /// </summary>
        static string Emails(EmailList list)
        {
            return string.Join(" ", list.Rows.Select(x => x[0]));
        }

        [Fact]
        public void SubListByCountTakesTheFirstRows()
        {
            Main main = Ui.NewMain();
            Ui.ImportCsv(main, People);
            Ui.Answer<SubListByCount>(f =>
            {
                // Keeps 2 rows, so only Ann and Bob, the first two data rows, are expected.
                Ui.All<NumericUpDown>(f).First().Value = 2;
                Ui.Press(f, "Ok");
            });
            Ui.Click(main, "subListByCountToolStripMenuItem_Click");
            Assert.Equal("ann@gmail.com bob@yahoo.com", Emails(Ui.Lists.Last()));
            // The Email column is moved to the front and the other columns keep their file order.
            Assert.Equal(new[] { "Email", "Name", "Country", "Joined" }, Ui.Lists.Last().Header);
            main.Dispose();
        }

        [Fact]
        public void SubListForDomainTakesTheRowsOfThatDomain()
        {
            Main main = Ui.NewMain();
            Ui.ImportCsv(main, People);
            Ui.Answer<DomainSubList>(f =>
            {
                Ui.All<ComboBox>(f).Last().SelectedItem = "gmail.com";
                Ui.Press(f, "Ok");
            });
            Ui.Click(main, "subListForDomainToolStripMenuItem_Click");
            Assert.Equal("ann@gmail.com cid@gmail.com", Emails(Ui.Lists.Last()));
            main.Dispose();
        }

        [Fact]
        public void ListOfDuplicatesTakesTheAddressesThatOccurTwiceInTheChosenList()
        {
            Main main = Ui.NewMain();
            Ui.ImportText(main, "plain", "a@x.com");
            Ui.ImportText(main, "twice", "a@x.com", "b@x.com", "a@x.com", "c@x.com", "b@x.com");
            Ui.Answer<DuplicatesEmails>(f =>
            {
                // Index 1 is the second imported list, "twice"; a and b occur twice there and c
                // once, and each duplicate is expected once.
                Ui.All<ComboBox>(f).First().SelectedIndex = 1;
                Ui.Press(f, "Get");
                Ui.Press(f, "Ok");
            });
            Ui.Click(main, "listOfDuplicatesToolStripMenuItem_Click");
            Assert.Equal("a@x.com b@x.com", Emails(Ui.Lists.Last()));
            main.Dispose();
        }

        [Fact]
        public void FilterByDateTakesTheRowsFromTheFirstToTheLastDay()
        {
            Main main = Ui.NewMain();
            EmailList list = Ui.ImportCsv(main, People);
            Ui.Select(main, list);
            Ui.Answer<DateRangeList>(f =>
            {
                Ui.All<ComboBox>(f).Last().SelectedItem = "Joined";
                // The times of day are not midnight, so the expected rows show that whole days are
                // compared: Ann on the first day and Eve on the last are kept, while Dee (2023)
                // and Cid (March) fall outside.
                Ui.All<DateTimePicker>(f).First().Value = new DateTime(2024, 1, 5, 12, 0, 0);
                Ui.All<DateTimePicker>(f).Last().Value = new DateTime(2024, 2, 29, 8, 0, 0);
                Ui.Press(f, "Ok");
            });
            Ui.Click(main, "filterByDateToolStripMenuItem_Click");
            Assert.Equal("ann@gmail.com bob@yahoo.com eve@mail.net", Emails(Ui.Lists.Last()));

            Ui.Select(main, list);
            Ui.Answer<DateRangeList>(f =>
            {
                Ui.All<ComboBox>(f).Last().SelectedItem = "Country";
                Ui.Press(f, "Ok");
            });
            // A column without dates yields the "Empty List" message and no new list, so only the
            // import and the first result remain.
            var said = Ui.AnswerMessage();
            Ui.Click(main, "filterByDateToolStripMenuItem_Click");
            Assert.Equal("Empty List", said());
            Assert.Equal(2, Ui.Lists.Count);
            main.Dispose();
        }

        [Fact]
        public void ListForCountryTakesTheRowsWithThatValue()
        {
            Main main = Ui.NewMain();
            Ui.ImportCsv(main, People);
            Ui.Answer<SubListByColumn>(f =>
            {
                // The second combo box picks the column and the last picks its value.
                Ui.All<ComboBox>(f).ElementAt(1).SelectedItem = "Country";
                Ui.All<ComboBox>(f).Last().SelectedItem = "Spain";
                Ui.Press(f, "Ok");
            });
            Ui.Click(main, "listForCountryToolStripMenuItem_Click");
            Assert.Equal("ann@gmail.com cid@gmail.com eve@mail.net", Emails(Ui.Lists.Last()));
            main.Dispose();
        }
    }
}
