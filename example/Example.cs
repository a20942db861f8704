// Does the host program's part for this library: creates the stand-in database and evaluators,
// hands them to the library's panel or condition editors, and prints the result.
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.JTX;
using ESRI.ArcGIS.JTXUI;

static class Example
{
    /// <summary>
    /// The first argument picks the mode. With no argument or an unknown mode, Main prints the
    /// usage and returns 2. The STA thread is what Windows Forms needs to run its windows.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
        // One database serves the whole run, so the panel or editor sees what the arguments added.
        JTXDatabaseClass database = new JTXDatabaseClass();
        switch (args.Length == 0 ? "" : args[0])
        {
            case "rules":
                return Rules(database, args);
            case "aoi":
                return Aoi(database, args);
            case "datasets":
                return Datasets(database, args);
        }
        Console.Error.WriteLine("usage: Example.exe rules [NAME=DESCRIPTION ...] | aoi [X,Y ...] | datasets [WORKSPACE=FOLDER ...]");
        return 2;
    }

    static int Rules(JTXDatabaseClass database, string[] args)
    {
        IJTXSpatialNotificationManager manager = database.SpatialNotificationManager;
        for (int i = 1; i < args.Length; i++)
        {
            // Splits at the first '=' only. "Roads=Main=A" gives the name "Roads" and the
            // description "Main=A". An argument without '=' gets an empty description.
            string[] pair = args[i].Split(new[] { '=' }, 2);
            IJTXChangeRule rule = manager.CreateChangeRule();
            rule.Name = pair[0];
            rule.Description = pair.Length > 1 ? pair[1] : "";
            // Only stored rules appear in the manager's ChangeRules.
            rule.Store();
        }
        SpatialNotifRuleList panel = new SpatialNotifRuleList();
        panel.Dock = DockStyle.Fill;
        Form window = new Form();
        window.Text = "Spatial Notification Rules";
        window.ClientSize = panel.Size;
        window.Controls.Add(panel);
        ((IJTXConfigurationPanel)panel).Initialize(database);
        // Disposing the panel releases the database as a COM object, which the stand-in's objects
        // are not: the window lets go of the panel before it is disposed.
        window.FormClosed += delegate { window.Controls.Remove(panel); };
        Application.Run(window);
        // This is read after Application.Run returns, when the window has closed, so it lists the
        // rules stored by then.
        IJTXChangeRuleSet rules = manager.ChangeRules;
        for (int i = 0; i < rules.Count; i++)
            Console.WriteLine("rule {0}: {1} = {2}", rules[i].ID, rules[i].Name, rules[i].Description);
        return 0;
    }

    /// <summary>An AOI evaluator; vertices given as X,Y make it start with that area of interest.</summary>
    static int Aoi(JTXDatabaseClass database, string[] args)
    {
        JTXAOIConditionEvaluatorClass evaluator = new JTXAOIConditionEvaluatorClass();
        // With no vertices the job's own area is used. With vertices, UseJobAOI is false and the
        // polygon becomes the area of interest.
        evaluator.UseJobAOI = args.Length == 1;
        if (args.Length > 1)
        {
            PolygonClass area = new PolygonClass();
            for (int i = 1; i < args.Length; i++)
            {
                // double.Parse follows the current culture. An argument without a comma throws
                // IndexOutOfRangeException.
                string[] xy = args[i].Split(',');
                area.AddPoint(new PointClass(double.Parse(xy[0]), double.Parse(xy[1])));
            }
            evaluator.AreaOfInterest = area;
        }
        Edit(database, evaluator);
        Console.WriteLine("SpatialRel: " + evaluator.SpatialRel);
        Console.WriteLine("UseInverse: " + evaluator.UseInverse);
        Console.WriteLine("UseJobAOI: " + evaluator.UseJobAOI);
        // An explicit cast of null gives null, so a null area prints an empty AOI line.
        IPointCollection points = (IPointCollection)evaluator.AreaOfInterest;
        Console.Write("AOI:");
        for (int i = 0; points != null && i < points.PointCount; i++)
            Console.Write(" {0},{1}", points.get_Point(i).X, points.get_Point(i).Y);
        Console.WriteLine();
        return 0;
    }

    static int Datasets(JTXDatabaseClass database, string[] args)
    {
        for (int i = 1; i < args.Length; i++)
        {
            // An argument without '=' leaves only one part, and reading pair[1] throws
            // IndexOutOfRangeException.
            string[] pair = args[i].Split(new[] { '=' }, 2);
            database.AddDataWorkspace(pair[0], pair[1]);
        }
        JTXMultiDatasetConditionEvaluatorClass evaluator = new JTXMultiDatasetConditionEvaluatorClass();
        Edit(database, evaluator);
        IJTXDatasetConditionConfigurationSet configs = evaluator.DatasetConfigurations;
        for (int i = 0; configs != null && i < configs.Count; i++)
            Console.WriteLine("dataset {0}: database {1}, dataset {2}, change fields {3}, {4}", configs[i].Name,
                configs[i].DatabaseID, configs[i].DatasetName, configs[i].ChangeFields, configs[i].ChangeCondition);
        return 0;
    }

    /// <summary>Hands the evaluator to whichever condition editor applies to it.</summary>
    static void Edit(IJTXDatabase database, IJTXConditionEvaluator evaluator)
    {
        // Only the first editor whose Applies accepts the evaluator is shown. If none applies,
        // nothing is printed and the evaluator is left unchanged.
        IJTXConditionEvaluatorForm[] editors = { new frmAOIEvaluatorConfig(), new frmDatasetEvaluator94() };
        foreach (IJTXConditionEvaluatorForm editor in editors)
        {
            if (editor.Applies(evaluator))
            {
                Console.WriteLine("ShowEditor: " + editor.ShowEditor(0, database, evaluator));
                return;
            }
        }
    }
}
