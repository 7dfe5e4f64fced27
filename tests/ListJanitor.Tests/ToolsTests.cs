/*
 * Runs the four two-list tools, and the no-list case of every menu command, through Ui, checking
 * the new list's name, rows and per-row status, and the message shown when a tool has nothing to
 * work on.
 */
using System.Linq;
using System.Windows.Forms;
using List_Janitor;
using Xunit;

namespace ListJanitor.Tests
{
    public class ToolsTests
    {
        /// <summary>
        /// With first = a, b and second = b, c: merge keeps both copies of b, subtract and
        /// not-in-second leave a, and common leaves b.
        /// </summary>
        [Theory]
        [InlineData("mergeListsToolStripMenuItem_Click", "Merge List", "a@x.com b@x.com b@x.com c@x.com")]
        [InlineData("subtractListsToolStripMenuItem_Click", "Subtract List", "a@x.com")]
        [InlineData("findCommonAddressesToolStripMenuItem_Click", "Find Common Emails", "b@x.com")]
        [InlineData("findAddressesNotInSecondListToolStripMenuItem_Click", "Emails Not In Second List", "a@x.com")]
        public void ToolMakesANewListFromTwoLists(string handler, string title, string rows)
        {
            Main main = Ui.NewMain();
            Ui.ImportText(main, "first", "a@x.com", "b@x.com");
            Ui.ImportText(main, "second", "b@x.com", "c@x.com");
            Ui.Answer<NewListDialog>(f =>
            {
                // The first combo box takes the first list and the last takes the other, which the
                // expected name "title: first, second" reflects.
                Ui.All<ComboBox>(f).First().SelectedIndex = 0;
                Ui.All<ComboBox>(f).Last().SelectedIndex = 1;
                Ui.Press(f, "Ok");
            });
            Ui.Click(main, handler);
            Assert.Equal(3, Ui.Lists.Count);
            Assert.Equal(title + ": first, second", Ui.Lists[2].Name);
            Assert.Equal(rows, string.Join(" ", Ui.Lists[2].Rows.Select(x => x[0])));
            // Every row of the new list has a status entry.
            Assert.Equal(Ui.Lists[2].Rows.Count, Ui.Lists[2].Status.Count);
            main.Dispose();
        }

        [Fact]
        public void FindCommonSaysWhenThereIsNoneAndAddsNoList()
        {
            Main main = Ui.NewMain();
            Ui.ImportText(main, "first", "a@x.com");
            Ui.ImportText(main, "second", "c@x.com");
            // The dialog is accepted with its default choices; with no shared address the tool
            // shows a message titled "No Common E-mails" and the count stays at the two imports.
            Ui.Answer<NewListDialog>(f => Ui.Press(f, "Ok"));
            var said = Ui.AnswerMessage();
            Ui.Click(main, "findCommonAddressesToolStripMenuItem_Click");
            Assert.Equal("No Common E-mails", said());
            Assert.Equal(2, Ui.Lists.Count);
            main.Dispose();
        }

        [Theory]
        [InlineData("mergeListsToolStripMenuItem_Click")]
        [InlineData("subtractListsToolStripMenuItem_Click")]
        [InlineData("findCommonAddressesToolStripMenuItem_Click")]
        [InlineData("findAddressesNotInSecondListToolStripMenuItem_Click")]
        [InlineData("subListByCountToolStripMenuItem_Click")]
        [InlineData("subListForDomainToolStripMenuItem_Click")]
        [InlineData("listOfDuplicatesToolStripMenuItem_Click")]
        [InlineData("filterByDateToolStripMenuItem_Click")]
        [InlineData("listForCountryToolStripMenuItem_Click")]
        public void WithNoListEachAsksForOne(string handler)
        {
            Main main = Ui.NewMain();
            // With no list imported, each handler shows a message box titled "No List"; its answer
            // is registered first since the handler waits on it.
            var said = Ui.AnswerMessage();
            Ui.Click(main, handler);
            Assert.Equal("No List", said());
            main.Dispose();
        }
    }
}
