// Stand-in for the host's job-tracking library: the interfaces this project calls, and small
// in-memory classes that store, look up and delete what the host's database would.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.JTX
{
    public interface IJTXDatabase { }

    public interface IJTXDatabase2 : IJTXDatabase
    {
        IJTXSpatialNotificationManager SpatialNotificationManager { get; }
        IJTXDataWorkspaceName[] DataWorkspaceNames { get; }
        IWorkspace GetDataWorkspace(string databaseID);
    }

    public interface IJTXConfigurationPanel
    {
        void Initialize(IJTXDatabase ipDatabase);
    }

    public interface IJTXSpatialNotificationManager
    {
        IJTXChangeRuleSet ChangeRules { get; }
        IJTXChangeRule CreateChangeRule();
        IJTXChangeRule GetChangeRule(string id);
        void DeleteChangeRule(string id);
    }

    public interface IJTXChangeRuleSet
    {
        int Count { get; }
        IJTXChangeRule this[int index] { get; }
    }

    public interface IJTXChangeRule
    {
        string ID { get; }
        string Name { get; set; }
        string Description { get; set; }
        void Store();
    }

    public interface IJTXDataWorkspaceName
    {
        string Name { get; }
        string DatabaseID { get; }
    }

    public interface IJTXConditionEvaluator { }

    public interface IJTXConditionEvaluatorForm
    {
        bool Applies(IJTXConditionEvaluator evaluator);
        bool ShowEditor(int hWnd, IJTXDatabase Database, IJTXConditionEvaluator evaluator);
    }

    public interface IJTXAOIConditionEvaluator : IJTXConditionEvaluator
    {
        esriSpatialRelEnum SpatialRel { get; set; }
        bool UseInverse { get; set; }
        bool UseJobAOI { get; set; }
        IPolygon AreaOfInterest { get; set; }
    }

    public interface IJTXMultiDatasetConditionEvaluator : IJTXConditionEvaluator
    {
        IJTXDatasetConditionConfigurationSet DatasetConfigurations { get; set; }
    }

    public interface IJTXDatasetConditionConfigurationSet
    {
        int Count { get; }
        IJTXDatasetConditionConfiguration this[int index] { get; }
        void Add(IJTXDatasetConditionConfiguration configuration);
        void Remove(int index);
    }

    public interface IJTXDatasetConditionConfiguration
    {
        string Name { get; set; }
        string DatabaseID { get; set; }
        string DatasetName { get; set; }
        IJTXAttributeConditionSet WhereConditions { get; set; }
        string ChangeFields { get; set; }
        jtxChangeCondition ChangeCondition { get; set; }
    }

    public interface IJTXAttributeConditionSet { }

    public enum jtxChangeCondition { IgnoreChanges, AnyChange, NoChange }

    /// <summary>The database the host hands in: rules and data workspaces kept in memory.</summary>
    public class JTXDatabaseClass : IJTXDatabase2
    {
        private readonly JTXSpatialNotificationManagerClass m_manager = new JTXSpatialNotificationManagerClass();
        private readonly List<JTXDataWorkspaceNameClass> m_workspaces = new List<JTXDataWorkspaceNameClass>();

        public IJTXSpatialNotificationManager SpatialNotificationManager { get { return m_manager; } }
        public IJTXDataWorkspaceName[] DataWorkspaceNames { get { return m_workspaces.ToArray(); } }

        /// <summary>Configures a data workspace whose datasets are the files of a folder.</summary>
        public void AddDataWorkspace(string name, string folder)
        {
            // This is not part of IJTXDatabase2. Each added workspace's ID is its position
            // counting from one, so the first gets "1" and the second "2".
            m_workspaces.Add(new JTXDataWorkspaceNameClass(name, (m_workspaces.Count + 1).ToString(), folder));
        }

        /// <summary>
        /// Returns the name object itself, whose PathName is the folder. The library instead opens
        /// a connection to the data workspace.
        /// </summary>
        public IWorkspace GetDataWorkspace(string databaseID)
        {
            JTXDataWorkspaceNameClass workspace = m_workspaces.Find(w => w.DatabaseID == databaseID);
            if (workspace == null)
                throw new ArgumentException("No data workspace with the ID " + databaseID);
            return workspace;
        }
    }

    public class JTXDataWorkspaceNameClass : IJTXDataWorkspaceName, IWorkspace
    {
        public JTXDataWorkspaceNameClass(string name, string databaseID, string pathName)
        {
            Name = name;
            DatabaseID = databaseID;
            PathName = pathName;
        }

        public string Name { get; private set; }
        public string DatabaseID { get; private set; }
        public string PathName { get; private set; }
    }

    /// <summary>Keeps stored copies of the rules, so that a rule changes in the store only when it is stored.</summary>
    public class JTXSpatialNotificationManagerClass : IJTXSpatialNotificationManager
    {
        private readonly List<JTXChangeRuleClass> m_rules = new List<JTXChangeRuleClass>();
        private int m_lastID;

        public IJTXChangeRuleSet ChangeRules
        {
            get
            {
                JTXChangeRuleSetClass rules = new JTXChangeRuleSetClass();
                m_rules.ForEach(rule => rules.Add(rule.Copy()));
                return rules;
            }
        }

        public IJTXChangeRule CreateChangeRule()
        {
            return new JTXChangeRuleClass(this, (++m_lastID).ToString());
        }

        public IJTXChangeRule GetChangeRule(string id)
        {
            return m_rules[IndexOf(id)].Copy();
        }

        public void DeleteChangeRule(string id)
        {
            m_rules.RemoveAt(IndexOf(id));
        }

        internal void Store(JTXChangeRuleClass rule)
        {
            int index = m_rules.FindIndex(r => r.ID == rule.ID);
            if (index < 0)
                m_rules.Add(rule.Copy());
            else
                m_rules[index] = rule.Copy();
        }

        private int IndexOf(string id)
        {
            int index = m_rules.FindIndex(r => r.ID == id);
            if (index < 0)
                throw new ArgumentException("No spatial notification rule with the ID " + id);
            return index;
        }
    }

    public class JTXChangeRuleClass : IJTXChangeRule
    {
        private readonly JTXSpatialNotificationManagerClass m_manager;

        internal JTXChangeRuleClass(JTXSpatialNotificationManagerClass manager, string id)
        {
            m_manager = manager;
            ID = id;
        }

        public string ID { get; private set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public void Store()
        {
            m_manager.Store(this);
        }

        internal JTXChangeRuleClass Copy()
        {
            return new JTXChangeRuleClass(m_manager, ID) { Name = Name, Description = Description };
        }
    }

    public class JTXChangeRuleSetClass : List<IJTXChangeRule>, IJTXChangeRuleSet { }

    public class JTXAOIConditionEvaluatorClass : IJTXAOIConditionEvaluator
    {
        public esriSpatialRelEnum SpatialRel { get; set; }
        public bool UseInverse { get; set; }
        public bool UseJobAOI { get; set; }
        public IPolygon AreaOfInterest { get; set; }
    }

    public class JTXMultiDatasetConditionEvaluatorClass : IJTXMultiDatasetConditionEvaluator
    {
        public IJTXDatasetConditionConfigurationSet DatasetConfigurations { get; set; }
    }

    public class JTXDatasetConditionConfigurationSetClass : List<IJTXDatasetConditionConfiguration>, IJTXDatasetConditionConfigurationSet
    {
        void IJTXDatasetConditionConfigurationSet.Remove(int index)
        {
            RemoveAt(index);
        }
    }

    public class JTXDatasetConditionConfigurationClass : IJTXDatasetConditionConfiguration
    {
        public string Name { get; set; }
        public string DatabaseID { get; set; }
        public string DatasetName { get; set; }
        public IJTXAttributeConditionSet WhereConditions { get; set; }
        public string ChangeFields { get; set; }
        public jtxChangeCondition ChangeCondition { get; set; }
    }

    public class JTXAttributeConditionSetClass : IJTXAttributeConditionSet { }
}

namespace ESRI.ArcGIS.JTX.Utilities
{
    public static class Constants
    {
        /// <summary>The registry key of the GIS platform's installation; absent on this machine.</summary>
        public const string SOFTWARE_ARCGIS_KEY = "SOFTWARE\\GIS\\Desktop";
    }
}
