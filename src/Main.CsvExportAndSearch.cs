/*
 * Exports rows of the list selected in lvwListNames to CSV, filtered by each row's status flags,
 * and runs a search that builds a filtered deep copy of that list into _curList for display.
 * Export and search both find the list by converting the Tag of the first selected list item to an
 * int and using it as a key into Main._lists. The context-menu actions then edit or delete rows of
 * _curList by the indices selected in lvwEmails, so they rely on _curList's Rows and Status lining
 * up with the rows ShowListData last displayed. The menu click handlers only forward a status
 * value to ExportCSV or ExportTxt.
 */
using CsvHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace List_Janitor
{
    public partial class Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copies the matching rows of the selected list into a new EmailList, then asks for a file
        /// and writes them out. Nothing happens when no list exists or none is selected.
        /// </summary>
        private void ExportCSV(EmailList.ExportStatus Result)
        {
            if (Main._lists != null && Main._lists.Count > 0 &&
                this.lvwListNames.SelectedItems.Count > 0)
            {
                EmailList newlist = new EmailList();
                int listid = Convert.ToInt32(this.lvwListNames.SelectedItems[0].Tag);
                EmailList list = Main._lists[listid];
                // Rows and Status are read at the same index, so Status must have at least as many
                // entries as Rows.
                int count = list.Rows.Count;
                bool status = false;
                for (int i = 0; i < count; i++)
                {
                    // Rows still marked Unchecked are left out of the Verified, Rejected and Error
                    // exports. Verified needs Valid, Rejected needs Valid to be false, and Error
                    // needs the Error flag.
                    if (Result == EmailList.ExportStatus.Verified)
                    {
                        status = (list.Status[i].Valid && list.Status[i].Unchecked == false);
                    }
                    else if (Result == EmailList.ExportStatus.Rejected)
                    {
                        status = (list.Status[i].Valid == false && list.Status[i].Unchecked == false);
                    }
                    else if (Result == EmailList.ExportStatus.Error)
                    {
                        status = (list.Status[i].Error && list.Status[i].Unchecked == false);
                    }
                    else if (Result == EmailList.ExportStatus.Entire)
                    {
                        // Entire adds every row here. status is still false in this case, so the
                        // check below does not add the row a second time.
                        newlist.AddRow(list.Rows[i]);
                    }
                    if (status)
                    {
                        newlist.AddRow(list.Rows[i]);
                    }
                }
                // An empty result shows a message box instead of opening the save dialog.
                if (newlist.Rows.Count > 0)
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Title = "Export Rejected Mails";
                    saveFileDialog.Filter = "CSV File | *.csv";
                    saveFileDialog.DefaultExt = "*.csv";
                    saveFileDialog.OverwritePrompt = true;
                    // The dialog's return value is not checked. If the user cancels, the new
                    // dialog's FileName stays empty and no file is written.
                    saveFileDialog.ShowDialog(this);
                    if (!string.IsNullOrEmpty(saveFileDialog.FileName))
                    {
                        StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName);
                        CsvWriter csvWriter = new CsvWriter(streamWriter);
                        // A header line is written only when there is more than one column. For
                        // example, a header of ["Email"] gives no header line, while ["Email",
                        // "Name"] gives one.
                        if (list.Header.Count > 1)
                        {
                            csvWriter.Configuration.HasHeaderRecord = true;
                            foreach (string column in list.Header)
                            {
                                csvWriter.WriteField(column);
                            }
                            csvWriter.NextRecord();
                        }
                        for (int j = 0; j < newlist.Rows.Count; j++)
                        {
                            foreach (string cell in newlist.Rows[j])
                            {
                                // Cells are trimmed of surrounding whitespace as they are written.
                                csvWriter.WriteField(cell.Trim());
                            }
                            csvWriter.NextRecord();
                        }
                        // The CsvWriter is disposed before the stream is closed, so what it holds
                        // is written out before the file is closed.
                        csvWriter.Dispose();
                        streamWriter.Close();
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(this._mainTerms.NoEmailVeriFied.Value, this._mainTerms.NoEmailVeriFiedTitle.Value, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// The export menu handlers below pass ExportTxt or ExportCSV the status that picks which
        /// rows go out: Verified, Rejected, Entire or Error.
        /// </summary>
        private void lsExportText_Click(object sender, EventArgs e)
        {
            this.ExportTxt(EmailList.ExportStatus.Verified);
        }

        private void lsExportInvalidCSV_Click(object sender, EventArgs e)
        {
            this.ExportCSV(EmailList.ExportStatus.Rejected);
        }

        private void lsExportInvalidText_Click(object sender, EventArgs e)
        {
            this.ExportTxt(EmailList.ExportStatus.Rejected);
        }

        private void lsExportCSV_Click(object sender, EventArgs e)
        {
            this.ExportCSV(EmailList.ExportStatus.Verified);
        }

        private void lsExportEntireCSV_Click(object sender, EventArgs e)
        {
            this.ExportCSV(EmailList.ExportStatus.Entire);
        }

        private void lsExportEntireText_Click(object sender, EventArgs e)
        {
            this.ExportTxt(EmailList.ExportStatus.Entire);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.cmbSelectCol.Text != null && this.cmbSelectCol.Text.Trim().Length > 0 &&
                    this.txtSearch.Text != null && this.txtSearch.Text.Trim().Length > 0)
                {
                    if (this.lvwListNames.SelectedItems.Count > 0)
                    {
                        int listid = Convert.ToInt32(this.lvwListNames.SelectedItems[0].Tag);
                        EmailList emailList = Main._lists[listid];
                        Globals._validDomains = emailList._validDomains;
                        Globals._mxRecords = emailList._mxRecords;
                        int colIndex = cmbSelectCol.SelectedIndex;
                        string colValue = txtSearch.Text;
                        List<List<string>> temp = new List<List<string>>();
                        if (this.txtSearch.Text.StartsWith("%"))
                            temp = HCloner.DeepCopy(emailList.Rows.Where(x => x[colIndex].Split('@')[0].EndsWith(colValue.Split('%')[1])).ToList());
                        else if (this.txtSearch.Text.EndsWith("%"))
                            temp = HCloner.DeepCopy(emailList.Rows.Where(x => x[colIndex].Split('@')[0].StartsWith(colValue.Split('%')[0])).ToList());
                        else
                            temp = HCloner.DeepCopy(emailList.Rows.Where(x => x[colIndex].Split('@')[0].Contains(colValue)).ToList());

                        emailList._validDomains = null;
                        emailList._mxRecords = null;
                        this._curList = HCloner.DeepCopy(emailList);
                        emailList._mxRecords = Globals._mxRecords;
                        emailList._validDomains = Globals._validDomains;

                        // When nothing matches, _curList keeps the full copy of the list. The
                        // check below then shows that copy, unless the list has no rows at all.
                        if (temp.Count > 0)
                        {
                            this._curList.Rows.Clear();
                            this._curList.Status.Clear();
                            foreach (List<string> list in temp)
                            {
                                this._curList.AddRow(list);
                            }
                        }

                        if (this._curList.Rows.Count > 0)
                        {
                            this._curList._mxRecords = Globals._mxRecords;
                            this._curList._validDomains = Globals._validDomains;
                            this.ShowListData(this._curList);
                        }
                        else
                        {
                            Main._lists[listid]._mxRecords = Globals._mxRecords;
                            Main._lists[listid]._validDomains = Globals._validDomains;
                            this.ShowListData(Main._lists[listid]);
                        }
                    }
                    // The empty catch ends this handler without notice on any exception, for
                    // example when _curList is still null or no list is selected.
                    this._curList._mxRecords = Globals._mxRecords;
                    this._curList._validDomains = Globals._validDomains;
                }
                else
                {
                    // With an empty search box or no column chosen, the whole selected list is
                    // shown again.
                    int listid = Convert.ToInt32(this.lvwListNames.SelectedItems[0].Tag);
                    this.ShowListData(Main._lists[listid]);
                }
            }
            catch { }
        }

        private void cmnMarkValid_Click(object sender, EventArgs e)
        {
            // The selected indices point straight into _curList. This assumes the view shows
            // _curList's rows in the same order.
            if (this.lvwEmails.SelectedIndices != null)
            {
                for (int i = 0; i < this.lvwEmails.SelectedIndices.Count; i++)
                {
                    int index = this.lvwEmails.SelectedIndices[i];
                    // Marks the row as checked and valid and clears the failure flags set here.
                    // The row then counts as Verified in ExportCSV.
                    this._curList.Status[index].Valid = true;
                    this._curList.Status[index].Domain_Verification_Failed = false;
                    this._curList.Status[index].Duplicate = false;
                    this._curList.Status[index].Invalid_Email = false;
                    this._curList.Status[index].Refused_By_Antispam = false;
                    this._curList.Status[index].Role_Spam = false;
                    this._curList.Status[index].Spam_Trap = false;
                    this._curList.Status[index].Unchecked = false;
                }
                this.ShowListData(this._curList);
            }
        }

        private void cmnMarkRejected_Click(object sender, EventArgs e)
        {
            if (this.lvwEmails.SelectedIndices != null)
            {
                for (int i = 0; i < this.lvwEmails.SelectedIndices.Count; i++)
                {
                    int index = this.lvwEmails.SelectedIndices[i];
                    // Unchecked is left as it is. A row that was never checked still falls outside
                    // ExportCSV's Rejected filter, which needs Unchecked to be false.
                    this._curList.Status[index].Email_Verification_Failed = true;
                    this._curList.Status[index].Valid = false;
                    this._curList.Status[index].ServerResponse = "Rejected by User";
                }
                this.ShowListData(this._curList);
            }
        }

        private void cmnDeleteEmail_Click(object sender, EventArgs e)
        {
            if (this.lvwEmails.SelectedIndices != null)
            {
                // Rows are removed from the highest index down, assuming the collection lists
                // indices in ascending order. This keeps lower indices pointing at the same rows;
                // for example, with rows 2 and 5 selected, row 5 is removed first and index 2 is
                // still correct. The view is not refreshed until the loop ends, so SelectedIndices
                // stays unchanged while rows are removed.
                for (int i = this.lvwEmails.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    int index = this.lvwEmails.SelectedIndices[i];
                    this._curList.Rows.RemoveAt(index);
                    this._curList.Status.RemoveAt(index);
                }
                this.ShowListData(this._curList);
            }
        }

        private void tsSubLists_Click(object sender, EventArgs e)
        {
        }

        private void toolStripStatusLabel1_Click(object sender, EventArgs e)
        {
        }

        private void lvwEmails_ColumnClick(object sender, ColumnClickEventArgs e)
        {
        }

        private void exportErrorListToCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ExportCSV(EmailList.ExportStatus.Error);
        }

        private void exportErrorListToTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ExportTxt(EmailList.ExportStatus.Error);
        }

        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets the base
        /// Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
