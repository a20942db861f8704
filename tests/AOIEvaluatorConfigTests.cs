/*
 * Tests the AOI condition editor by opening it modally on a fresh evaluator, scripting its
 * controls through UI steps, and then checking the bool that ShowEditor returned and the
 * evaluator's stored relation, inverse flag, AOI mode and polygon. The helpers find controls by
 * name, set the relation, inverse and AOI-mode choices, and raise mouse-downs on the map. Whether
 * the AOI outline was drawn is read from the rendered map: RedAt checks whether a given pixel is
 * red. Square and Vertices build a fixed polygon and turn any polygon back into text, so that a
 * stored area can be compared as a string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.JTX;
using NUnit.Framework;

namespace ESRI.ArcGIS.JTXUI.Tests
{
    /// <summary>The AOI condition editor as the host joins it: Applies, then ShowEditor.</summary>
    [TestFixture]
    public class AOIEvaluatorConfigTests
    {
        /// <summary>
        /// Rebuilt by SetUp before each test. Tests set its properties before opening the editor
        /// and read them back afterwards.
        /// </summary>
        JTXAOIConditionEvaluatorClass evaluator;
        /// <summary>
        /// Written inside the lambda that UI.Run executes, so it holds the latest ShowEditor return
        /// value. The tests expect true after cmdOK and false after cmdCancel.
        /// </summary>
        bool result;

        [SetUp]
        public void NewEvaluator()
        {
            evaluator = new JTXAOIConditionEvaluatorClass();
        }

        /// <summary>
        /// Each call passes 0 and a new database, so only the evaluator carries state from one call
        /// to the next.
        /// </summary>
        void ShowEditor(params UI.Step[] steps)
        {
            UI.Run(() => result = new frmAOIEvaluatorConfig().ShowEditor(0, new JTXDatabaseClass(), evaluator), steps);
        }

        static UI.Step OnEditor(Action<Form> act)
        {
            return UI.On("frmAOIEvaluatorConfig", act);
        }

        /// <summary>
        /// The three vertices are added with no closing point. Vertices therefore reads back
        /// exactly "20,20 120,20 120,120".
        /// </summary>
        static PolygonClass Square()
        {
            PolygonClass square = new PolygonClass();
            foreach (int[] xy in new[] { new[] { 20, 20 }, new[] { 120, 20 }, new[] { 120, 120 } })
                square.AddPoint(new PointClass(xy[0], xy[1]));
            return square;
        }

        /// <summary>
        /// Writes each vertex as "X,Y" followed by a space, then trims the trailing space. A
        /// polygon with no points gives "".
        /// </summary>
        static string Vertices(IPolygon polygon)
        {
            IPointCollection points = (IPointCollection)polygon;
            string text = "";
            for (int i = 0; i < points.PointCount; i++)
                text += points.get_Point(i).X + "," + points.get_Point(i).Y + " ";
            return text.Trim();
        }

        /// <summary>
        /// Draws the whole map control into a bitmap of its own size and compares ARGB with
        /// Color.Red, so x and y are control pixels. Points outside the map make GetPixel throw,
        /// and UI.Run records that as a fault.
        /// </summary>
        static bool RedAt(Form editor, int x, int y)
        {
            AxMapControl map = UI.Find<AxMapControl>(editor, "mapControl");
            using (Bitmap bitmap = new Bitmap(map.Width, map.Height))
            {
                map.DrawToBitmap(bitmap, new Rectangle(Point.Empty, map.Size));
                return bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
            }
        }

        /// <summary>
        /// relation is an index into cboOperations, not an enum value. define selects rbDefineAOI;
        /// false selects rbUseJobAOI.
        /// </summary>
        static void Edit(Form editor, int relation, bool inverse, bool define)
        {
            UI.Find<ComboBox>(editor, "cboOperations").SelectedIndex = relation;
            UI.Find<CheckBox>(editor, "chkInverse").Checked = inverse;
            UI.Find<RadioButton>(editor, define ? "rbDefineAOI" : "rbUseJobAOI").Checked = true;
        }

        static void MouseDown(Form editor, int x, int y, int clicks)
        {
            // clicks is 1 for a single click and 2 for a double-click. Raising the event through
            // OnMouseDown runs the same handlers a real click does.
            UI.Raise(UI.Find<AxMapControl>(editor, "mapControl"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0));
        }

        [Test]
        public void Applies_OnlyToAnAOIEvaluator()
        {
            Assert.IsTrue(new frmAOIEvaluatorConfig().Applies(evaluator));
            Assert.IsFalse(new frmAOIEvaluatorConfig().Applies(new JTXMultiDatasetConditionEvaluatorClass()));
        }

        [Test]
        public void ShowEditor_OpensOnTheEvaluatorsValues_CancelChangesNothing()
        {
            string shown = null;
            // A new evaluator opens on the Intersects relation.
            ShowEditor(OnEditor(f => { shown = UI.Find<ComboBox>(f, "cboOperations").Text; UI.Click(f, "cmdCancel"); }));
            Assert.AreEqual("Intersects", shown);

            evaluator.SpatialRel = esriSpatialRelEnum.esriSpatialRelWithin;
            evaluator.UseInverse = true;
            evaluator.AreaOfInterest = Square();
            ShowEditor(OnEditor(f =>
            {
                // (70,20) lies on the square's edge from (20,20) to (120,20), and (70,60) lies
                // inside the shape. So "True False" means the outline is drawn in red but the area
                // is not filled.
                shown = UI.Find<ComboBox>(f, "cboOperations").Text + " " + UI.Find<CheckBox>(f, "chkInverse").Checked
                    + " " + UI.Find<RadioButton>(f, "rbDefineAOI").Checked + " " + RedAt(f, 70, 20) + " " + RedAt(f, 70, 60);
                // Changes all three settings away from their stored values. After cmdCancel, the
                // assertions show that none of them reached the evaluator.
                Edit(f, 0, false, false);
                UI.Click(f, "cmdCancel");
            }));
            Assert.AreEqual("Within True True True False", shown);
            Assert.IsFalse(result);
            Assert.AreEqual(esriSpatialRelEnum.esriSpatialRelWithin, evaluator.SpatialRel);
            Assert.IsTrue(evaluator.UseInverse && !evaluator.UseJobAOI);
        }

        [Test]
        public void UseJobAOI_DisablesTheMap_AndOKKeepsTheStoredArea()
        {
            evaluator.AreaOfInterest = Square();
            ShowEditor(OnEditor(f =>
            {
                Control map = UI.Find<AxMapControl>(f, "mapControl"), toolbar = UI.Find<AxToolbarControl>(f, "toolbarControl");
                Assert.IsTrue(map.Enabled && toolbar.Enabled);
                // Choosing the job AOI must disable both the map and the toolbar while the dialog
                // is still open.
                Edit(f, 3, false, false);
                Assert.IsFalse(map.Enabled || toolbar.Enabled);
                UI.Click(f, "cmdOK");
            }));
            Assert.IsTrue(result && evaluator.UseJobAOI);
            // With the job AOI chosen, OK leaves the previously stored polygon in place.
            Assert.AreEqual("20,20 120,20 120,120", Vertices(evaluator.AreaOfInterest));
        }

        [Test]
        public void DefineAOITool_DrawsAPolygon_OKWritesItBack()
        {
            evaluator.UseJobAOI = true;
            ShowEditor(
                OnEditor(f =>
                {
                    // Index 0 is stored as esriSpatialRelContains, as the assertion after OK
                    // shows. The first toolbar control is clicked to start the drawing tool.
                    Edit(f, 0, true, true);
                    ((Button)UI.Find<AxToolbarControl>(f, "toolbarControl").Controls[0]).PerformClick();
                    // Tracking goes on until the double-click of the steps below.
                    MouseDown(f, 10, 10, 1);
                }),
                OnEditor(f => MouseDown(f, 150, 10, 1)),
                OnEditor(f => MouseDown(f, 150, 100, 1)),
                OnEditor(f => MouseDown(f, 150, 100, 2)),
                OnEditor(f =>
                {
                    // (150,50) lies on the drawn edge from (150,10) to (150,100).
                    Assert.IsTrue(RedAt(f, 150, 50));
                    UI.Click(f, "cmdOK");
                }));
            Assert.IsTrue(result);
            Assert.AreEqual(esriSpatialRelEnum.esriSpatialRelContains, evaluator.SpatialRel);
            Assert.IsTrue(evaluator.UseInverse && !evaluator.UseJobAOI);
            // One vertex per single click. The double-click at (150,100) ends the shape without
            // adding a fourth vertex.
            Assert.AreEqual("10,10 150,10 150,100", Vertices(evaluator.AreaOfInterest));
        }
    }
}
