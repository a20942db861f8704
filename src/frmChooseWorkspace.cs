using System.Windows.Forms;
using ESRI.ArcGIS.JTX;

namespace ESRI.ArcGIS.JTXUI
{
    /// <summary>
    /// Lets the user pick one of the database's data workspaces.
    /// </summary>
    public class frmChooseWorkspace : Form
    {
        private ListBox lstWorkspaces;

        public frmChooseWorkspace()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the data workspaces by name and gives back the one picked on OK. With none
        /// configured it says so and returns Cancel.
        /// </summary>
        public DialogResult ShowDialog(IJTXDatabase2 database, out IJTXDataWorkspaceName workspace)
        {
            workspace = null;
            IJTXDataWorkspaceName[] workspaces = database.DataWorkspaceNames;
            if (workspaces.Length == 0)
            {
                MessageBox.Show(Properties.Resources.NoDataWSConfigured);
                return DialogResult.Cancel;
            }
            foreach (IJTXDataWorkspaceName name in workspaces)
            {
                lstWorkspaces.Items.Add(new DisplayItem<IJTXDataWorkspaceName>(name.Name, name));
            }
            lstWorkspaces.SelectedIndex = 0;
            DialogResult result = ShowDialog();
            DisplayItem<IJTXDataWorkspaceName> item = lstWorkspaces.SelectedItem as DisplayItem<IJTXDataWorkspaceName>;
            if (result == DialogResult.OK && item != null)
            {
                workspace = item.Value;
            }
            return result;
        }

        private void InitializeComponent()
        {
            lstWorkspaces = new ListBox();
            lstWorkspaces.Name = "lstWorkspaces";
            lstWorkspaces.Height = 100;
            DialogLayout.AddRow(this, "Data workspace:", lstWorkspaces, 12);
            DialogLayout.AddButtons(this, "Choose Data Workspace", 122);
        }
    }
}
