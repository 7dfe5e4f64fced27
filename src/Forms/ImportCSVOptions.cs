/*
 * Asks for the delimiter of the CSV file at Filename and the name of its e-mail column. Filename
 * must be set before a delimiter is chosen, because the handler given with the delimiter chooser
 * re-reads the file's header with that delimiter and lists the column names. Accepting stores the
 * delimiter character and the column name for the caller.
 */
using System.IO;
using System.Windows.Forms;
using CsvHelper;
using CsvHelper.Configuration;

namespace List_Janitor
{
    /// <summary>
    /// the delimiter of a CSV file and the column that holds the e-mail addresses
    /// </summary>
    public class ImportCSVOptions : DialogForm
    {
        /// <summary>
        /// Kept in the same order as the display names filled on Load, so a chooser index maps
        /// straight to its character: index 2, "Tab", gives the tab character.
        /// </summary>
        private static readonly string[] Delimiters = { ",", ";", "\t", "|" };
        private ComboBox cmbDelimiter;
        private ComboBox cmbEmailCol;

        public string Filename { get; set; }
        public string Delimiter { get; set; }
        public string EmailCol { get; set; }

        public ImportCSVOptions() : base("Import CSV Options")
        {
            cmbDelimiter = AddChooser("Delimiter:", (sender, e) => Fill(cmbEmailCol, ReadHeader()));
            cmbEmailCol = AddChooser("Email Column:", null);
            Load += (sender, e) => Fill(cmbDelimiter, new[] { "Comma ,", "Semicolon ;", "Tab", "Pipe |" });
        }

        private string[] ReadHeader()
        {
            // The file is opened again on each delimiter choice; a missing or locked file throws
            // here.
            using (TextReader reader = File.OpenText(Filename))
            {
                CsvReader parser = new CsvReader(reader, new Configuration() { Delimiter = Delimiters[cmbDelimiter.SelectedIndex] });
                // Read must come first: CsvHelper takes the header from the current record, so the
                // file's first line becomes the column names.
                parser.Read();
                parser.ReadHeader();
                return parser.Context.HeaderRecord;
            }
        }

        protected override void Accept()
        {
            Delimiter = Delimiters[cmbDelimiter.SelectedIndex];
            EmailCol = cmbEmailCol.Text;
        }
    }
}
