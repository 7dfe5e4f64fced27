using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using List_Janitor;
using Xunit;
using AppSettings = List_Janitor.Properties.Settings;

namespace ListJanitor.Tests
{
    /// <summary>
    /// the tests share Main's static lists and the saved settings, which is why Ui turns off
    /// running tests in parallel
    /// </summary>
    public class CheckTests
    {
        [Fact]
        public void CheckOptionsShowTheSavedSettingsAndOkSavesThem()
        {
            Main main = Ui.NewMain();
            AppSettings.Default.Reset();
            // set to false so that an unchecked box shows the options window read the saved
            // setting
            AppSettings.Default.RemoveRole = false;
            bool shown = true;
            // registered before the click, because the click does not return while the modal
            // window is open
            Ui.Answer<ListOptions>(f =>
            {
                shown = Ui.Get<CheckBox>(f, "removeRole").Checked;
                Ui.Get<CheckBox>(f, "removeRole").Checked = true;
                Ui.Get<CheckBox>(f, "varifySMTP").Checked = false;
                Ui.Press(f, "OK");
            });
            // a message box follows the options window; without an answer the click would never
            // return
            Ui.AnswerMessage();
            Ui.Click(main, "tsEmailCheck_Click");
            Assert.False(shown);
            Assert.True(AppSettings.Default.RemoveRole);
            Assert.False(AppSettings.Default.VerifySMTP);

            // Cancel must leave the saved settings as they were, even though the box was cleared
            Ui.Answer<ListOptions>(f =>
            {
                Ui.Get<CheckBox>(f, "removeRole").Checked = false;
                Ui.Press(f, "Cancel");
            });
            Ui.Click(main, "tsEmailCheck_Click");
            Assert.True(AppSettings.Default.RemoveRole);
            main.Dispose();
        }

        [Fact]
        public void SettingsAreKeptAndUsedByTheNextCheck()
        {
            Main main = Ui.NewMain();
            AppSettings.Default.Reset();
            Ui.Answer<List_Janitor.Forms.Settings>(f =>
            {
                // the last text box of the Settings window holds the role words
                Ui.All<TextBox>(f).Last().Text = "boss";
                Ui.Press(f, "Ok");
            });
            Ui.Click(main, "tsSettings_Click");
            Assert.Equal("boss", AppSettings.Default.RoleSpamWords);

            // with the domain and SMTP checks off, only the local rules decide and no network is
            // used
            AppSettings.Default.VerifyDomain = false;
            AppSettings.Default.VerifySMTP = false;
            EmailList list = Ui.ImportText(main, "roles", "boss@good.test", "info@good.test");
            Ui.Select(main, list);
            Ui.Click(main, "tsCheck_Click");
            // "boss" replaced the role words, so info@, a role word under the defaults, now passes
            // as Valid
            Assert.Equal("Role word", list.Status[0].ServerResponse);
            Assert.Equal(EmailList.CheckResult.CheckStatus.Valid, list.Status[1].GetStatus());
            // the changed words are saved, and would otherwise reach the next test
            AppSettings.Default.Reset();
            main.Dispose();
        }

        [Fact]
        public void SettingsNotSetBeforeClosingAreSavedWithTheirValues()
        {
            // reset before Main is created, so these settings are never set during the run
            AppSettings.Default.Reset();
            Main main = Ui.NewMain();
            main.Size = new System.Drawing.Size(910, 650);
            main.Close();
            // a new instance reads what was saved, not the values held by Default
            var saved = new AppSettings();
            Assert.Equal(910, saved.MainWidth);
            Assert.Equal(AppSettings.Default.Properties["SpamTraps"].DefaultValue, saved.SpamTraps);
            Assert.Equal(AppSettings.Default.Properties["RoleSpamWords"].DefaultValue, saved.RoleSpamWords);
        }

        [Fact]
        public void CheckWithoutASelectedListAsksForOne()
        {
            Main main = Ui.NewMain();
            var said = Ui.AnswerMessage();
            Ui.Click(main, "tsCheck_Click");
            Assert.Equal("No List", said());
            main.Dispose();
        }

        [Fact]
        public void CheckGivesEachRowTheStatusOfTheChecksThatAreOn()
        {
            Main main = Ui.NewMain();
            AppSettings.Default.Reset();
            // each address meets one rule: the repeated known@ is the duplicate, and the 70-letter
            // domain is expected as no mail server, not as an invalid address
            EmailList list = Ui.ImportText(main, "check", "known@good.test", "known@good.test", "john.doe@x", "info@good.test",
                "someone@spamtrap.test", "nobody@nowhere.test", "stranger@good.test", "ann@down.test", "jane@good.test",
                "zed@" + new string('a', 70) + ".test");
            Ui.Select(main, list);
            // a check that does not end is closed after a minute
            var guard = new System.Threading.Timer(x => Globals.Status.BeginInvoke(new System.Action(Globals.Status.Close)), null, 60000, System.Threading.Timeout.Infinite);
            Ui.Click(main, "tsCheck_Click");
            // disposed so that it cannot close a later test's check window
            guard.Dispose();

            string[] shown = list.Status.Select(x => x.GetStatus() + " " + x.ServerResponse).ToArray();
            Assert.Equal(new[]
            {
                "Valid Email Verified",
                "Invalid Duplicate Email",
                "Invalid Email address not valid",
                "Invalid Role word",
                "Invalid Spam trap",
                "Invalid No mail server on domain",
                "Invalid 550 No such user here",
                "Error Connection refused",
                "Valid Email Verified",
                "Invalid No mail server on domain",
            }, shown);
            // 2 Valid, 7 Invalid and 1 Error: the error is counted as unknown, 10 rows in all
            Assert.Equal("2", Ui.Get<Label>(main, "lblvalid").Text);
            Assert.Equal("7", Ui.Get<Label>(main, "lblinvalid").Text);
            Assert.Equal("1", Ui.Get<Label>(main, "lblunknown").Text);

            // "%" is a wildcard: "known%" finds both known@ rows, the duplicate included
            Ui.Get<TextBox>(main, "txtSearch").Text = "known%";
            Assert.Equal(2, Ui.Get<ListView>(main, "lvwEmails").VirtualListSize);
            // the check keeps, per domain, whether mail could be sent there
            Assert.True(list._validDomains["good.test"]);
            main.Dispose();
        }

        [Fact]
        public void AMailServerThatNeverAnswersGivesAnErrorAndClosingTheCheckWindowStopsTheCheck()
        {
            // silent.test's mail server: the connection is taken and nothing is answered until it stops, after a minute
            var silent = new TcpListener(IPAddress.Parse("127.0.0.3"), 25);
            silent.Start();
            // the check's connection is never accepted and waits in the listener's queue until
            // Stop
            using (new System.Threading.Timer(x => silent.Stop(), null, 60000, System.Threading.Timeout.Infinite))
            {
                Main main = Ui.NewMain();
                AppSettings.Default.Reset();
                EmailList closed = Ui.ImportText(main, "closed", "known@good.test", "ann@silent.test");
                Ui.Select(main, closed);
                // the check window is closed as soon as it shows, which must end the check
                Ui.Answer<Status>(f => f.Close());
                Ui.Click(main, "tsCheck_Click");
                Ui.Get<TextBox>(main, "txtSearch").Text = "ann%";
                Assert.Equal(1, Ui.Get<ListView>(main, "lvwEmails").VirtualListSize);

                EmailList list = Ui.ImportText(main, "silent", "ann@silent.test");
                Ui.Select(main, list);
                var watch = System.Diagnostics.Stopwatch.StartNew();
                Ui.Click(main, "tsCheck_Click");
                // under the listener's 60 seconds, so the Error comes from the check giving up,
                // not from the server stopping
                Assert.InRange(watch.Elapsed.TotalSeconds, 0, 50);
                Assert.Equal(EmailList.CheckResult.CheckStatus.Error, list.Status[0].GetStatus());
                main.Dispose();
            }
            // stops it at once when the test ends early; the timer's Stop does no harm afterwards
            silent.Stop();
        }
    }
}
