using System;
using System.Windows.Forms;
using ESRI.ArcGIS.JTX;

namespace ESRI.ArcGIS.JTXUI
{
    /// <summary>
    /// Edits what a dataset condition checks besides its where set: the fields whose changes
    /// count ("*" for all) and the change condition.
    /// </summary>
    public class frmDatasetEvaluatorProperties : Form
    {
        private TextBox txtChangeFields;
        private ComboBox cboChangeCondition;

        /// <summary>
        /// The database is not needed to edit these two values.
        /// </summary>
        public frmDatasetEvaluatorProperties(IJTXDatabase2 database)
        {
            InitializeComponent();
        }

        /// <summary>
        /// On OK writes the change fields and change condition back to the configuration; Cancel
        /// leaves it as it was.
        /// </summary>
        public void EditCondition(IJTXDatasetConditionConfiguration datasetConfig)
        {
            Text = datasetConfig.Name;
            txtChangeFields.Text = datasetConfig.ChangeFields;
            foreach (jtxChangeCondition condition in Enum.GetValues(typeof(jtxChangeCondition)))
            {
                cboChangeCondition.Items.Add(condition);
            }
            cboChangeCondition.SelectedItem = datasetConfig.ChangeCondition;
            if (ShowDialog() == DialogResult.OK)
            {
                datasetConfig.ChangeFields = txtChangeFields.Text;
                datasetConfig.ChangeCondition = (jtxChangeCondition)cboChangeCondition.SelectedItem;
            }
        }

        private void InitializeComponent()
        {
            txtChangeFields = new TextBox();
            txtChangeFields.Name = "txtChangeFields";
            cboChangeCondition = new ComboBox();
            cboChangeCondition.Name = "cboChangeCondition";
            cboChangeCondition.DropDownStyle = ComboBoxStyle.DropDownList;
            DialogLayout.AddRow(this, "Change fields:", txtChangeFields, 12);
            DialogLayout.AddRow(this, "Change condition:", cboChangeCondition, 40);
            DialogLayout.AddButtons(this, "Dataset Properties", 74);
        }
    }
}
