/*
 * Shows the three text settings from Properties.Settings.Default for editing. On accept, it writes
 * them back and saves them, so they are kept for later runs.
 */
using System.Windows.Forms;

namespace List_Janitor.Forms
{
    /// <summary>
    /// the sender address for SMTP checks, the spam trap domains and the role words
    /// </summary>
    public class Settings : DialogForm
    {
        private TextBox txtMailFrom;
        private TextBox txtSpamTraps;
        private TextBox txtRoleSpamWords;

        public Settings() : base("Settings")
        {
            txtMailFrom = AddRow("Mail From:", new TextBox() { Text = Properties.Settings.Default.MailFrom });
            txtSpamTraps = AddRow("Spam Traps:", new TextBox() { Text = Properties.Settings.Default.SpamTraps });
            txtRoleSpamWords = AddRow("Role Words:", new TextBox() { Text = Properties.Settings.Default.RoleSpamWords });
        }

        protected override void Accept()
        {
            // Each text is stored as typed; the two word lists keep the comma-separated form shown
            // in their defaults.
            Properties.Settings.Default.MailFrom = txtMailFrom.Text;
            Properties.Settings.Default.SpamTraps = txtSpamTraps.Text;
            Properties.Settings.Default.RoleSpamWords = txtRoleSpamWords.Text;
            // Save goes through the override in Properties.Settings, which writes every setting,
            // not only these three.
            Properties.Settings.Default.Save();
        }
    }
}
