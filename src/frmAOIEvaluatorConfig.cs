/*
 * Edits an area-of-interest condition evaluator in a modal dialog: the spatial relation, whether
 * the job's own area or a drawn polygon is used, and whether the result is inverted. ShowEditor
 * copies the evaluator's settings into the controls, shows the form, and writes them back only
 * when OK closed it. The polygon being edited is kept in the map control's CustomProperty, and the
 * after-draw handler outlines it over the background layer on every redraw. The map and its
 * toolbar can be used only while the drawn-polygon option is chosen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ESRI.ArcGIS.JTX;

// NOTE: ArcGIS system assemblies
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.JTXUI
{
	public class frmAOIEvaluatorConfig : System.Windows.Forms.Form, ESRI.ArcGIS.JTX.IJTXConditionEvaluatorForm
	{
        /// <summary>
        /// Symbol for the area polygon: a red outline with a null-colour fill, so only the border
        /// is drawn and the layer beneath stays visible.
        /// </summary>
        private IFillSymbol m_pFillSymbol;
        #region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox grpOptions;
		private ESRI.ArcGIS.Controls.AxToolbarControl toolbarControl;
		private ESRI.ArcGIS.Controls.AxMapControl mapControl;
		private RadioButton rbDefineAOI;
		private RadioButton rbUseJobAOI;
		private Label lblOperation;
		private CheckBox chkInverse;
		private ComboBox cboOperations;
		private Button cmdOK;
		private Button cmdCancel;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panel1;

        public frmAOIEvaluatorConfig()
        {
            InitializeComponent();

            // Binds the toolbar to the map so that its tools act on this map control.
            toolbarControl.SetBuddyControl(mapControl);
            // Inserted at position 0, ahead of whatever tools the toolbar's saved state already
            // holds.
            toolbarControl.AddItem(new DefineAOITool(), 0);

            m_pFillSymbol = new SimpleFillSymbolClass();
            ILineSymbol outline = new SimpleLineSymbolClass();
            IRgbColor color = new RgbColorClass();
            color.Red = 255;
            outline.Color = color;
            m_pFillSymbol.Outline = outline;

            IColor pColor = new RgbColorClass();
            // A null colour gives the fill no paint at all, leaving only the outline set above.
            pColor.NullColor = true;
            m_pFillSymbol.Color = pColor;

            // Runs after the symbol is built; if the layer cannot be loaded, the map simply stays
            // empty.
            AddLayer();
        }

        public bool Applies(IJTXConditionEvaluator evaluator)
        {
            // Used to pick this form for an evaluator; ShowEditor casts without checking, so it
            // should only be called when this returns true.
            return (evaluator is IJTXAOIConditionEvaluator);
        }

        private void PopulateOperations(esriSpatialRelEnum relEnum)
        {
            // The seven relations are always listed in this order, so an index maps to a fixed
            // relation, e.g. 3 is Intersects and 6 is Within.
            cboOperations.Items.Clear();
            cboOperations.Items.Add(new DisplayItem<esriSpatialRelEnum>(Properties.Resources.RelContains, esriSpatialRelEnum.esriSpatialRelContains));
            cboOperations.Items.Add(new DisplayItem<esriSpatialRelEnum>(Properties.Resources.RelCrosses, esriSpatialRelEnum.esriSpatialRelCrosses));
            cboOperations.Items.Add(new DisplayItem<esriSpatialRelEnum>(Properties.Resources.RelEnvelopeIntersects, esriSpatialRelEnum.esriSpatialRelEnvelopeIntersects));
            cboOperations.Items.Add(new DisplayItem<esriSpatialRelEnum>(Properties.Resources.RelIntersects, esriSpatialRelEnum.esriSpatialRelIntersects));
            cboOperations.Items.Add(new DisplayItem<esriSpatialRelEnum>(Properties.Resources.RelOverlaps, esriSpatialRelEnum.esriSpatialRelOverlaps));
            cboOperations.Items.Add(new DisplayItem<esriSpatialRelEnum>(Properties.Resources.RelTouches, esriSpatialRelEnum.esriSpatialRelTouches));
            cboOperations.Items.Add(new DisplayItem<esriSpatialRelEnum>(Properties.Resources.RelWithin, esriSpatialRelEnum.esriSpatialRelWithin));
            // Fallback for a relation that is not among the seven; the loop below overrides it
            // when there is a match.
            cboOperations.SelectedIndex = 3; //esriSpatialRelEnum.esriSpatialRelIntersects;

            // Set the selected item in the list
            for (int i = 0; i < cboOperations.Items.Count; i++)
            {
                DisplayItem<esriSpatialRelEnum> item = (DisplayItem<esriSpatialRelEnum>)cboOperations.Items[i];

                if (item.Value == relEnum)
                {
                    // E.g. relEnum = Within matches at i = 6, so the list opens on Within instead
                    // of the default.
                    cboOperations.SelectedIndex = i;
                    break;
                }
            }
        }

        private void AddLayer()
        {
            try
            {
                Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
                // If both registry lookups return null, GetValue throws and the catch below leaves
                // the map without a layer.
                Microsoft.Win32.RegistryKey rk = localMachine.OpenSubKey(ESRI.ArcGIS.JTX.Utilities.Constants.SOFTWARE_ARCGIS_KEY);
                if (rk == null)
                    rk = localMachine.OpenSubKey("SOFTWARE\\ESRI\\ArcGIS");
                string installDir = (string)rk.GetValue("InstallDir");
                rk.Close();
                string fileGDBPath = System.IO.Path.Combine(installDir, @"TemplateData\TemplateData.gdb");
                IWorkspaceFactory pWorkspaceFactory = new ESRI.ArcGIS.DataSourcesGDB.FileGDBWorkspaceFactoryClass();

                // A missing template geodatabase is not an error; the map is just left empty.
                if (!System.IO.Directory.Exists(fileGDBPath))
                    return;

                IFeatureWorkspace pFeatureWorkspace = (IFeatureWorkspace)pWorkspaceFactory.OpenFromFile(fileGDBPath, 0);
                // Loads the "continent" feature class from the template data as a backdrop for
                // drawing the area.
                IFeatureClass pFeatureClass = pFeatureWorkspace.OpenFeatureClass("continent");
                IFeatureLayer pFeatureLayer = new FeatureLayerClass();
                pFeatureLayer.FeatureClass = pFeatureClass;
                pFeatureLayer.Name = pFeatureClass.AliasName;
                mapControl.AddLayer(pFeatureLayer, 0);
            }

            catch { }
        }

		public bool ShowEditor(int hWnd, IJTXDatabase Database, IJTXConditionEvaluator evaluator)
		{
			IJTXAOIConditionEvaluator aoiEvaluator = (IJTXAOIConditionEvaluator) evaluator; 

			PopulateOperations(aoiEvaluator.SpatialRel);
			rbUseJobAOI.Checked = aoiEvaluator.UseJobAOI;
			rbDefineAOI.Checked = !aoiEvaluator.UseJobAOI;
			chkInverse.Checked = aoiEvaluator.UseInverse;

			// Puts the stored polygon on the map so it is drawn before the user changes anything;
			// it may be null.
			mapControl.CustomProperty = aoiEvaluator.AreaOfInterest;

			// Called explicitly because setting Checked to the value it already has raises no
			// CheckedChanged event.
			EnableDisableMap();

			// Blocks until the OK or Cancel handler sets DialogResult and hides the form.
			ShowDialog();

			if (DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				DisplayItem<esriSpatialRelEnum> item = (DisplayItem<esriSpatialRelEnum>)cboOperations.SelectedItem;
				aoiEvaluator.SpatialRel = item.Value;
                aoiEvaluator.UseInverse = chkInverse.Checked;
                aoiEvaluator.UseJobAOI = rbUseJobAOI.Checked;
				// With the job's own area chosen, the stored polygon is left untouched rather than
				// cleared.
				if (!aoiEvaluator.UseJobAOI)
				{
					aoiEvaluator.AreaOfInterest = (IPolygon) mapControl.CustomProperty;
				}
				return true;
			}
			return false;
		}

		private void rbUseJobAOI_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio handlers do the same thing, since checking one unchecks the other and
			// either event can come first.
			EnableDisableMap();
		}

		private void rbDefineAOI_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableDisableMap();
		}

		private void EnableDisableMap()
		{
			// Define AOI checked enables both controls; Use Job AOI checked disables them.
			bool enabled = rbDefineAOI.Checked;
			mapControl.Enabled = enabled;
			toolbarControl.Enabled = enabled;
		}

		private void toolbarControl_OnMouseDown(object sender, ESRI.ArcGIS.Controls.IToolbarControlEvents_OnMouseDownEvent e)
		{

		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			base.DialogResult = System.Windows.Forms.DialogResult.OK;
			// Hide rather than Close ends ShowDialog, so ShowEditor can still read the controls
			// afterwards.
			Hide();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Hide();		
		}

        private void mapControl_OnAfterDraw(object sender, ESRI.ArcGIS.Controls.IMapControlEvents2_OnAfterDrawEvent e)
        {
            // Drawing in the foreground phase places the polygon on top of the layers, and
            // repeating it each redraw keeps it visible after pans and zooms.
            if (e.viewDrawPhase == (int)esriViewDrawPhase.esriViewForeground)
            {
                if (this.mapControl.CustomProperty != null)
                {
                    IDisplay pDisp = (IDisplay)e.display;
                    pDisp.SetSymbol(((ISymbol)m_pFillSymbol));
                    pDisp.DrawPolygon((IPolygon)this.mapControl.CustomProperty);
                }
            }
        }

		private void mapControl_OnMouseDown(object sender, ESRI.ArcGIS.Controls.IMapControlEvents2_OnMouseDownEvent e)
		{

		}

		#region Non-code generated code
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
		#endregion

		/// <summary>
		/// Designer layout: the options panel, toolbar and map are stacked in a table, Use Job AOI
		/// starts checked, and Enter and Esc map to OK and Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAOIEvaluatorConfig));
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cboOperations = new System.Windows.Forms.ComboBox();
			this.rbDefineAOI = new System.Windows.Forms.RadioButton();
			this.rbUseJobAOI = new System.Windows.Forms.RadioButton();
			this.lblOperation = new System.Windows.Forms.Label();
			this.chkInverse = new System.Windows.Forms.CheckBox();
			this.toolbarControl = new ESRI.ArcGIS.Controls.AxToolbarControl();
			this.mapControl = new ESRI.ArcGIS.Controls.AxMapControl();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.grpOptions.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mapControl)).BeginInit();
			this.SuspendLayout();
			// 
			// grpOptions
			// 
			resources.ApplyResources(this.grpOptions, "grpOptions");
			this.grpOptions.Controls.Add(this.tableLayoutPanel1);
			this.grpOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.toolbarControl, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.mapControl, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cboOperations);
			this.panel1.Controls.Add(this.rbDefineAOI);
			this.panel1.Controls.Add(this.rbUseJobAOI);
			this.panel1.Controls.Add(this.lblOperation);
			this.panel1.Controls.Add(this.chkInverse);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// cboOperations
			// 
			this.cboOperations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOperations.FormattingEnabled = true;
			resources.ApplyResources(this.cboOperations, "cboOperations");
			this.cboOperations.Name = "cboOperations";
			// 
			// rbDefineAOI
			// 
			resources.ApplyResources(this.rbDefineAOI, "rbDefineAOI");
			this.rbDefineAOI.Name = "rbDefineAOI";
			this.rbDefineAOI.UseVisualStyleBackColor = true;
			this.rbDefineAOI.CheckedChanged += new System.EventHandler(this.rbDefineAOI_CheckedChanged);
			// 
			// rbUseJobAOI
			// 
			resources.ApplyResources(this.rbUseJobAOI, "rbUseJobAOI");
			this.rbUseJobAOI.Checked = true;
			this.rbUseJobAOI.Name = "rbUseJobAOI";
			this.rbUseJobAOI.TabStop = true;
			this.rbUseJobAOI.UseVisualStyleBackColor = true;
			this.rbUseJobAOI.CheckedChanged += new System.EventHandler(this.rbUseJobAOI_CheckedChanged);
			// 
			// lblOperation
			// 
			resources.ApplyResources(this.lblOperation, "lblOperation");
			this.lblOperation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblOperation.Name = "lblOperation";
			// 
			// chkInverse
			// 
			resources.ApplyResources(this.chkInverse, "chkInverse");
			this.chkInverse.Name = "chkInverse";
			this.chkInverse.UseVisualStyleBackColor = true;
			// 
			// toolbarControl
			// 
			resources.ApplyResources(this.toolbarControl, "toolbarControl");
			this.toolbarControl.Name = "toolbarControl";
			this.toolbarControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("toolbarControl.OcxState")));
			this.toolbarControl.OnMouseDown += new ESRI.ArcGIS.Controls.IToolbarControlEvents_Ax_OnMouseDownEventHandler(this.toolbarControl_OnMouseDown);
			// 
			// mapControl
			// 
			resources.ApplyResources(this.mapControl, "mapControl");
			this.mapControl.Name = "mapControl";
			this.mapControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("mapControl.OcxState")));
            this.mapControl.OnMouseDown += new ESRI.ArcGIS.Controls.IMapControlEvents2_Ax_OnMouseDownEventHandler(this.mapControl_OnMouseDown);
            this.mapControl.OnAfterDraw += new ESRI.ArcGIS.Controls.IMapControlEvents2_Ax_OnAfterDrawEventHandler(this.mapControl_OnAfterDraw);
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			resources.ApplyResources(this.cmdCancel, "cmdCancel");
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// frmAOIEvaluatorConfig
			// 
			this.AcceptButton = this.cmdOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ControlBox = false;
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.grpOptions);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAOIEvaluatorConfig";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.grpOptions.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mapControl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
