/*
 * Tests the multi-dataset condition editor by opening it modally through UI steps on an evaluator
 * whose configuration set starts out empty. Each test gets a temporary folder with two empty
 * shapefiles, registered as workspace WS1. The steps drive the editor, the workspace chooser, a
 * plain Form that lists datasets, and the properties dialog. Afterwards the tests check the
 * returned bool and the configurations left on the evaluator. Listed reduces the editor's visible
 * state to one comparable string, and the folder is deleted after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.JTX;
using NUnit.Framework;

namespace ESRI.ArcGIS.JTXUI.Tests
{
    /// <summary>The multi-dataset condition editor as the host joins it: Applies, ShowEditor, then its buttons.</summary>
    [TestFixture]
    public class DatasetEvaluator94Tests
    {
        JTXDatabaseClass database;
        JTXMultiDatasetConditionEvaluatorClass evaluator;
        /// <summary>
        /// A new random folder for each test, so tests share no files. TearDown deletes it.
        /// </summary>
        string folder;
        bool result;

        [SetUp]
        public void MakeWorkspace()
        {
            folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // Empty files are enough for the dataset picker to list "Roads" and "Parcels".
            File.WriteAllText(Path.Combine(folder, "Roads.shp"), "");
            File.WriteAllText(Path.Combine(folder, "Parcels.shp"), "");
            database = new JTXDatabaseClass();
            // The workspace is named WS1, which is why list entries read "WS1/Roads".
            database.AddDataWorkspace("WS1", folder);
            evaluator = new JTXMultiDatasetConditionEvaluatorClass();
            // Starts with an empty set, so Count is 0 and configurations can be added.
            evaluator.DatasetConfigurations = new JTXDatasetConditionConfigurationSetClass();
        }

        [TearDown]
        public void RemoveWorkspace()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Sets only Name, so each configuration shows in the list under that text.
        /// </summary>
        void AddConfigurations(params string[] names)
        {
            foreach (string name in names)
            {
                IJTXDatasetConditionConfiguration config = new JTXDatasetConditionConfigurationClass();
                config.Name = name;
                evaluator.DatasetConfigurations.Add(config);
            }
        }

        void ShowEditor(params UI.Step[] steps)
        {
            UI.Run(() => result = new frmDatasetEvaluator94().ShowEditor(0, database, evaluator), steps);
        }

        static UI.Step OnEditor(Action<Form> act)
        {
            return UI.On("frmDatasetEvaluator94", act);
        }

        /// <summary>
        /// Builds a step that waits for a modal form whose type name is kind and then clicks the
        /// named button.
        /// </summary>
        static UI.Step Click(string kind, string button)
        {
            return UI.On(kind, f => UI.Click(f, button));
        }

        /// <summary>
        /// The dataset picker is a plain Form, so it is matched by the type name "Form". Its OK
        /// button is clicked by text, using UI.Click's fallback.
        /// </summary>
        static UI.Step PickDataset(string name)
        {
            return UI.On("Form", f =>
            {
                UI.Find<ListBox>(f, "lstDatasets").SelectedItem = name;
                UI.Click(f, "OK");
            });
        }

        /// <summary>
        /// Joins the list items with spaces and appends the state of cmdOK. An empty list gives "
        /// False", because Join over no items yields "".
        /// </summary>
        static string Listed(Form editor)
        {
            return string.Join(" ", UI.Find<ListBox>(editor, "lstDatasets").Items.Cast<object>()) + " " + UI.Find<Button>(editor, "cmdOK").Enabled;
        }

        [Test]
        public void Applies_OnlyToAMultiDatasetEvaluator()
        {
            Assert.IsTrue(new frmDatasetEvaluator94().Applies(evaluator));
            Assert.IsFalse(new frmDatasetEvaluator94().Applies(new JTXAOIConditionEvaluatorClass()));
        }

        [Test]
        public void ShowEditor_ListsTheConfigurations_OKIsEnabledOnlyWithOne()
        {
            string listed = null;
            AddConfigurations("WS1/Roads", "WS1/Parcels");
            ShowEditor(OnEditor(f => { listed = Listed(f); UI.Click(f, "cmdOK"); }));
            Assert.AreEqual("WS1/Roads WS1/Parcels True", listed);
            Assert.IsTrue(result);

            // With a null set, the editor opens empty. After Cancel, Count reads 0, so the
            // evaluator ends up with an empty set rather than null.
            evaluator.DatasetConfigurations = null;
            ShowEditor(OnEditor(f => { listed = Listed(f); UI.Click(f, "cmdCancel"); }));
            Assert.AreEqual(" False", listed);
            Assert.IsFalse(result);
            Assert.AreEqual(0, evaluator.DatasetConfigurations.Count);
        }

        [Test]
        public void Add_PicksAWorkspaceThenADataset()
        {
            string listed = null;
            // The full add path: cmdAdd opens the workspace chooser, its OK opens the dataset
            // picker, and choosing Roads returns to the editor with "WS1/Roads" listed.
            ShowEditor(
                Click("frmDatasetEvaluator94", "cmdAdd"),
                Click("frmChooseWorkspace", "cmdOK"),
                PickDataset("Roads"),
                OnEditor(f => { listed = Listed(f); UI.Click(f, "cmdOK"); }));
            Assert.AreEqual("WS1/Roads True", listed);
            IJTXDatasetConditionConfiguration config = evaluator.DatasetConfigurations[0];
            // A newly added configuration has DatabaseID 1, ChangeFields "*" and IgnoreChanges,
            // plus non-null where conditions.
            Assert.AreEqual("1 Roads * IgnoreChanges", string.Join(" ", config.DatabaseID, config.DatasetName, config.ChangeFields, config.ChangeCondition));
            Assert.IsNotNull(config.WhereConditions);
        }

        [Test]
        public void Add_CancelledInEitherPickerOrInTheEditor_OrWithNoWorkspace_AddsNothing()
        {
            // Three attempts in a row: cancel in the workspace chooser, cancel in the dataset
            // picker, then a completed add followed by cancelling the whole editor. The final
            // Cancel discards even the completed add.
            ShowEditor(
                Click("frmDatasetEvaluator94", "cmdAdd"),
                Click("frmChooseWorkspace", "cmdCancel"),
                Click("frmDatasetEvaluator94", "cmdAdd"),
                Click("frmChooseWorkspace", "cmdOK"),
                Click("Form", "Cancel"),
                Click("frmDatasetEvaluator94", "cmdAdd"),
                Click("frmChooseWorkspace", "cmdOK"),
                PickDataset("Roads"),
                Click("frmDatasetEvaluator94", "cmdCancel"));
            Assert.IsFalse(result);
            Assert.AreEqual(0, evaluator.DatasetConfigurations.Count);

            // A database with no data workspace makes cmdAdd show a message box instead of the
            // chooser.
            database = new JTXDatabaseClass();
            string message = null;
            ShowEditor(
                Click("frmDatasetEvaluator94", "cmdAdd"),
                UI.On("MessageBoxForm", f => { message = UI.MessageText(f); UI.Click(f, "OK"); }),
                Click("frmDatasetEvaluator94", "cmdCancel"));
            Assert.AreEqual("No data workspace is configured.", message);
            Assert.AreEqual(0, evaluator.DatasetConfigurations.Count);
        }

        [Test]
        public void Properties_ByButtonAndByDoubleClick_EditTheSelectedConfiguration()
        {
            AddConfigurations("WS1/Roads");
            // The first edit is made through cmdProperties and confirmed with OK. The second opens
            // through a double-click and is cancelled, so "NAME" must survive.
            ShowEditor(
                OnEditor(f =>
                {
                    UI.Find<ListBox>(f, "lstDatasets").SelectedIndex = 0;
                    UI.Click(f, "cmdProperties");
                }),
                UI.On("frmDatasetEvaluatorProperties", f =>
                {
                    UI.Find<TextBox>(f, "txtChangeFields").Text = "NAME";
                    UI.Find<ComboBox>(f, "cboChangeCondition").SelectedItem = jtxChangeCondition.AnyChange;
                    UI.Click(f, "cmdOK");
                }),
                OnEditor(f => UI.Raise(UI.Find<ListBox>(f, "lstDatasets"), "OnDoubleClick", EventArgs.Empty)),
                UI.On("frmDatasetEvaluatorProperties", f =>
                {
                    UI.Find<TextBox>(f, "txtChangeFields").Text = "STATUS";
                    UI.Click(f, "cmdCancel");
                }),
                Click("frmDatasetEvaluator94", "cmdOK"));
            IJTXDatasetConditionConfiguration config = evaluator.DatasetConfigurations[0];
            Assert.AreEqual("NAME AnyChange", config.ChangeFields + " " + config.ChangeCondition);
        }

        [Test]
        public void Delete_RemovesTheSelectedConfiguration_OKIsDisabledWhenNoneIsLeft_CancelKeepsThem()
        {
            string[] listed = new string[2];
            AddConfigurations("WS1/Roads", "WS1/Parcels");
            ShowEditor(OnEditor(f =>
            {
                ListBox list = UI.Find<ListBox>(f, "lstDatasets");
                list.SelectedIndex = 1;
                UI.Click(f, "cmdDelete");
                // After the first delete the evaluator's own set already holds one item, so
                // deletes act on it while the editor is still open.
                listed[0] = Listed(f) + " " + evaluator.DatasetConfigurations[0].Name + " " + evaluator.DatasetConfigurations.Count;
                list.SelectedIndex = 0;
                UI.Click(f, "cmdDelete");
                listed[1] = Listed(f);
                UI.Click(f, "cmdCancel");
            }));
            Assert.AreEqual(new[] { "WS1/Roads True WS1/Roads 1", " False" }, listed);
            // Cancel brings back both configurations, in their original order.
            Assert.AreEqual("WS1/Roads WS1/Parcels", evaluator.DatasetConfigurations[0].Name + " " + evaluator.DatasetConfigurations[1].Name);
        }
    }
}
