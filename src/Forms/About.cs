/*
 * Fills a dialog with three labelled rows, the program name with Globals.Version, the assembly's
 * product version and the company name, and hides the cancel button.
 */
using System.Windows.Forms;

namespace List_Janitor
{
    public class About : DialogForm
    {
        public About() : base("About " + Globals.APP_NAME)
        {
            AddRow("Program:", new Label() { Text = Globals.APP_NAME + " " + Globals.Version });
            AddRow("Version:", new Label() { Text = Application.ProductVersion });
            AddRow("Company:", new Label() { Text = Globals.COMPANY_NAME });
            btnCancel.Visible = false;
        }
    }
}
