using System.Windows.Forms;
using ESRI.ArcGIS.JTX;

namespace ESRI.ArcGIS.JTXUI
{
    /// <summary>
    /// Adds or edits a spatial notification rule: its name and description.
    /// </summary>
    public class frmSpatialNotifRule : Form
    {
        private IJTXDatabase2 m_pDatabase;
        private TextBox txtName;
        private TextBox txtDescription;

        public frmSpatialNotifRule(IJTXDatabase2 pDatabase)
        {
            m_pDatabase = pDatabase;
            InitializeComponent();
        }

        /// <summary>The rule that EditSpatialNotifRule edits, or that AddSpatialNotifRule created.</summary>
        public IJTXChangeRule ChangeRule { get; set; }

        /// <summary>
        /// Creates and stores the rule only when OK is pressed; returns null on Cancel.
        /// </summary>
        public IJTXChangeRule AddSpatialNotifRule()
        {
            if (ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            ChangeRule = m_pDatabase.SpatialNotificationManager.CreateChangeRule();
            StoreChangeRule();
            return ChangeRule;
        }

        /// <summary>
        /// Shows ChangeRule; on OK writes the name and description back to it and stores it.
        /// </summary>
        public void EditSpatialNotifRule()
        {
            txtName.Text = ChangeRule.Name;
            txtDescription.Text = ChangeRule.Description;
            if (ShowDialog() == DialogResult.OK)
            {
                StoreChangeRule();
            }
        }

        private void StoreChangeRule()
        {
            ChangeRule.Name = txtName.Text;
            ChangeRule.Description = txtDescription.Text;
            ChangeRule.Store();
        }

        private void InitializeComponent()
        {
            txtName = new TextBox();
            txtName.Name = "txtName";
            txtDescription = new TextBox();
            txtDescription.Name = "txtDescription";
            DialogLayout.AddRow(this, "Name:", txtName, 12);
            DialogLayout.AddRow(this, "Description:", txtDescription, 40);
            DialogLayout.AddButtons(this, "Spatial Notification Rule", 74);
        }
    }
}
