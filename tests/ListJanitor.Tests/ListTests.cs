using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using List_Janitor;
using Xunit;

namespace ListJanitor.Tests
{
    public class ListTests
    {
        static readonly string[] People =
        {
            "Name;Email;Country",
            "Ann;ann@gmail.com;Spain",
            "Bob;bob@yahoo.com;France",
        };

        [Fact]
        public void ImportsATextListWithoutEntriesThatAreNoAddress()
        {
            Main main = Ui.NewMain();
            // one line may hold several addresses split by commas; "no@dot" is dropped for its
            // domain without a dot
            EmailList list = Ui.ImportText(main, "news", "a@x.com, b@y.org", "c@z.net", "not an address", "no@dot");
            Assert.Equal(new[] { "a@x.com", "b@y.org", "c@z.net" }, list.Rows.Select(x => x[0]));
            // columns 1 and 2 show the name and the number of addresses
            ListViewItem shown = Ui.Get<ListView>(main, "lvwListNames").Items[0];
            Assert.Equal("news", shown.SubItems[1].Text);
            Assert.Equal("3", shown.SubItems[2].Text);
            main.Dispose();
        }

        [Fact]
        public void ImportsACsvListWithTheChosenDelimiterAndEmailColumn()
        {
            Main main = Ui.NewMain();
            EmailList list = Ui.ImportCsv(main, People);
            // the chosen Email column is moved first, in the header and in every row
            Assert.Equal(new[] { "Email", "Name", "Country" }, list.Header);
            Assert.Equal(new[] { "bob@yahoo.com", "Bob", "France" }, list.Rows[1]);
            main.Dispose();
        }

        [Fact]
        public void SelectingAListShowsItsRowsAndTheSearchFiltersThem()
        {
            Main main = Ui.NewMain();
            EmailList list = Ui.ImportText(main, "names", "anna@x.com", "annie@y.org", "bob@z.net", "joanna@x.com");
            Ui.Select(main, list);
            ListView emails = Ui.Get<ListView>(main, "lvwEmails");
            TextBox search = Ui.Get<TextBox>(main, "txtSearch");
            Assert.Equal(4, emails.VirtualListSize);
            Assert.Equal("0", Ui.Get<Label>(main, "lblvalid").Text);

            // "ann%" finds addresses starting with it: anna, annie
            search.Text = "ann%";
            Assert.Equal(2, emails.VirtualListSize);
            // "%anna" finds those ending with it: anna, joanna
            search.Text = "%anna";
            Assert.Equal(2, emails.VirtualListSize);
            // without "%" the text is looked for anywhere: bob
            search.Text = "ob";
            Assert.Equal(1, emails.VirtualListSize);
            // a search that finds nothing shows all rows, as an empty one does
            search.Text = "nobody";
            Assert.Equal(4, emails.VirtualListSize);
            search.Text = "";
            Assert.Equal(4, emails.VirtualListSize);
            main.Dispose();
        }

        [Fact]
        public void DeleteAsksFirst()
        {
            Main main = Ui.NewMain();
            EmailList list = Ui.ImportText(main, "gone", "a@x.com");
            Ui.Select(main, list);
            // "No" must keep the list
            var asked = Ui.AnswerMessage("No");
            Ui.Click(main, "tsDeleteList_Click");
            Assert.Equal("Delete List", asked());
            Assert.Single(Ui.Lists);

            Ui.AnswerMessage("Yes");
            Ui.Click(main, "tsDeleteList_Click");
            Assert.Empty(Ui.Lists);
            Assert.Empty(Ui.Get<ListView>(main, "lvwListNames").Items);
            main.Dispose();
        }

        [Fact]
        public void TheContextMenuMarksValidMarksRejectedAndDeletes()
        {
            Main main = Ui.NewMain();
            EmailList list = Ui.ImportText(main, "marks", "a@x.com", "b@y.org", "c@z.net");
            Ui.Select(main, list);
            ListView emails = Ui.Get<ListView>(main, "lvwEmails");
            // one row selected for each action, so each acts on its own row
            emails.SelectedIndices.Add(0);
            Ui.Click(main, "cmnMarkValid_Click");
            emails.SelectedIndices.Clear();
            emails.SelectedIndices.Add(1);
            Ui.Click(main, "cmnMarkRejected_Click");
            emails.SelectedIndices.Clear();
            emails.SelectedIndices.Add(2);
            Ui.Click(main, "cmnDeleteEmail_Click");

            // the deleted third row is gone; the marks stay on the first two
            Assert.Equal(new[] { "a@x.com", "b@y.org" }, list.Rows.Select(x => x[0]));
            Assert.Equal(EmailList.CheckResult.CheckStatus.Valid, list.Status[0].GetStatus());
            Assert.Equal(EmailList.CheckResult.CheckStatus.Invalid, list.Status[1].GetStatus());
            Assert.Equal("Rejected by User", list.Status[1].ServerResponse);
            main.Dispose();
        }

        [Fact]
        public void ExportsCsvWithItsHeaderAndTextAndSaysWhenThereIsNothing()
        {
            Main main = Ui.NewMain();
            EmailList list = Ui.ImportCsv(main, People);
            Ui.Select(main, list);
            string csv = Ui.NewPath("all.csv");
            Ui.AnswerFile(csv, "Save");
            Ui.Click(main, "lsExportEntireCSV_Click");
            // read with ";" and written with ",", Email first, header included
            Assert.Equal(new[] { "Email,Name,Country", "ann@gmail.com,Ann,Spain", "bob@yahoo.com,Bob,France" }, File.ReadAllLines(csv));

            // marked invalid directly, without a check
            list.Status[1].Valid = false;
            list.Status[1].Unchecked = false;
            string text = Ui.NewPath("rejected.txt");
            Ui.AnswerFile(text, "Save");
            Ui.Click(main, "lsExportInvalidText_Click");
            // the text export writes each field of the row on a line of its own
            Assert.Equal(new[] { "bob@yahoo.com", "Bob", "France" }, File.ReadAllLines(text));

            // no row fits this export, so a message comes instead of a save dialog
            var said = Ui.AnswerMessage();
            Ui.Click(main, "lsExportCSV_Click");
            Assert.Equal("No E-mail", said());
            main.Dispose();
        }
    }
}
