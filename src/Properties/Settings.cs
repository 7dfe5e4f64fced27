/*
 * Holds the user settings of the program: the cleaning switches, the main window's size and state,
 * the spam trap domains, the role words and the sender address. Each property reads and writes the
 * base class's store under its own name. Default is one shared instance.
 */
using System.Configuration;

namespace List_Janitor.Properties
{
    /// <summary>
    /// user settings, saved by Save()
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks the same instance as synchronized and returns it, which is why the
        /// cast back to Settings works.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        public override void Save()
        {
            // Mono writes a setting that was not set in this run as empty: set them all first
            foreach (SettingsProperty property in Properties)
            {
                // Reading a setting that was never set gives its DefaultSettingValue, so assigning
                // it back stores that default: an unset RemoveDuplicates is written as True, not
                // empty.
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool RemoveDuplicates { get { return (bool)this["RemoveDuplicates"]; } set { this["RemoveDuplicates"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool RemoveRole { get { return (bool)this["RemoveRole"]; } set { this["RemoveRole"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool RemoveSpam { get { return (bool)this["RemoveSpam"]; } set { this["RemoveSpam"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool RemoveInvalidEmails { get { return (bool)this["RemoveInvalidEmails"]; } set { this["RemoveInvalidEmails"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool VerifyDomain { get { return (bool)this["VerifyDomain"]; } set { this["VerifyDomain"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool VerifySMTP { get { return (bool)this["VerifySMTP"]; } set { this["VerifySMTP"] = value; } }

        [UserScopedSetting, DefaultSettingValue("1000")]
        public int MainWidth { get { return (int)this["MainWidth"]; } set { this["MainWidth"] = value; } }

        [UserScopedSetting, DefaultSettingValue("700")]
        public int MainHeight { get { return (int)this["MainHeight"]; } set { this["MainHeight"] = value; } }

        [UserScopedSetting, DefaultSettingValue("Normal")]
        public string MainWindowState { get { return (string)this["MainWindowState"]; } set { this["MainWindowState"] = value; } }

        /// <summary>
        /// Comma-separated. This list and RoleSpamWords are each edited as one text box in the
        /// Settings form.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("spamtrap,spamcop.net,abuse.net,mailinator.com")]
        public string SpamTraps { get { return (string)this["SpamTraps"]; } set { this["SpamTraps"] = value; } }

        [UserScopedSetting, DefaultSettingValue("abuse,admin,contact,help,info,marketing,noreply,office,postmaster,sales,support,webmaster")]
        public string RoleSpamWords { get { return (string)this["RoleSpamWords"]; } set { this["RoleSpamWords"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string MailFrom { get { return (string)this["MailFrom"]; } set { this["MailFrom"] = value; } }
    }
}
