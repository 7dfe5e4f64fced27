using System.Windows.Forms;
using List_Janitor;
using Xunit;

namespace ListJanitor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainOpensWithEnglishTexts()
        {
            Main main = Ui.NewMain();
            // the texts come from the en language file that NewMain copies
            Assert.Equal("List Janitor Pro by ValteVia", main.Text);
            Assert.Equal("Import", Ui.Get<ToolStripButton>(main, "tsImportList").Text);
            main.Dispose();
        }

        [Fact]
        public void HelpOpensAboutAndExitAsksFirst()
        {
            Main main = Ui.NewMain();
            string about = null;
            Ui.Answer<About>(f => { about = f.Text; f.Close(); });
            Ui.Click(main, "tsHelp_Click");
            Assert.Equal("About List Janitor", about);

            // "No" must keep the program open
            var asked = Ui.AnswerMessage("No");
            Ui.Click(main, "tsExit_Click");
            Assert.Equal("Exit", asked());
            Assert.True(main.Visible);
            main.Dispose();
        }

        [Fact]
        public void WindowSizeIsSavedOnClosingAndRestored()
        {
            // the settings are not reset here: the size saved by Close is what the second Main
            // reads
            Main main = Ui.NewMain();
            main.Size = new System.Drawing.Size(900, 640);
            main.Close();
            main = Ui.NewMain();
            Assert.Equal(new System.Drawing.Size(900, 640), main.Size);
            main.Dispose();
        }
    }
}
