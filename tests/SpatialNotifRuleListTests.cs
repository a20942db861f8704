/*
 * Tests the spatial notification rules panel, hosted in a shown Form and initialized on a database
 * that has three stored change rules. The tests drive the panel's buttons and list view and answer
 * the modal rule and message-box dialogs through UI steps. They then compare the list rows (Rows)
 * with the manager's stored rules (Stored), so every change is checked both on screen and in the
 * store. The ListView is looked up once in SetUp and reused by every test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.JTX;
using NUnit.Framework;

namespace ESRI.ArcGIS.JTXUI.Tests
{
    /// <summary>The rules panel as the host joins it: Initialize, then its buttons and list.</summary>
    [TestFixture]
    public class SpatialNotifRuleListTests
    {
        JTXDatabaseClass database;
        IJTXSpatialNotificationManager manager;
        Form host;
        SpatialNotifRuleList panel;
        ListView list;

        [SetUp]
        public void ShowPanel()
        {
            database = new JTXDatabaseClass();
            manager = database.SpatialNotificationManager;
            // Stored in this order. The tests rely on the second rule's Tag being "2" and on
            // Bridges being deleted by the ID "3".
            foreach (string rule in new[] { "Roads=Road edits", "Parcels=Parcel changes", "Bridges=Bridge inspections" })
            {
                IJTXChangeRule changeRule = manager.CreateChangeRule();
                changeRule.Name = rule.Split('=')[0];
                changeRule.Description = rule.Split('=')[1];
                changeRule.Store();
            }
            panel = new SpatialNotifRuleList();
            host = new Form();
            host.Controls.Add(panel);
            // The host is shown before Initialize runs.
            host.Show();
            ((IJTXConfigurationPanel)panel).Initialize(database);
            list = UI.Find<ListView>(panel, "lvwSpatialNotifRules");
        }

        [TearDown]
        public void ClosePanel()
        {
            // Disposing the panel releases the database as a COM object, which the stand-in is not.
            host.Controls.Remove(panel);
            host.Dispose();
        }

        string Rows()
        {
            // Each row is written as name=description, taken from its text and its second column.
            return string.Join(" ", list.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text));
        }

        string Stored()
        {
            IJTXChangeRuleSet rules = manager.ChangeRules;
            // Reads straight from the manager, so it shows the store regardless of what the list
            // displays.
            return string.Join(" ", Enumerable.Range(0, rules.Count).Select(i => rules[i].Name + "=" + rules[i].Description));
        }

        /// <summary>
        /// Fills the rule dialog's name and description, then clicks the given button.
        /// </summary>
        static UI.Step Answer(string name, string description, string button)
        {
            return UI.On("frmSpatialNotifRule", f =>
            {
                UI.Find<TextBox>(f, "txtName").Text = name;
                UI.Find<TextBox>(f, "txtDescription").Text = description;
                UI.Click(f, button);
            });
        }

        [Test]
        public void Initialize_ListsEachRuleOnceWithItsID()
        {
            ((IJTXConfigurationPanel)panel).Initialize(database);
            // Initialize runs a second time here, yet each rule is listed once.
            Assert.AreEqual("Roads=Road edits Parcels=Parcel changes Bridges=Bridge inspections", Rows());
            Assert.AreEqual("2", list.Items[1].Tag);
        }

        [Test]
        public void Add_StoresTheRuleAsTheOnlySelectedRow_CancelAddsNothing()
        {
            list.Items[0].Selected = true;
            UI.Run(() => UI.Click(panel, "cmdAddSpatialNotifRule"), Answer("Wells", "Permits", "cmdOK"));
            // Roads was selected before the add; afterwards the new row is the only selected one.
            Assert.AreEqual("Wells", list.SelectedItems.Cast<ListViewItem>().Single().Text);
            StringAssert.EndsWith("Bridges=Bridge inspections Wells=Permits", Stored());

            UI.Run(() => UI.Click(panel, "cmdAddSpatialNotifRule"), Answer("Dams", "Checks", "cmdCancel"));
            Assert.AreEqual(4, list.Items.Count);
            StringAssert.DoesNotContain("Dams", Stored());
        }

        [Test]
        public void Edit_ByButtonAndByDoubleClick_StoresTheRule()
        {
            list.Items[1].Selected = true;
            UI.Run(() => UI.Click(panel, "cmdEditSpatialNotifRule"), Answer("Parcels", "Splits", "cmdOK"));
            // The double-click opens the same dialog as the Edit button. Because it is cancelled,
            // "Lots" never replaces "Parcels".
            UI.Run(() => UI.Raise(list, "OnDoubleClick", EventArgs.Empty), Answer("Lots", "Merges", "cmdCancel"));
            StringAssert.Contains("Parcels=Splits", Rows());
            StringAssert.Contains("Parcels=Splits", Stored());

            // With no row selected, no dialog opens.
            list.SelectedItems.Clear();
            // UI.Run with no steps: any dialog that opened would be cancelled and would fail the
            // test.
            UI.Run(() => UI.Raise(list, "OnDoubleClick", EventArgs.Empty));
        }

        [Test]
        public void Delete_AsksByNameOrType_NoKeeps_YesDeletes_AFailedDeleteKeepsItsRow()
        {
            string prompt = null, error = null;
            list.Items[0].Selected = true;
            UI.Run(() => UI.Click(panel, "cmdDelete"), UI.On("MessageBoxForm", f => { prompt = UI.MessageText(f); UI.Click(f, "No"); }));
            // With one row selected, the prompt names the rule.
            Assert.AreEqual("Delete the spatial notification rule 'Roads'?", prompt);
            Assert.AreEqual(3, manager.ChangeRules.Count);

            list.Items[2].Selected = true;
            // Bridges goes from the store behind the list's back, so its delete fails.
            manager.DeleteChangeRule("3");
            // Roads is still selected from the first attempt, so two rows are selected now and the
            // prompt uses the generic wording. Roads is deleted. The failed Bridges delete shows
            // an error and keeps its row.
            UI.Run(() => UI.Click(panel, "cmdDelete"),
                UI.On("MessageBoxForm", f => { prompt = UI.MessageText(f); UI.Click(f, "Yes"); }),
                UI.On("MessageBoxForm", f => { error = UI.MessageText(f); UI.Click(f, "OK"); }));
            Assert.AreEqual("Delete the selected spatial notification rules?", prompt);
            StringAssert.Contains("3", error);
            Assert.AreEqual("Parcels=Parcel changes Bridges=Bridge inspections", Rows());
            // Roads was deleted through the panel and Bridges directly through the manager, which
            // leaves only Parcels in the store.
            Assert.AreEqual("Parcels=Parcel changes", Stored());
        }

        [Test]
        public void ColumnClick_SortsByThatColumn_ASecondClickReverses()
        {
            // Column 1 holds the descriptions. Ascending order gives Bridge inspections, Parcel
            // changes, Road edits.
            UI.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.AreEqual("Bridges=Bridge inspections Parcels=Parcel changes Roads=Road edits", Rows());
            UI.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.AreEqual("Roads=Road edits Parcels=Parcel changes Bridges=Bridge inspections", Rows());
        }

        [Test]
        public void EditAndDelete_AreEnabledOnlyWhileARowIsSelected()
        {
            Button edit = UI.Find<Button>(panel, "cmdEditSpatialNotifRule"), delete = UI.Find<Button>(panel, "cmdDelete");
            // No row is selected right after Initialize, so both buttons start out disabled.
            Assert.IsFalse(edit.Enabled || delete.Enabled);
            list.Items[0].Selected = true;
            Assert.IsTrue(edit.Enabled && delete.Enabled);
            list.SelectedItems.Clear();
            Assert.IsFalse(edit.Enabled || delete.Enabled);
        }
    }
}
