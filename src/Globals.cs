using ActiveUp.Net.Mail;
using List_Janitor.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;

namespace List_Janitor
{
    public class Globals
    {
        /// <summary>
        /// current app version
        /// </summary>
        public static AppVer Version = AppVer.Pro;
        /// <summary>
        /// company name
        /// </summary>
        public const string COMPANY_NAME = "ValteVia";
        /// <summary>
        /// apllication name
        /// </summary>
        public static string APP_NAME = "List Janitor";
        /// <summary>
        /// program updater exe
        /// </summary>
        public const string APP_UPDATER = "AppUpdater.exe";
        /// <summary>
        /// language folder name
        /// </summary>
        public const string LANGUAGES_PATH = "\\langs\\";

        /// <summary>
        /// available version for app
        /// </summary>
        public enum AppVer
        {
            Elite = 1,
            Pro = 2,
            Ace = 3,
            Agency = 4,
            Reseller = 5,
            WhitLabel = 6,
            EmailJeet = 7
        }

        #region Functions

        /// <summary>
        /// get absolute path of application
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string GetAppDir(string filename)
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), filename);
        }

        public static string GetAppDir()
        {
            return Path.GetDirectoryName(Application.ExecutablePath);
        }

        public static string GetAppPath()
        {
            return Path.GetDirectoryName(Application.ExecutablePath);
        }

        public static string GetAppDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + COMPANY_NAME + @"\" + APP_NAME;
        }

        public static void CreateAppDataPath()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(path + @"\" + COMPANY_NAME))
            {
                Directory.CreateDirectory(path + @"\" + COMPANY_NAME);
            }

            if (!Directory.Exists(path + @"\" + COMPANY_NAME + @"\" + APP_NAME))
            {
                Directory.CreateDirectory(path + @"\" + COMPANY_NAME + @"\" + APP_NAME);
            }
        }

        public static string GetFilename(string fullpath)
        {
            return fullpath.Substring(fullpath.LastIndexOf(@"\") + 1);
        }

        /// <summary>
        /// removes the http:// or https:// prefix from url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string RemoveHttp(string url)
        {
            url = url.Replace("http://", "").Replace("https://", "");
            return url;
        }

        /// <summary>
        /// get only the host part of url, without scheme and path
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetOnlyDomain(string url)
        {
            url = url.Replace("http://", "").Replace("https://", "");
            if (url.Contains("/"))
            {
                int removeStart = url.IndexOf("/");
                url = url.Substring(0, removeStart);
            }
            return url;
        }

        public static string ShortenNums(int num)
        {
            if (num < 1000)
            {
                return num.ToString();
            }
            else if (num < 999500)
            {
                return Math.Round((decimal)num / 1000).ToString() + "K";
            }
            else if (num >= 999500)
            {
                return Math.Round((decimal)num / 1000000).ToString() + "M";
            }
            else
            {
                return num.ToString();
            }
        }

        #endregion

        #region Colors
        /// <summary>
        /// editor grid background color
        /// </summary>
        public static readonly Color GRID_BG_COLOR = Color.BlanchedAlmond;

        /// <summary>
        /// SMTP verified valid email forecolor
        /// </summary>
        public static readonly Color GRID_VERIFIED_FORCOLOR = Color.Green;

        /// <summary>
        /// SMTP verified invalid email forecolor
        /// </summary>
        public static readonly Color GRID_REJECTED_FORCOLOR = Color.Red;

        /// <summary>
        /// Error response from server forecolor
        /// </summary>
        public static readonly Color GRID_ERROR_FORCOLOR = Color.Orange;

        #endregion

        public static Language Language;

        /// <summary>
        /// This is the ThreadOptions
        /// set your limit for more control on processor
        /// </summary>
        public static ParallelOptions _parOptions = new ParallelOptions();

        public static DuplicatesEmails DuplicatesEmails;

        public static SubListByCount SubListByCount;

        public static DomainStats DomainStats;

        public static DomainSubList DomainSubList;

        public static NewListDialog NewListDialog;

        public static SubListByColumn SubListByColumn;

        public static DateRangeList DateRangeList;

        /// <summary>
        /// this is to verify each email or domain only one time if other emails has the same domain it will be faster, use dictionary (one root key and many values)
        /// key: domain value: valid (true or false)
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, bool> _validDomains;

        /// <summary>
        /// this is to verify each email or domain only one time if other emails has the same domain it will be faster, use dictionary (one root key and many values)
        /// key: domain value: MXRecords (Prefered to connect to the smtp server)
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, MxRecordCollection> _mxRecords;

        public static Main Main = null;

        public static Status Status = null;
    }
}
