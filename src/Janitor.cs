/*
 * Cleans up lists of email addresses with a loose shape check for one address, a splitter for
 * pasted text, and filters that narrow row lists to duplicates or to one domain. Rows are lists of
 * strings whose first cell holds the address. ListEmailsDuplicates rewrites the EmailList it is
 * given, while ListEmailsDomains builds a new list.
 */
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

            foreach (string line in emailsinrange)
            {
                if (!string.IsNullOrWhiteSpace(line))
                {
                    emails.Add(line.Trim());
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
                // Only the first row's cell count picks the branch, and an empty list is returned
                // untouched.
                if (listemails.Rows[0].Count > 1)
                {
                    // Rows are grouped by address, and for each address seen more than once only
                    // the first row of its group is kept, so the other columns of later copies are
                    // lost.
                    var duplicates = listemails.Rows.GroupBy(x => x[0])
                        .Where(gr => gr.Count() > 1)
                        .Select(c => c.ToList()[0])
                        .ToList()
                        .Where(x => x.Count > 1).ToList();

                    // Rows and Status are both cleared before the kept rows are added back through
                    // AddRow on the same instance that is returned.
                    listemails.Rows.Clear();
                    listemails.Status.Clear();
                    foreach (List<string> row in duplicates)
                    {
                        listemails.AddRow(row);
                    }
                }
                else
                {
                    List<string> emails = new List<string>();

                    for (int i = 0; i <= listemails.Rows.Count - 1; i++)
                    {
                        List<string> row = listemails.Rows[i];
                        emails.Add(row[0]);
                    }

                    listemails.Rows.Clear();
                    listemails.Status.Clear();

                    if (emails.Count > 0)
                    {
                        // Each repeated address is added once as a one-cell row, so a, b, a, a
                        // gives just a.
                        foreach (string email in emails.GroupBy(x => x)
                            .Where(group => group.Count() > 1)
                            .Select(group => group.Key)
                            .ToList())
                        {
                            List<string> row = new List<string>();
                            row.Add(email);
                            listemails.AddRow(row);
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
            List<List<string>> rows = new List<List<string>>();

            for (int i = 0; i <= listemails.Count - 1; i++)
            {
                List<string> row = listemails[i];
                if (row.Count > 0)
                {
                    if ((row[0].Contains("@")) && (row[0].Contains(".")))
                    {
                        if (row[0].Split('@')[1] == domainname)
                        {
                            rows.Add(row);
                        }
                    }
                }
            }
            return rows;
        }
    }
}
