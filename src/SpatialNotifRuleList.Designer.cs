namespace ESRI.ArcGIS.JTXUI
{
    partial class SpatialNotifRuleList
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button cmdDelete;
        private System.Windows.Forms.Button cmdEditSpatialNotifRule;
        private System.Windows.Forms.Button cmdAddSpatialNotifRule;
        private System.Windows.Forms.ListView lvwSpatialNotifRules;
        private System.Windows.Forms.ColumnHeader clmName;
        private System.Windows.Forms.ColumnHeader clmDesc;
        private ListViewColumnSorter lvwColumnSorter;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_pSpatiNotifMan != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_pSpatiNotifMan);
                    m_pSpatiNotifMan = null;
                }
                if (m_pDatabase != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_pDatabase);
                    m_pDatabase = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpatialNotifRuleList));
            this.cmdDelete = new System.Windows.Forms.Button();
            this.cmdEditSpatialNotifRule = new System.Windows.Forms.Button();
            this.cmdAddSpatialNotifRule = new System.Windows.Forms.Button();
            this.lvwSpatialNotifRules = new System.Windows.Forms.ListView();
            this.clmName = new System.Windows.Forms.ColumnHeader();
            this.clmDesc = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // cmdDelete
            // 
            resources.ApplyResources(this.cmdDelete, "cmdDelete");
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // cmdEditSpatialNotifRule
            // 
            resources.ApplyResources(this.cmdEditSpatialNotifRule, "cmdEditSpatialNotifRule");
            this.cmdEditSpatialNotifRule.Name = "cmdEditSpatialNotifRule";
            this.cmdEditSpatialNotifRule.Click += new System.EventHandler(this.cmdEditSpatialNotifRule_Click);
            // 
            // cmdAddSpatialNotifRule
            // 
            resources.ApplyResources(this.cmdAddSpatialNotifRule, "cmdAddSpatialNotifRule");
            this.cmdAddSpatialNotifRule.Name = "cmdAddSpatialNotifRule";
            this.cmdAddSpatialNotifRule.Click += new System.EventHandler(this.cmdAddSpatialNotifRule_Click);
            // 
            // lvwSpatialNotifRules
            // 
            resources.ApplyResources(this.lvwSpatialNotifRules, "lvwSpatialNotifRules");
            this.lvwSpatialNotifRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmName,
            this.clmDesc});
            this.lvwSpatialNotifRules.FullRowSelect = true;
            this.lvwSpatialNotifRules.HideSelection = false;
            this.lvwSpatialNotifRules.Name = "lvwSpatialNotifRules";
            this.lvwSpatialNotifRules.UseCompatibleStateImageBehavior = false;
            this.lvwSpatialNotifRules.View = System.Windows.Forms.View.Details;
            this.lvwSpatialNotifRules.SelectedIndexChanged += new System.EventHandler(this.lvwSpatialNotifRules_SelectedIndexChanged);
            this.lvwSpatialNotifRules.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwSpatialNotifRules_ColumnClick);
            this.lvwSpatialNotifRules.DoubleClick += new System.EventHandler(this.lvwSpatialNotifRules_DoubleClick);
            // 
            // clmName
            // 
            resources.ApplyResources(this.clmName, "clmName");
            // 
            // clmDesc
            // 
            resources.ApplyResources(this.clmDesc, "clmDesc");
            // 
            // SpatialNotifRuleList
            // 
            this.Controls.Add(this.lvwSpatialNotifRules);
            this.Controls.Add(this.cmdDelete);
            this.Controls.Add(this.cmdEditSpatialNotifRule);
            this.Controls.Add(this.cmdAddSpatialNotifRule);
            this.Name = "SpatialNotifRuleList";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SpatialNotifRuleList_Load);
            this.ResumeLayout(false);

        }

        #endregion
        
    }
}
