/*
 * Sets the visible captions and tooltips of the main window's list columns, toolbar buttons, menu
 * items and label to translated text. The single method reads each string from _mainTerms, whose
 * keys are the control name and the property name joined by a dot, and takes that entry's Value.
 * The method only writes properties, so _mainTerms must be filled and the controls created before
 * it is called.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net.Sockets;

namespace List_Janitor
{
    partial class Main
    {
        /// <summary>
        /// Each assignment stands alone, so adding a control means adding one line with a key in
        /// the same "name.Property" form and a matching entry in the terms source. The key is
        /// looked up exactly as written, so it must match that entry character for character.
        /// </summary>
        private void LocalizeInterface()
        {
            clmName.Text = _mainTerms["clmName.Text"].Value;
            clmCount.Text = _mainTerms["clmCount.Text"].Value;
            clmDescription.Text = _mainTerms["clmDescription.Text"].Value;
            tsExit.Text = _mainTerms["tsExit.Text"].Value;
            tsExit.ToolTipText = _mainTerms["tsExit.ToolTipText"].Value;
            tsImportList.Text = _mainTerms["tsImportList.Text"].Value;
            tsDeleteList.Text = _mainTerms["tsDeleteList.Text"].Value;
            tsDeleteList.ToolTipText = _mainTerms["tsDeleteList.ToolTipText"].Value;
            tsEmailCheck.Text = _mainTerms["tsEmailCheck.Text"].Value;
            tsEmailCheck.ToolTipText = _mainTerms["tsEmailCheck.ToolTipText"].Value;
            tsCheck.Text = _mainTerms["tsCheck.Text"].Value;
            tsCheck.ToolTipText = _mainTerms["tsCheck.ToolTipText"].Value;
            tsSettings.Text = _mainTerms["tsSettings.Text"].Value;
            tsSettings.ToolTipText = _mainTerms["tsSettings.ToolTipText"].Value;
            tsTools.Text = _mainTerms["tsTools.Text"].Value;
            tsTools.ToolTipText = _mainTerms["tsTools.ToolTipText"].Value;
            tsDomainStats.Text = _mainTerms["tsDomainStats.Text"].Value;
            tsDomainStats.ToolTipText = _mainTerms["tsDomainStats.ToolTipText"].Value;
            tsSubLists.Text = _mainTerms["tsSubLists.Text"].Value;
            tsSubLists.ToolTipText = _mainTerms["tsSubLists.ToolTipText"].Value;
            // The export entries come in CSV and text pairs. Only their Text is set here, so they
            // keep whatever tooltip they already had.
            lsExportCSV.Text = _mainTerms["lsExportCSV.Text"].Value;
            lsExportText.Text = _mainTerms["lsExportText.Text"].Value;
            // The list-tool menu items have long names, and their keys repeat each full control
            // name unchanged.
            mergeListsToolStripMenuItem.Text = _mainTerms["mergeListsToolStripMenuItem.Text"].Value;
            subtractListsToolStripMenuItem.Text = _mainTerms["subtractListsToolStripMenuItem.Text"].Value;
            findCommonAddressesToolStripMenuItem.Text = _mainTerms["findCommonAddressesToolStripMenuItem.Text"].Value;
            findAddressesNotInSecondListToolStripMenuItem.Text = _mainTerms["findAddressesNotInSecondListToolStripMenuItem.Text"].Value;
            subListByCountToolStripMenuItem.Text = _mainTerms["subListByCountToolStripMenuItem.Text"].Value;
            subListForDomainToolStripMenuItem.Text = _mainTerms["subListForDomainToolStripMenuItem.Text"].Value;
            listOfDuplicatesToolStripMenuItem.Text = _mainTerms["listOfDuplicatesToolStripMenuItem.Text"].Value;
            filterByDateToolStripMenuItem.Text = _mainTerms["filterByDateToolStripMenuItem.Text"].Value;
            listForCountryToolStripMenuItem.Text = _mainTerms["listForCountryToolStripMenuItem.Text"].Value;
            tsHelp.Text = _mainTerms["tsHelp.Text"].Value;
            tsHelp.ToolTipText = _mainTerms["tsHelp.ToolTipText"].Value;
            lblSelect.Text = _mainTerms["lblSelect.Text"].Value;
            clmLsEmail.Text = _mainTerms["clmLsEmail.Text"].Value;
            // This line sets the import button's tooltip apart from its Text. Its position in the
            // sequence does not matter, because no assignment reads a value that another one
            // writes.
            tsImportList.ToolTipText = _mainTerms["tsImportList.ToolTipText"].Value;
            lsExportInvalidCSV.Text = _mainTerms["lsExportInvalidCSV.Text"].Value;
            lsExportInvalidText.Text = _mainTerms["lsExportInvalidText.Text"].Value;
            lsExportEntireCSV.Text = _mainTerms["lsExportEntireCSV.Text"].Value;
            lsExportEntireText.Text = _mainTerms["lsExportEntireText.Text"].Value;
            tsExportList.Text = _mainTerms["tsExportList.Text"].Value;
            tsExportList.ToolTipText = _mainTerms["tsExportList.ToolTipText"].Value;
        }
    }
}
