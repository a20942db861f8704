/*
 * Edits the list of dataset conditions held by a multi-dataset condition evaluator. ShowEditor
 * moves the evaluator's configurations into a fresh set, fills the list box from them, and shows
 * the form modally. Add and Delete change that working set and the list box together, keeping both
 * in the same order. OK keeps the working set; Cancel puts the original set object back on the
 * evaluator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.JTX;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;

using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.JTXUI
{
	public partial class frmDatasetEvaluator94 : System.Windows.Forms.Form, ESRI.ArcGIS.JTX.IJTXConditionEvaluatorForm
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdDelete;
		private System.Windows.Forms.Button cmdProperties;
		private System.Windows.Forms.Button cmdAdd;
		/// <summary>
		/// Each item wraps one configuration; item i matches entry i of the evaluator's working
		/// set.
		/// </summary>
		private System.Windows.Forms.ListBox lstDatasets;
		private System.Windows.Forms.Button cmdCancel;
		/// <summary>
		/// Both fields are set by ShowEditor and used by the button handlers while the dialog is
		/// open.
		/// </summary>
		private IJTXDatabase2 m_database;
		private IJTXMultiDatasetConditionEvaluator m_datasetEvaluator;

		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="SetCursor")]
		private static extern long SetCursor(long hCursor);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="LoadCursor")]
		private static extern long LoadCursor(long hInstance, long lpCursorName);

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDatasetEvaluator94));
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdDelete = new System.Windows.Forms.Button();
			this.cmdProperties = new System.Windows.Forms.Button();
			this.cmdAdd = new System.Windows.Forms.Button();
			this.lstDatasets = new System.Windows.Forms.ListBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			resources.ApplyResources(this.cmdOK, "cmdOK");
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdDelete
			// 
			resources.ApplyResources(this.cmdDelete, "cmdDelete");
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.UseVisualStyleBackColor = true;
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// cmdProperties
			// 
			resources.ApplyResources(this.cmdProperties, "cmdProperties");
			this.cmdProperties.Name = "cmdProperties";
			this.cmdProperties.UseVisualStyleBackColor = true;
			this.cmdProperties.Click += new System.EventHandler(this.cmdProperties_Click);
			// 
			// cmdAdd
			// 
			resources.ApplyResources(this.cmdAdd, "cmdAdd");
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.UseVisualStyleBackColor = true;
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// lstDatasets
			// 
			this.lstDatasets.FormattingEnabled = true;
			resources.ApplyResources(this.lstDatasets, "lstDatasets");
			this.lstDatasets.Name = "lstDatasets";
			this.lstDatasets.DoubleClick += new System.EventHandler(this.lstDatasets_DoubleClick);
			this.lstDatasets.SelectedValueChanged += new System.EventHandler(this.lstDatasets_SelectedValueChanged);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cmdCancel, "cmdCancel");
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// frmDatasetEvaluator94
			// 
			this.AcceptButton = this.cmdOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ControlBox = false;
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdDelete);
			this.Controls.Add(this.cmdProperties);
			this.Controls.Add(this.cmdAdd);
			this.Controls.Add(this.lstDatasets);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmDatasetEvaluator94";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion
		long IDC_WAIT = 32514L; 
        public frmDatasetEvaluator94()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            frmChooseWorkspace workspaceDlg = new frmChooseWorkspace();
            IJTXDataWorkspaceName workspaceName;
            // Ends quietly if the workspace dialog is cancelled or returns no workspace.
            if (workspaceDlg.ShowDialog(m_database, out workspaceName) != DialogResult.OK || workspaceName == null)
            {
                return;
            }

            IGxObject gxObject;
            if (!showGxDialog(workspaceName, out gxObject))
            {
                return;
            }

            IJTXDatasetConditionConfiguration datasetConfig = new JTXDatasetConditionConfigurationClass();
			datasetConfig.DatabaseID = workspaceName.DatabaseID;
			datasetConfig.DatasetName = gxObject.Name;
            // Display name is "workspace/dataset", e.g. workspace "Parcels" and dataset "Lots"
            // give "Parcels/Lots".
            datasetConfig.Name = workspaceName.Name + "/" + gxObject.Name;
			// A new entry starts with an empty set of attribute conditions, ChangeFields of "*"
			// and changes ignored; the properties dialog can change these later.
			datasetConfig.WhereConditions = new JTXAttributeConditionSetClass();
			datasetConfig.ChangeFields = "*";
			datasetConfig.ChangeCondition = jtxChangeCondition.IgnoreChanges;
			// Added to the evaluator's working copy; Cancel puts the original set back.
			m_datasetEvaluator.DatasetConfigurations.Add(datasetConfig);
			// Appended to both the set and the list, so their indexes stay matched for Delete.
			lstDatasets.Items.Add(new DisplayItem<IJTXDatasetConditionConfiguration>(datasetConfig.Name, datasetConfig));
			cmdOK.Enabled = true;
			return;
		}

		/// <summary>
		/// Opens the catalog's dataset browser on the workspace's location and gives back the
		/// dataset picked; false on Cancel.
		/// </summary>
		private bool showGxDialog(IJTXDataWorkspaceName workspaceName, out IGxObject gxObject)
		{
			IGxDialog gxDialog = new GxDialogClass();
			gxDialog.Title = workspaceName.Name;
			// Opens the browser at the path of the chosen data workspace.
			gxDialog.StartingLocation = m_database.GetDataWorkspace(workspaceName.DatabaseID).PathName;
			IEnumGxObject selection;
			gxObject = null;
			if (gxDialog.DoModalOpen(Handle.ToInt32(), out selection))
			{
				// Only the first selected object is taken, even when several were picked.
				gxObject = selection.Next();
			}
			return gxObject != null;
		}

		private void cmdProperties_Click(object sender, System.EventArgs e)
		{
			// Assumes an item is selected: the button is enabled only with a selection and the
			// double-click handler checks for one.
			DisplayItem<IJTXDatasetConditionConfiguration> item = (DisplayItem<IJTXDatasetConditionConfiguration>)lstDatasets.SelectedItem;
			IJTXDatasetConditionConfiguration datasetConfig = item.Value;
			frmDatasetEvaluatorProperties propertiesDlg = new frmDatasetEvaluatorProperties(m_database);
			propertiesDlg.EditCondition(datasetConfig);
			lstDatasets.DisplayMember = item.ToString();

			return;
		}

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			if (lstDatasets.SelectedItem != null)
			{
				// Removes by list index, which is correct only because the set and the list box
				// are kept in the same order.
				m_datasetEvaluator.DatasetConfigurations.Remove(lstDatasets.SelectedIndex);
				lstDatasets.Items.Remove(lstDatasets.SelectedItem);
			}
			if (lstDatasets.Items.Count == 0)
			{
				// An empty list disables OK, so the dialog can only be accepted while at least one
				// dataset is listed.
				cmdOK.Enabled = false;
			}

			return;
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			base.DialogResult = System.Windows.Forms.DialogResult.OK;
			// Hiding ends ShowDialog in ShowEditor with the result set here.
			Hide();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Hide();		
		}
		private void lstDatasets_DoubleClick(object sender, System.EventArgs e)
		{
			if (lstDatasets.SelectedItem != null)
			{
				// Double-clicking a dataset opens the same properties dialog as the Properties
				// button.
				cmdProperties_Click(sender, e);
			}
			return;
		}

		// Select an item
		private void lstDatasets_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (lstDatasets.SelectedItem != null)
			{
				// Properties and Delete act on the selected item, so they are enabled only while
				// one exists.
				cmdProperties.Enabled = true;
				cmdDelete.Enabled = true;
			}
			else
			{
				cmdProperties.Enabled = false;
				cmdDelete.Enabled = false;
			}
			return;
		}

		#region IJTXConditionEvaluatorForm implementation
		public bool Applies(ESRI.ArcGIS.JTX.IJTXConditionEvaluator evaluator)
		{
			// Lets the caller choose this form for multi-dataset evaluators; ShowEditor casts
			// without checking.
			return (evaluator is IJTXMultiDatasetConditionEvaluator);
		}

		public bool ShowEditor(int hWnd, IJTXDatabase Database, IJTXConditionEvaluator eval)
		{
			// Kept for the Add and Properties dialogs, which look up data workspaces through it.
			m_database = (IJTXDatabase2) Database;

			m_datasetEvaluator = (IJTXMultiDatasetConditionEvaluator) eval;

			// A missing set is replaced with an empty one so that there is a set to copy below.
			if (m_datasetEvaluator.DatasetConfigurations == null)
			{
				m_datasetEvaluator.DatasetConfigurations = new JTXDatasetConditionConfigurationSetClass();
			}
			IJTXDatasetConditionConfigurationSet datasetConfigs = m_datasetEvaluator.DatasetConfigurations;
			// Add and Delete change a copy of the set, so that Cancel can put the original back.
			m_datasetEvaluator.DatasetConfigurations = new JTXDatasetConditionConfigurationSetClass();

			// Each configuration is added to the working set and the list in the same order, which
			// Delete relies on.
			int count = datasetConfigs.Count;
			for (int i = 0; i < count; i++)
			{
				IJTXDatasetConditionConfiguration datasetConfig = datasetConfigs[i];
				m_datasetEvaluator.DatasetConfigurations.Add(datasetConfig);
				lstDatasets.Items.Add(new DisplayItem<IJTXDatasetConditionConfiguration>(datasetConfig.Name, datasetConfig));
			}

			if (lstDatasets.Items.Count > 0)
			{
				// OK is turned on only when there is already something to keep; Add enables it
				// later otherwise.
				cmdOK.Enabled = true;
			}

			ShowDialog();

			if (DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				return true;
			}

			// Cancel or closing the form restores the original set, dropping Add and Delete
			// changes made in the working set.
			m_datasetEvaluator.DatasetConfigurations = datasetConfigs;
			return false;
		}
		#endregion
	}
}
