namespace List_Janitor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Janitor
    {
        /// <summary>
        /// Check if the string is a valid email address
        /// </summary>
        /// <param name="strIn">The email address</param>
        public bool IsValidEmail(string strIn)
        {
            bool valid = true;

            if (valid && strIn.Length < 5)
            {
                valid = false;
            }

            if (valid && !strIn.Contains("."))
            {
                valid = false;
            }

            if (valid && !strIn.Contains("@"))
            {
                valid = false;
            }

            if (valid)
            {
                string[] emails = strIn.Split('@');

                if (emails.Length > 1)
                {
                    if (emails[1].Length < 2)
                    {
                        valid = false;
                    }
                }
                else
                {
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Gets the emails from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>List&lt;System.String&gt;.</returns>
        public static List<string> GetEmailsFromText(string text)
        {
            string[] emailsinrange = text.Replace(",", "\n").Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> emails = new List<string>();

            foreach (string line2 in emailsinrange)
            {
                if (!string.IsNullOrWhiteSpace(line2))
                {
                    emails.Add(line2.Trim());
                }
            }

            return emails;
        }

        /// <summary>
        /// List all duplicates email address from the list.
        /// </summary>
        /// <param name="listemails">The list of emails.</param>
        public static EmailList ListEmailsDuplicates(EmailList listemails)
        {
            if (listemails.Rows.Count > 0)
            {
                if (listemails.Rows[0].Count > 1)
                {
                    var newl = listemails.Rows.GroupBy(x => x[0])
                        .Where(gr => gr.Count() > 1)
                        .Select(c => c.ToList()[0])
                        .ToList()
                        .Where(zz => zz.Count > 1).ToList();

                    listemails.Rows.Clear();
                    listemails.Status.Clear();
                    foreach (List<string> lb in newl)
                    {
                        listemails.AddRow(lb);
                    }
                }
                else
                {
                    List<string> listm = new List<string>();

                    for (int i = 0; i <= listemails.Rows.Count - 1; i++)
                    {
                        List<string> strList2 = listemails.Rows[i];
                        listm.Add(strList2[0]);
                    }

                    listemails.Rows.Clear();
                    listemails.Status.Clear();

                    if (listm.Count > 0)
                    {
                        foreach (string b in listm.GroupBy(x => x)
                            .Where(group => group.Count() > 1)
                            .Select(group => group.Key)
                            .ToList())
                        {
                            List<string> mb = new List<string>();
                            mb.Add(b);
                            listemails.AddRow(mb);
                        }
                    }
                }
            }
            return listemails;
        }

        /// <summary>
        /// List of emails selected domain Name.
        /// </summary>
        /// <param name="listemails">The listemails.</param>
        /// <param name="domainname">The domainname.</param>
        /// <returns>List&lt;List&lt;System.String&gt;&gt;.</returns>
        public static List<List<string>> ListEmailsDomains(List<List<string>> listemails, string domainname)
        {
            List<List<string>> newl = new List<List<string>>();

            for (int i = 0; i <= listemails.Count - 1; i++)
            {
                List<string> strList2 = listemails[i];
                if (strList2.Count > 0)
                {
                    if ((strList2[0].Contains("@")) && (strList2[0].Contains(".")))
                    {
                        if (strList2[0].Split('@')[1] == domainname)
                        {
                            newl.Add(strList2);
                        }
                    }
                }
            }
            return newl;
        }
    }
}
