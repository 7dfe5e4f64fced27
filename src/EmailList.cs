/*
 * Holds a table of email rows, whose first cell is the address, and marks each row through a chain
 * of checks: duplicates, syntax, role words, spam-trap domains, DNS mail-exchanger lookup and a
 * live SMTP dialogue. Clean first calls InitClean, which sizes the per-row CheckResult list to
 * match Rows and loads the word lists, then runs each enabled stage in a fixed order. Progress
 * goes to the status window only while that window shows this list. Rows and Status are parallel
 * lists joined by index, so every stage reads Rows[i] and writes Status[i]. Domain results are
 * cached per domain under a shared lock, and the SMTP stage reuses those MX records; nested types
 * carry options, per-row results and progress snapshots.
 */
using ActiveUp.Net.Mail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Threading.Tasks;
using System.Diagnostics;

namespace List_Janitor
{
    public class EmailList
    {
        #region enums

        /// <summary>
        /// Identifies the stage being run; each stage stores its value in CheckStatus.CurrentCheck
        /// when it reports a row.
        /// </summary>
        public enum Checks
        {
            Remove_Duplicates = 1,
            Remove_Role_Spam = 2,
            Remove_Spam_Traps = 3,
            Remove_Invalid_Email = 4,
            Verify_Domains = 5,
            Verify_SMTP = 6
        }

        /// <summary>
        /// all types of lists 
        /// </summary>
        public enum ExportStatus
        {
            Verified = 1,
            Rejected = 2,
            Error = 3,
            Entire = 4
        }
        /// <summary>
        /// Outcome of IsEmailValid. VerifySMTP keeps a row valid only on Valid, sets the row's
        /// Error flag on Error, and treats every other value as a failed verification.
        /// </summary>
        public enum EmailSMTPResult
        {
            Valid = 1,
            Invalid = 2,
            DNSError = 3,
            Spam_Rejected = 4,
            Invalid_Syntax = 5,
            No_Mail_Server = 6,
            Error = 7
        }

        /// <summary>
        /// types of one list from another
        /// </summary>
        public enum SubListType
        {
            Merge = 1,
            Subtract = 2,
            FindCommon = 3,
            FindMailsNotinSecond = 4
        }

        #endregion

        /// <summary>
        /// Stored by Clean, so the options chosen for the last run stay readable after it returns.
        /// </summary>
        public MailCheckOptions CheckOptions;

        /// <summary>
        /// Raised at the end of Clean, after the last stage, on the thread that called Clean, and
        /// only if a handler is attached.
        /// </summary>
        public event Action Finished;

        #region current checking status event

        /// <summary>
        /// the check window is open and checking this list
        /// </summary>
        private bool IsShownInStatus
        {
            // True only when a status window exists, has not been closed and is bound to this very
            // list, so several lists can clean without overwriting one another's progress.
            get { return Globals.Status != null && !Globals.Status.IsClosed && Globals.Status._list == this; }
        }

        /// <summary>
        /// set progress to current email checker
        /// </summary>
        /// <param name="done">% number</param>
        public void SetCurrentProgress(int done)
        {
            // The value is forwarded as given; the stages pass the row index here, not a
            // percentage.
            if (IsShownInStatus)
            {
                Globals.Status?.SetProgress(done);
            }
        }

        /// <summary>
        /// set progress text to current email checker
        /// </summary>
        /// <param name="text"></param>
        public void SetCurrentText(string text)
        {
            if (IsShownInStatus)
            {
                Globals.Status?.SetText(text);
            }
        }

        /// <summary>
        /// Overall stage progress; Clean uses the fixed milestones 10, 20, 30, 60, 80 and 100.
        /// </summary>
        public void SetMainProgress(int done)
        {
            if (IsShownInStatus)
            {
                Globals.Status?.SetMainProgress(done);
            }
        }

        public void SetMainText(string text)
        {
            if (IsShownInStatus)
            {
                Globals.Status?.SetMainText(text);
            }
        }



        #endregion
        /// <summary>
        /// email list headers
        /// </summary>
        public List<string> Header { get; set; }

        /// <summary>
        /// rows and cell in list
        /// </summary>
        public List<List<string>> Rows { get; set; }

        /// <summary>
        /// One CheckResult per row, matched by position with Rows; AddRow and InitClean keep the
        /// two lists the same length.
        /// </summary>
        public List<CheckResult> Status { get; set; }
        /// <summary>
        /// current checking status
        /// </summary>
        public CheckStatus CurrentStatus { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Creates empty rows and results plus this instance's own domain caches; Header stays null
        /// until it is assigned.
        /// </summary>
        public EmailList()
        {
            Status = new List<CheckResult>();
            Rows = new List<List<string>>();
            _validDomains = new Dictionary<string, bool>();
            _mxRecords = new Dictionary<string, MxRecordCollection>();
        }
        #region Cleaning

        /// <summary>
        /// flow chart of all cleaning processes and chooses
        /// </summary>
        /// <param name="checkOptions"></param>
        public void Clean(MailCheckOptions checkOptions)
        {
            //make sure status array is size of rows
            InitClean();
            CheckOptions = checkOptions;

            // Stages run in this order because later ones skip or short-circuit rows that earlier
            // ones marked invalid: domain and SMTP checks skip such rows, and IsEmailValid returns
            // Invalid at once for any flagged row. A disabled stage still moves the main bar to
            // its milestone.
            if (checkOptions.Remove_Duplicates)
            {
                SetMainText("Remove Duplicates...");
                FindDuplicates();
                SetMainProgress(10);
            }
            else
            {
                SetMainProgress(10);
            }

            // Syntax runs after duplicates, so a repeated malformed address is already invalid, is
            // skipped here and keeps the duplicate response text.
            if (checkOptions.Remove_Invalid_Email)
            {
                SetMainProgress(20);
                SetMainText("Remove Invalid Email...");
                FindInvalidEmails();
            }
            else
            {
                SetMainProgress(20);
            }

            // Role words and spam traps test every row, including rows already marked invalid, so
            // their response text can replace an earlier one.
            if (checkOptions.Remove_Role_Spam)
            {

                SetMainText("Remove Role Spam...");
                FindRoleSpam();
                SetMainProgress(30);
            }
            else
            {
                SetMainProgress(30);
            }

            if (checkOptions.Remove_Spam_Traps)
            {

                SetMainProgress(60);
                SetMainText("Remove Spam Traps...");
                FindSpamTraps();
            }
            else
            {
                SetMainProgress(60);
            }

            // Domain lookups run before SMTP so that VerifySMTP can reuse each row's stored MX
            // records instead of querying DNS again.
            if (checkOptions.Verify_Domains)
            {
                SetMainText("Verifying Domains...");
                VerifyDomains();
                SetMainProgress(80);
            }
            else
            {
                SetMainProgress(80);
            }


            if (checkOptions.Verify_Emails)
            {
                SetMainText("Verifying Each Emails Through SMTP...");
                VerifySMTP();
                SetMainProgress(100);
            }
            else
            {
                SetMainProgress(100);
            }
            if (Finished != null) Finished();
        }

        /// <summary>
        /// add more rows to our list
        /// </summary>
        /// <param name="row"></param>
        public void AddRow(List<string> row)
        {
            // Adds a fresh CheckResult next to the row, so index i in Rows and Status keeps naming
            // the same email.
            Rows.Add(row);
            Status.Add(new EmailList.CheckResult());
        }

        /// <summary>
        /// initialize cleaning process
        /// </summary>
        public void InitClean()
        {
            // Results are rebuilt only when the counts differ. A list whose counts already match
            // keeps every flag from an earlier run, so a second Clean skips its invalid rows in
            // the stages that test Valid.
            if (Status == null || Status.Count != Rows.Count)
            {
                Status = new List<CheckResult>();
                for (int i = 1; i <= Rows.Count; i++)
                {
                    Status.Add(new EmailList.CheckResult());
                }
            }
            //maximum number of parallel checks
            Globals._parOptions.MaxDegreeOfParallelism = 16;

            // Reloaded on each InitClean, so edits to the settings take effect on the next clean;
            // both lists stay null until this runs, and FindSpamTraps and FindRoleSpam depend on
            // them.
            _spamtraps = GetSpamTraps();
            _roleWords = GetRoleWords();
        }

        /// <summary>
        /// find duplicate emails from list
        /// </summary>
        public void FindDuplicates()
        {
            // Every row already seen is kept here. A later row whose first cell equals an earlier
            // one (exact, case-sensitive comparison) is flagged, so the first occurrence stays
            // valid: for a, b, a only the third row is marked duplicate.
            List<List<string>> myDupList = new List<List<string>>();
            int index = 0;
            foreach (List<string> row in Rows)
            {
                // Rows that are already invalid are neither tested nor recorded, so they cannot
                // make a later copy count as a duplicate.
                if (Status[index].Valid)
                {
                    if (myDupList.Any(x => x[0] == row[0]))
                    {
                        Status[index].Duplicate = true;
                        Status[index].ServerResponse = "Duplicate Email";
                    }
                    else
                    {
                        Status[index].Duplicate = false;
                    }
                    // Added even when flagged; only the first cell matters for later comparisons.
                    myDupList.Add(row);
                    CurrentStatus = new CheckStatus() { CurrentCheck = Checks.Remove_Duplicates, CurrentEmail = row[0], CurrentIndex = index };
                    SetCurrentText("Checking Emails.. " + CurrentStatus.CurrentEmail);
                    SetCurrentProgress(index);
                }
                index++;
            }
        }

        /// <summary>
        /// check for invalid emails in list
        /// </summary>
        public void FindInvalidEmails()
        {
            int index = 0;
            foreach (List<string> row in Rows)
            {
                if (Status[index].Valid)
                {
                    // IsEmailAddressValid is a loose length, dot and @ test; the stricter library
                    // syntax check happens later, inside IsEmailValid.
                    if (!IsEmailAddressValid(row[0]))
                    {
                        Status[index].Invalid_Email = true;
                        Status[index].ServerResponse = "Email address not valid";
                    }
                    else
                    {
                        Status[index].Invalid_Email = false;
                    }
                    CurrentStatus = new CheckStatus() { CurrentCheck = Checks.Remove_Invalid_Email, CurrentEmail = row[0], CurrentIndex = index };
                    SetCurrentText("Checking Emails.. " + CurrentStatus.CurrentEmail);
                    SetCurrentProgress(index);
                }
                index++;
            }
        }

        /// <summary>
        /// verify every email domain
        /// </summary>
        public void VerifyDomains()
        {
            // Rows are checked up to 16 at a time, the limit set in InitClean. Each iteration
            // writes only its own Status entry, and the shared domain caches are touched only
            // under _lockObj.
            Parallel.For(0, Rows.Count, Globals._parOptions, (index) =>
            {
                if (Status[index].Valid)
                {

                    string domain = "";
                    List<string> row = Rows[index];
                    // Without an @ the domain stays empty and is looked up and cached under that
                    // empty key like any other domain.
                    if (row[0].Contains("@"))
                    {
                        domain = row[0].Substring((row[0].IndexOf('@') + 1));
                    }

                    // The cache is read under the lock, but the slow DNS lookup below runs outside
                    // it, so other rows are not blocked while it waits.
                    Tuple<bool, MxRecordCollection> cached = null;
                    lock (_lockObj)
                    {
                        if (_validDomains.Keys.Contains(domain))
                        {
                            cached = Tuple.Create(_validDomains[domain], _mxRecords[domain]);
                        }
                    }
                    if (cached != null)
                    {
                        // A cache hit copies the stored verdict and records but not the "No mail
                        // server on domain" text, which is set only for the row that performed the
                        // lookup.
                        Status[index].MXRecords = cached.Item2;
                        Status[index].Domain_Verification_Failed = !cached.Item1;
                    }
                    else
                    {
                        var check = IsDomainValid(domain);
                        Boolean result = check.Item1;
                        Status[index].MXRecords = check.Item2;
                        Status[index].Domain_Verification_Failed = !result;
                        if (!result) Status[index].ServerResponse = "No mail server on domain";
                        lock (_lockObj)
                        {
                            // Two rows of the same new domain can both miss the cache and both
                            // look it up. This re-check stops the second from adding the key
                            // again, which Dictionary.Add would reject with an exception.
                            if (!_validDomains.Keys.Contains(domain))
                            {
                                _validDomains.Add(domain, result);
                                _mxRecords.Add(domain, check.Item2);
                            }
                        }
                    }
                    // Written from several threads at once, so it holds whichever row reported
                    // last.
                    CurrentStatus = new CheckStatus() { CurrentCheck = Checks.Verify_Domains, CurrentEmail = row[0], CurrentIndex = index };
                    SetCurrentText("Checking Emails.. " + CurrentStatus.CurrentEmail);
                    SetCurrentProgress(index);
                }
            });
        }

        /// <summary>
        /// verify every email through its mail server
        /// </summary>
        public void VerifySMTP()
        {
            // Runs in parallel under the same limit. Each call opens its own SMTP connection, and
            // rows invalid after the earlier stages are skipped.
            Parallel.For(0, Rows.Count, Globals._parOptions, (index) =>
            {
                if (Status[index].Valid)
                {
                    List<string> row = Rows[index];
                    // The empty mailfrom argument has no effect, because IsEmailValid replaces it
                    // with the MailFrom setting.
                    var check = IsEmailValid(row[0], index, "");
                    Status[index].ServerResponse = check.Item2;
                    // Pauses only when a debugger is attached and the check returned a blank
                    // response.
                    if (check.Item2.Trim() == "" && Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                    // Setting this flag, even to false, clears Unchecked, so every row reaching
                    // this point counts as checked.
                    Status[index].Email_Verification_Failed = false;
                    // Valid keeps the row valid; Error sets Error without marking verification
                    // failed; Invalid, Invalid_Syntax, DNSError, Spam_Rejected and No_Mail_Server
                    // all mark verification failed and clear Valid.
                    if (check.Item1 == EmailSMTPResult.Valid)
                    {
                        Status[index].Valid = true;
                    }
                    else if (check.Item1 == EmailSMTPResult.Error)
                    {
                        Status[index].Email_Verification_Failed = false;
                        Status[index].Valid = false;
                        Status[index].Error = true;
                    }
                    else
                    {
                        Status[index].Email_Verification_Failed = true;
                        Status[index].Valid = false;
                    }
                    CurrentStatus = new CheckStatus() { CurrentCheck = Checks.Verify_SMTP, CurrentEmail = row[0], CurrentIndex = index };
                    SetCurrentText("Checking Emails.. " + CurrentStatus.CurrentEmail);
                    SetCurrentProgress(index);
                }
            });
        }

        /// <summary>
        /// Remove_Spam_Traps
        /// </summary>
        public void FindSpamTraps()
        {
            int index = 0;
            foreach (List<string> row in Rows)
            {
                // Only the text after @ is tested. With no @, IndexOf gives -1 and Substring(0)
                // passes the whole address on.
                int _atsignIndex = row[0].IndexOf("@");
                string mail_domain = row[0].Substring((_atsignIndex + 1));
                if (IsEmailSpamTrap(mail_domain))
                {
                    Status[index].Spam_Trap = true;
                    Status[index].ServerResponse = "Spam trap";
                }

                CurrentStatus = new CheckStatus() { CurrentCheck = Checks.Remove_Spam_Traps, CurrentEmail = row[0], CurrentIndex = index };
                SetCurrentText("Checking Emails.. " + CurrentStatus.CurrentEmail);
                SetCurrentProgress(index);
                index++;
            }
        }

        /// <summary>
        /// finding role spam words
        /// </summary>
        public void FindRoleSpam()
        {
            int index = 0;
            foreach (List<string> row in Rows)
            {
                int _atsignIndex = row[0].IndexOf("@");
                if (_atsignIndex == -1)
                {
                    _atsignIndex = row[0].Length;
                }
                string mail_username = row[0].Substring(0, _atsignIndex);
                if (IsEmailRoleSpam(mail_username))
                {
                    Status[index].Role_Spam = true;
                    Status[index].ServerResponse = "Role word";
                }

                CurrentStatus = new CheckStatus() { CurrentCheck = Checks.Remove_Role_Spam, CurrentEmail = row[0], CurrentIndex = index };
                SetCurrentText("Checking Emails.. " + CurrentStatus.CurrentEmail);
                SetCurrentProgress(index);
                index++;
            }
        }

        #endregion
        /// <summary>
        /// identify email validation syntax
        /// </summary>
        /// <param name="strIn"></param>
        /// <returns></returns>
        public bool IsEmailAddressValid(string strIn)
        {
            // Return true if strIn is in valid e-mail format. 
            // Return value
            Boolean EmailOK = true;

            if (EmailOK)
            { // Basic syntax check
                if (strIn.Length < 5)
                {
                    EmailOK = false;
                }
            }

            if (EmailOK)
            { // Look for period
                if (!strIn.Contains("."))
                {
                    EmailOK = false;
                }
            }

            if (EmailOK)
            { // Look for @
                if (!strIn.Contains("@"))
                {
                    EmailOK = false;
                }
            }

            if (EmailOK)
            {
                // Split
                string[] Pieces = strIn.Split('@');
                //Ensure there is a part after the @
                if (Pieces.Length > 1)
                {
                    // Only the text between the first and second @ is measured: 'ab.c@' has an
                    // empty second piece and fails, while 'a.b@cd' passes because 'cd' has two
                    // characters.
                    if (Pieces[1].Length < 2)
                    { // domain must be at least two characters
                        EmailOK = false;
                    }
                }
                else
                {
                    EmailOK = false;
                }
            }

            return EmailOK;
        }

        /// <summary>
        /// get all emails from text that seperated text by line or commas or something
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static List<string> GetEmailsFromText(string text)
        {

            var arr = text.Replace(",", "\n").Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            var mailList = new List<string>();
            foreach (var str in arr)
            {
                if (!string.IsNullOrWhiteSpace(str))
                {
                    mailList.Add(str.Trim());
                }
            }
            return mailList;
        }

        /// <summary>
        /// for finding duplicated emails and show dialog
        /// </summary>
        /// <param name="listemails"></param>
        public List<List<string>> ListEmailsDuplicates(List<List<string>> listemails)
        {
            List<List<string>> mails = new List<List<string>>();
            List<string> emails = new List<string>();
            for (int i = 0; i <= listemails.Count - 1; i++)
            {
                List<string> row = listemails[i];
                emails.Add(row[0]);
            }

            if (emails.Count > 0)
            {
                // Each address seen more than once is returned a single time as a one-cell row, in
                // order of first appearance: for a, b, a, a, b, c the result is a, then b.
                // Comparison is exact and case-sensitive.
                string[] findduplicates = emails
                    .GroupBy(x => x)
                    .Where(group => group.Count() > 1)
                    .Select(group => group.Key)
                    .ToList().ToArray();
                foreach (string val in findduplicates)
                {
                    List<string> ml = new List<string>();
                    ml.Add(val);
                    mails.Add(ml);
                }
            }
            return mails;
        }


        /// <summary>
        /// show specific domains that saved in emails
        /// </summary>
        /// <param name="listemails"></param>
        /// <param name="domainname"></param>
        public List<List<string>> ListEmailsDomains(List<List<string>> listemails, string domainname)
        {
            List<List<string>> mails = new List<List<string>>();
            List<string> emails = new List<string>();
            for (int i = 0; i <= listemails.Count - 1; i++)
            {
                List<string> row = listemails[i];
                emails.Add(row[0]);
            }
            if (emails.Count > 0)
            {
                List<string> findhosts = emails.Where(x => x.Contains(domainname)).ToList();
                foreach (string val in findhosts)
                {
                    List<string> ml = new List<string>();
                    ml.Add(val);
                    mails.Add(ml);
                }
            }
            return mails;
        }

        #region spam words for email and domains

        /// <summary>
        /// get spamtraps from setting list
        /// </summary>
        /// <returns></returns>
        private List<string> GetSpamTraps()
        {
            // Split on commas only; spaces around an entry are kept as part of that entry.
            return Properties.Settings.Default.SpamTraps.Split(',').ToList();
        }

        /// <summary>
        /// list of spam traps words
        /// </summary>
        List<string> _spamtraps;

        /// <summary>
        /// is the email from spam traps list
        /// </summary>
        /// <param name="eml"></param>
        /// <returns></returns>
        public bool IsEmailSpamTrap(string eml)
        {
            // Substring test against the domain part: an entry matches any domain that contains
            // it.
            foreach (string st in _spamtraps)
            {
                if (eml.Contains(st))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// get role word from settings
        /// </summary>
        /// <returns></returns>
        public List<string> GetRoleWords()
        {
            return Properties.Settings.Default.RoleSpamWords.Split(',').ToList();
        }

        /// <summary>
        /// list of all role spam words
        /// </summary>
        List<string> _roleWords;

        /// <summary>
        /// is the email from role spam list
        /// </summary>
        /// <param name="eml"></param>
        /// <returns></returns>
        public bool IsEmailRoleSpam(string eml)
        {
            foreach (string st in _roleWords)
            {
                // Whole-string, case-sensitive equality, so 'Info' does not match an entry 'info'.
                if (eml == st)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region domains methods

        /// <summary>
        /// dictionary contains key= domain & valid for each mail domain in list
        /// </summary>
        public Dictionary<string, bool> _validDomains;

        /// <summary>
        /// dictionary contains key= domain & MXRecords for each mail domain in list
        /// </summary>
        public Dictionary<string, MxRecordCollection> _mxRecords;


        /// <summary>
        /// checking if domain is valid and contains mail server
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        public Tuple<bool, MxRecordCollection> IsDomainValid(string domain)
        {
            MxRecordCollection mxRecords = null;
            try
            {
                mxRecords = ActiveUp.Net.Mail.Validator.GetMxRecords(domain);
            }
            catch (Exception)
            {
                // the look-up failed: the domain is not known to have a mail server
            }
            // Any lookup exception is swallowed and reported as invalid with null records. An
            // empty result is also invalid, but the empty collection is returned and later cached.
            if (mxRecords != null && mxRecords.Count > 0)
            {
                return new Tuple<bool, MxRecordCollection>(true, mxRecords);
            }
            else
            {
                return new Tuple<bool, MxRecordCollection>(false, mxRecords);
            }
        }
        #endregion

        #region IsEmailValid using SMTP and check DNS and Server
        /// <summary>
        /// Guards _validDomains and _mxRecords, which VerifyDomains reads and fills from parallel
        /// iterations; both are added together, so their keys stay identical.
        /// </summary>
        object _lockObj = new object();
        /// <summary>
        /// Returns a result kind and response text. Rows flagged by earlier stages return Invalid
        /// without network traffic; then comes a library syntax check, then MX records from
        /// VerifyDomains or a fresh lookup. It then connects to the preferred exchange, sends EHLO
        /// with a HELO fallback and tries VRFY. If VRFY is refused, it sends MAIL FROM and RCPT TO;
        /// no message data is sent.
        /// </summary>
        public Tuple<EmailSMTPResult, string> IsEmailValid(string email, int index, string mailfrom = "")
        {
            // The mailfrom argument is always replaced by the MailFrom setting; if that setting is
            // empty, postmaster at the recipient's domain is used further down.
            mailfrom = Properties.Settings.Default.MailFrom;
            if (Status[index].Duplicate || Status[index].Domain_Verification_Failed || Status[index].Spam_Trap || Status[index].Role_Spam || Status[index].Invalid_Email)
            {
                return Tuple.Create(EmailSMTPResult.Invalid, "Not Valid");
            }
            if (!ActiveUp.Net.Mail.Validator.ValidateSyntax(email))
            {
                return Tuple.Create(EmailSMTPResult.Invalid_Syntax, "Email syntax invalid");
            }
            try
            {
                // The domain is the second piece when split on @. If there is none, the
                // IndexOutOfRangeException reaches the outer catch and yields Spam_Rejected.
                string domain = email.Split(new char[] { '@' })[1];
                Tuple<EmailSMTPResult, string> result;
                // Create a new instance of the Smtp class.
                SmtpClient smtp = new SmtpClient();
                // Thirty-second limits on each send and receive stop one slow server from holding
                // a parallel worker for long.
                smtp.SendTimeout = 30000;
                smtp.ReceiveTimeout = 30000;

                MxRecordCollection mxRecords = new MxRecordCollection();
                try
                {
                    if (Status[index].MXRecords != null)
                    {
                        // Records stored by VerifyDomains are reused; a stored empty collection
                        // leads to No_Mail_Server below without a new lookup.
                        mxRecords = Status[index].MXRecords;
                    }
                    else
                    {
                        mxRecords = ActiveUp.Net.Mail.Validator.GetMxRecords(domain);
                    }
                }
                catch (Exception ex)
                {
                    return Tuple.Create(EmailSMTPResult.DNSError, ex.Message);
                }

                // Connect to the server.
                try
                {
                    if (mxRecords.Count > 0)
                    {
                        // Only the preferred exchange is tried. A failed connection returns Error,
                        // not a rejection, so the row is not marked as a failed verification.
                        string mxDomain = mxRecords.GetPrefered().Exchange;
                        smtp.Connect(mxDomain);
                    }
                    else
                    {
                        return Tuple.Create(EmailSMTPResult.No_Mail_Server, "Domain has no mail server");
                    }
                }
                catch (Exception ex)
                {

                    return Tuple.Create(EmailSMTPResult.Error, ex.Message);
                }
                // Say Ehlo (or Helo if the server doesn't understand Ehlo)
                try
                {
                    // Dns.GetHostName supplies the local machine name for the greeting; any
                    // failure of EHLO falls back to HELO on the same connection.
                    smtp.Ehlo(System.Net.Dns.GetHostName());
                }
                catch (Exception)
                {
                    smtp.Helo(System.Net.Dns.GetHostName());
                }
                // Is VRFY allowed on server?
                var vrfyResult = Verify(smtp, email);

                // A 250 reply to VRFY is taken as proof that the mailbox exists; any other reply
                // or error moves on to the envelope test.
                if (vrfyResult.Item1)
                {
                    result = Tuple.Create(EmailSMTPResult.Valid, "Email Verified");
                }
                else
                {
                    try
                    {
                        if (mailfrom == "")
                        {
                            mailfrom = "postmaster@" + domain;
                        }
                        // If RCPT TO completes, the address counts as valid; any exception from
                        // either command becomes Spam_Rejected carrying that exception's message.
                        smtp.MailFrom(mailfrom);
                        smtp.RcptTo(email);
                        result = Tuple.Create(EmailSMTPResult.Valid, "Email Verified");
                    }
                    catch (Exception ex)
                    {
                        result = Tuple.Create(EmailSMTPResult.Spam_Rejected, ex.Message);
                        // Don't need to catch anything, as this means the email address is invalid 
                        //                    * Due to using 'VRFY' all email address on the server
                        //                    * will be marked as correct, however sending a test
                        //                    * email will still appear in the log and a bounce message will be sent. 
                    }
                }

                //disconnect server
                smtp.Disconnect();
                return result;
            }
            catch (Exception ex)
            {
                // Classified by type name: socket failures count as Error, and every other
                // exception counts as Spam_Rejected.
                if (ex.GetType().Name == "SocketException")
                {
                    return Tuple.Create(EmailSMTPResult.Error, ex.Message);
                }
                else
                {

                    return Tuple.Create(EmailSMTPResult.Spam_Rejected, ex.Message);
                }
            }

        }

        /// <summary>
        /// get verify email result
        /// </summary>
        /// <param name="smtp"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private Tuple<bool, string> Verify(SmtpClient smtp, string address)
        {
            try
            {
                // Only reply code 250 is accepted. Command throws on anything else, and the catch
                // turns that into false with the message.
                var res = Command(smtp, "vrfy " + address, new List<string>(new string[] { "250" }));

                return new Tuple<bool, string>(true, res);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, string>(false, ex.Message);
            }
        }

        /// <summary>
        /// sending command to server
        /// </summary>
        /// <param name="smtp"></param>
        /// <param name="command"></param>
        /// <param name="expectedResponseCode"></param>
        /// <returns></returns>
        public string Command(SmtpClient smtp, string command, List<string> expectedResponseCode)
        {
            // Writes the command directly on the client's stream, ASCII-encoded and ending in
            // CRLF. The byte count equals the string length plus two, because ASCII gives one byte
            // per character.
            smtp.GetStream().Write(System.Text.Encoding.ASCII.GetBytes(command + "\r\n"), 0, command.Length + 2);
            System.IO.StreamReader oRead = new System.IO.StreamReader(smtp.GetStream(), System.Text.Encoding.ASCII);
            System.Text.StringBuilder oResponse = new System.Text.StringBuilder();
            string sLine = "";

            sLine = oRead.ReadLine();
            if (sLine != null)
            {
                // Only the first reply line is read, and its first three characters are the code:
                // '250 ok' gives '250'.
                var rspcode = sLine.Substring(0, 3);
                if (expectedResponseCode.Contains(rspcode))
                  {
                      oResponse.Append(sLine + ActiveUp.Net.Mail.Tokenizer.NewLine);
                  } 
                else
                  {
                      throw new ActiveUp.Net.Mail.SmtpException("Command \"" + command + "\" failed : " + sLine);
                  }
            }
            else
            {
                // A null line means the stream ended before any reply arrived.
                throw new ActiveUp.Net.Mail.SmtpException("Could not read response from the server. The connection has been closed by the remote server.");
            }

            return oResponse.ToString();
        }
        #endregion

        /// <summary>
        /// for checking emails machine with each server
        /// </summary>
        public class CheckStatus : EventArgs
        {
            /// <summary>
            /// Progress snapshot naming the stage, the row index and the address; each stage
            /// replaces CurrentStatus with a new one for every row it reports.
            /// </summary>
            public Checks CurrentCheck;
            public int CurrentIndex;
            public string CurrentEmail;
        }

        /// <summary>
        /// mail cleaning options
        /// </summary>
        public class MailCheckOptions
        {
            /// <summary>
            /// Every stage is off unless set; Clean runs only the stages whose flag is true.
            /// </summary>
            public bool Remove_Duplicates = false;
            public bool Remove_Role_Spam = false;
            public bool Remove_Spam_Traps = false;
            public bool Remove_Invalid_Email = false;
            public bool Verify_Domains = false;
            public bool Verify_Emails = false;
        }

        /// <summary>
        /// check result for email checking in result list
        /// </summary>
        public class CheckResult
        {
            /// <summary>
            /// A new result starts unchecked and valid. A stage flag set to true turns Valid off,
            /// and nothing in this class turns it back on except assigning Valid directly.
            /// </summary>
            public CheckResult()
            {
                Unchecked = true;
                Valid = true;
                Error = false;
            }

            public bool Unchecked = true;
            public bool Error = false;
            public bool Valid = true;
            public string ServerResponse;
            private bool _duplicate = false;
            private bool _rolespam = false;
            private bool _spamTrap = false;
            private bool _invalidEmail = false;
            private bool _domainFailed = false;
            private bool _emailVerifyFailed = false;

            private bool _refused = false;

            public MxRecordCollection MXRecords = null;

            /// <summary>
            /// Each check flag's setter clears Unchecked even when given false, and clears Valid
            /// when given true; setting false never restores Valid.
            /// </summary>
            public bool Duplicate
            {
                get
                {
                    return _duplicate;
                }
                set
                {
                    _duplicate = value;
                    Unchecked = false;
                    if (value)
                    {
                        Valid = false;
                    }
                }
            }
            public bool Role_Spam
            {
                get
                {
                    return _rolespam;
                }
                set
                {
                    _rolespam = value;
                    Unchecked = false;
                    if (value)
                    {
                        Valid = false;
                    }
                }
            }
            public bool Spam_Trap
            {
                get
                {
                    return _spamTrap;
                }
                set
                {
                    _spamTrap = value;
                    Unchecked = false;
                    if (value)
                    {
                        Valid = false;
                    }
                }
            }
            public bool Invalid_Email
            {
                get
                {
                    return _invalidEmail;
                }
                set
                {
                    _invalidEmail = value;
                    Unchecked = false;
                    if (value)
                    {
                        Valid = false;
                    }
                }
            }
            public bool Domain_Verification_Failed
            {
                get
                {
                    return _domainFailed;
                }
                set
                {
                    _domainFailed = value;
                    Unchecked = false;
                    if (value)
                    {
                        Valid = false;
                    }
                }
            }
            public bool Email_Verification_Failed
            {
                get
                {
                    return _emailVerifyFailed;
                }
                set
                {
                    _emailVerifyFailed = value;
                    Unchecked = false;
                    if (value)
                    {
                        Valid = false;
                    }
                }
            }

            /// <summary>
            /// when email verification refused by antispam
            /// </summary>
            public bool Refused_By_Antispam
            {
                // Unlike the other flags, this one changes Unchecked, Valid and Error only when
                // set to true. GetStatus then reports Error unless a failed-check flag makes it
                // Invalid.
                get
                {
                    return _refused;
                }
                set
                {
                    _refused = value;
                    if (value)
                    {
                        Unchecked = false;
                        Valid = false;
                        Error = true;
                    }
                }
            }



            /// <summary>
            /// Priority order: any failed check gives Invalid, even when Error is set; then
            /// Unchecked, then Error, then Valid. A checked, error-free row that is not Valid and
            /// has no failed flag falls back to Error. CheckStatus here is the enum nested in this
            /// class, not the outer CheckStatus class.
            /// </summary>
            public CheckStatus GetStatus()
            {
                if (Duplicate || Role_Spam || Spam_Trap || Invalid_Email || Domain_Verification_Failed || Email_Verification_Failed)
                {
                    return CheckStatus.Invalid;
                }
                else if (Unchecked)
                {
                    return CheckStatus.Unchecked;
                }
                else if (Error)
                {
                    return CheckStatus.Error;
                }
                else if (Valid)
                {
                    return CheckStatus.Valid;
                }
                else
                {
                    return CheckStatus.Error;
                }
            }

            public enum CheckStatus
            {
                Valid = 1,
                Invalid = 2,
                Unchecked = 3,
                Inconclusive = 4,
                Error = 5
            }

        }

    }

}
