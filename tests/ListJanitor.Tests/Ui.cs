using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using List_Janitor;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ListJanitor.Tests
{
    /// <summary>
    /// drives the program as a user does: Main created as Program creates it, its handlers called, the windows they open answered
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// the program's fields and handlers are private, and some are static
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static Main NewMain()
        {
            // the test host runs from the SDK's folder: the language file goes where the program looks for it, beside the exe
            string langs = Path.Combine(Globals.GetAppPath(), "langs", "en");
            Directory.CreateDirectory(langs);
            // overwritten each time, so a file from an earlier run does no harm
            System.IO.File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "langs", "en", "en.json"), Path.Combine(langs, "en.json"), true);
            Globals.Language = new Language(Language.Lang.en);
            // the program reaches its window through Globals.Main
            Globals.Main = new Main();
            // _lists is static, so lists of an earlier test stay until cleared here
            Lists.Clear();
            // shown so that its controls exist and it is visible
            Globals.Main.Show();
            return Globals.Main;
        }

        public static List<EmailList> Lists
        {
            get { return (List<EmailList>)typeof(Main).GetField("_lists", Any).GetValue(null); }
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, Any).Invoke(owner, args);
        }

        /// <summary>a click on the control whose handler this is</summary>
        public static void Click(object owner, string handler)
        {
            // handlers get a null sender, as only EventArgs are read
            Call(owner, handler, null, EventArgs.Empty);
        }

        /// <summary>the next window of type T that opens is handed to act</summary>
        public static void Answer<T>(Action<T> act) where T : Form
        {
            Answer(f => f is T, f => act((T)f));
        }

        /// <summary>the next message box that opens is answered with the button; returns its title</summary>
        public static Func<string> AnswerMessage(string button = "OK")
        {
            string title = null;
            // message boxes are found by the name of their window's type, the button by its text
            Answer(f => f.GetType().Name == "MessageBoxForm", f => { title = f.Text; Press(f, button); });
            return () => title;
        }

        static void Answer(Func<Form, bool> match, Action<Form> act)
        {
            // a Forms timer ticks on the window thread, also inside a modal window's loop, so act
            // runs while the handler still waits
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // only a visible window is answered, not one still being built or already hidden
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    // disposed before act: act may open a nested loop in which a second tick would
                    // answer again
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        /// <summary>the next file dialog that opens is answered with the path and the button</summary>
        public static void AnswerFile(string path, string button)
        {
            Answer(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm", f =>
            {
                // the editable combo box is the file name box
                All<ComboBox>(f).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Press(f, button);
            });
        }

        /// <summary>imports the file through the Import button, as a user does</summary>
        public static EmailList Import(Main main, string path)
        {
            AnswerFile(path, "Open");
            Click(main, "tsImportList_Click");
            // an imported list is added last
            return Lists.Last();
        }

        /// <summary>a text list of the addresses, imported</summary>
        public static EmailList ImportText(Main main, string name, params string[] addresses)
        {
            return Import(main, File(name + ".txt", addresses));
        }

        /// <summary>a CSV list with a semicolon, imported with its Email column</summary>
        public static EmailList ImportCsv(Main main, params string[] lines)
        {
            Answer<ImportCSVOptions>(f =>
            {
                // index 1 is the semicolon delimiter
                All<ComboBox>(f).First().SelectedIndex = 1;
                All<ComboBox>(f).Last().SelectedItem = "Email";
                Press(f, "Ok");
            });
            return Import(main, File("people.csv", lines));
        }

        public static void Select(Main main, EmailList list)
        {
            // rows of lvwListNames follow the order of the lists
            Get<ListView>(main, "lvwListNames").Items[Lists.IndexOf(list)].Selected = true;
        }

        /// <summary>handles the window's messages until done</summary>
        public static void Wait(Func<bool> done)
        {
            // gives up after 30 seconds without failing; the test's asserts report it
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            // each control before its children, so First and Last follow that order
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All<Control>(c))).OfType<T>();
        }

        public static void Press(Control form, string button)
        {
            // "&" marks a shortcut letter, so "&Ok" is pressed as "Ok"
            All<Button>(form).First(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        /// <summary>a path in a new temporary folder</summary>
        public static string NewPath(string name)
        {
            // a new folder for each file, so files of the same name do not clash
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>a file of the given lines in a new temporary folder</summary>
        public static string File(string name, params string[] lines)
        {
            string path = NewPath(name);
            System.IO.File.WriteAllLines(path, lines);
            return path;
        }
    }
}
