/*
 * Shows the spatial notification change rules of a job tracking database in a sortable list and
 * lets the user add, edit and delete them. Initialize or InitializeSpatialNotifRules must run
 * first: it stores the database and its spatial notification manager in fields that the button
 * handlers use, and fills one row per rule with the rule ID kept in the item's Tag. Add and edit
 * open a frmSpatialNotifRule dialog and then update only the affected row rather than reloading
 * the list.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.JTX;

namespace ESRI.ArcGIS.JTXUI
{
    public partial class SpatialNotifRuleList : System.Windows.Forms.UserControl, IJTXConfigurationPanel
    {
        public SpatialNotifRuleList()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Private Member Variables

        /// <summary>
        /// Both fields stay null until PopulateSpatialNotifRules runs, and Dispose releases them as
        /// COM objects.
        /// </summary>
        private IJTXDatabase2 m_pDatabase;
        private IJTXSpatialNotificationManager m_pSpatiNotifMan;

        #endregion

        #region Public Methods

        public void InitializeSpatialNotifRules(IJTXDatabase pDatabase)
        {
            PopulateSpatialNotifRules(pDatabase);
        }

        #endregion

        #region Private Methods

        private void PopulateSpatialNotifRules(IJTXDatabase pDatabase)
        {
            try
            {
                // If the database does not implement IJTXDatabase2 the cast throws before the list
                // is cleared, so the catch shows the message and the old rows remain.
                m_pDatabase = (IJTXDatabase2)pDatabase;
                m_pSpatiNotifMan = m_pDatabase.SpatialNotificationManager;
                IJTXChangeRuleSet pChangeRuleSet;
                pChangeRuleSet = m_pSpatiNotifMan.ChangeRules;

                // Clearing first lets a repeated Initialize replace the rows instead of adding
                // duplicates.
                lvwSpatialNotifRules.Items.Clear();

                for (int i = 0; i < pChangeRuleSet.Count; i++)
                {
                    IJTXChangeRule pChangeRule = pChangeRuleSet[i];
                    ListViewItem myItem = lvwSpatialNotifRules.Items.Add(pChangeRule.Name);
                    myItem.SubItems.Add(pChangeRule.Description);
                    // Delete and edit read this Tag back with a string cast to find the rule in
                    // the manager.
                    myItem.Tag = pChangeRule.ID;
                }
            }
            catch (Exception ex)
            {
                // An error partway through the loop leaves the rows already added in the list.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        private void SpatialNotifRuleList_Load(object sender, EventArgs e)
        {
            //Create an instance of a ListView column sorter and assign it
            //to the ListView control.
            lvwColumnSorter = new ListViewColumnSorter();
            // ColumnClick relies on this sorter being set, since it reads and changes its
            // SortColumn and Order before calling Sort.
            this.lvwSpatialNotifRules.ListViewItemSorter = lvwColumnSorter;
        }

        private void cmdAddSpatialNotifRule_Click(object sender, EventArgs e)
        {
            // Clearing the selection first means only the new row is selected once it is added.
            lvwSpatialNotifRules.SelectedItems.Clear();
            frmSpatialNotifRule pfrmSpatialNotifRule = new frmSpatialNotifRule(m_pDatabase);
            // A null result means no rule was created, and the list is left unchanged.
            IJTXChangeRule pSNR = pfrmSpatialNotifRule.AddSpatialNotifRule();
            if (pSNR != null)
            {
                ListViewItem myItem = lvwSpatialNotifRules.Items.Add(pSNR.Name);
                myItem.SubItems.Add(pSNR.Description);
                myItem.Tag = pSNR.ID;
                myItem.Selected = true;
            }
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvwSpatialNotifRules.SelectedItems.Count == 0)
                {
                    return;
                }
                string strQuestion;
                if (lvwSpatialNotifRules.SelectedItems.Count == 1)
                {
                    // With one row selected the prompt names that rule by its list text; with
                    // several it uses a general plural message.
                    strQuestion = string.Format(Properties.Resources.DeleteType, Properties.Resources.SpatialNotifRule, lvwSpatialNotifRules.SelectedItems[0].Text);
                }
                else
                {
                    strQuestion = string.Format(Properties.Resources.DeleteTypes, Properties.Resources.SpatialNotifRules);
                }

                DialogResult pRes;
                pRes = MessageBox.Show(strQuestion, Properties.Resources.ConfirmDeletion, MessageBoxButtons.YesNo);

                if (pRes == DialogResult.Yes)
                {
                    // Each pass handles SelectedItems[0], and success removes the row while
                    // failure deselects it, so the selection shrinks by one either way and the
                    // loop ends. For example, with three rows selected and the second failing, two
                    // rows are removed and the failed one stays unselected.
                    while (lvwSpatialNotifRules.SelectedItems.Count > 0)
                    {
                        try
                        {
                            m_pSpatiNotifMan.DeleteChangeRule((string)lvwSpatialNotifRules.SelectedItems[0].Tag);
                            lvwSpatialNotifRules.SelectedItems[0].Remove();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            lvwSpatialNotifRules.SelectedItems[0].Selected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cmdEditSpatialNotifRule_Click(object sender, EventArgs e)
        {
            try
            {
                // With several rows selected, only the first one is edited.
                if (lvwSpatialNotifRules.SelectedItems.Count == 0)
                {
                    return;
                }
                IJTXChangeRule pSNR;
                pSNR = m_pSpatiNotifMan.GetChangeRule((string)lvwSpatialNotifRules.SelectedItems[0].Tag);
                frmSpatialNotifRule pfrmSpatialNotifRule = new frmSpatialNotifRule(m_pDatabase);
                pfrmSpatialNotifRule.ChangeRule = pSNR;
                pfrmSpatialNotifRule.EditSpatialNotifRule();
                // Only the description column is refreshed from the edited rule; the name column
                // keeps its old text.
                lvwSpatialNotifRules.SelectedItems[0].SubItems[1].Text = pSNR.Description;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clicking the column that is already sorted flips its direction, so clicking Name twice
        /// gives ascending and then descending, while a different column starts again at ascending.
        /// </summary>
        private void lvwSpatialNotifRules_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.lvwSpatialNotifRules.Sort();
        }

        private void lvwSpatialNotifRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Delete are enabled only while at least one row is selected.
            cmdEditSpatialNotifRule.Enabled = lvwSpatialNotifRules.SelectedIndices.Count > 0;
            cmdDelete.Enabled = lvwSpatialNotifRules.SelectedIndices.Count > 0;
        }

        private void lvwSpatialNotifRules_DoubleClick(object sender, EventArgs e)
        {
            // The edit handler ignores its arguments, so passing null is enough to edit the first
            // selected row.
            cmdEditSpatialNotifRule_Click(null, null);
        }

        #region IJTXConfigurationPanel Members

        /// <summary>
        /// The configuration panel entry point takes the same population path as
        /// InitializeSpatialNotifRules.
        /// </summary>
        public void Initialize(IJTXDatabase ipDatabase)
        {
            InitializeSpatialNotifRules(ipDatabase);
        }

        #endregion
    }
}
