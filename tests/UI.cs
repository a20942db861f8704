using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace ESRI.ArcGIS.JTXUI.Tests
{
    /// <summary>
    /// Plays the user: while the call under test waits in a modal dialog, a WinForms timer runs
    /// each step in turn on the topmost open modal form, once that form's type has the step's name.
    /// A form that no step expects, or a step whose form does not come within five seconds, is
    /// cancelled and fails the test, so that no test hangs.
    /// </summary>
    static class UI
    {
        public class Step
        {
            public string Kind;
            public Action<Form> Act;
        }

        public static Step On(string kind, Action<Form> act)
        {
            return new Step { Kind = kind, Act = act };
        }

        public static void Run(Action call, params Step[] expected)
        {
            Queue<Step> steps = new Queue<Step>(expected);
            List<string> faults = new List<string>();
            Stopwatch waited = Stopwatch.StartNew();
            bool stepStarted = true;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form top = Application.OpenForms.Cast<Form>()
                    .LastOrDefault(f => f.Modal && f.Visible && f.DialogResult == DialogResult.None);
                if (!stepStarted || top == null)
                    return;
                if (steps.Count == 0 || waited.ElapsedMilliseconds > 5000)
                {
                    faults.Add("unexpected " + top.GetType().Name);
                    top.DialogResult = DialogResult.Cancel;
                    top.Hide();
                }
                else if (top.GetType().Name == steps.Peek().Kind)
                {
                    Step step = steps.Dequeue();
                    waited.Restart();
                    stepStarted = false;
                    // Posted, so that a step that opens a dialog does not hold up the timer.
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        stepStarted = true;
                        try
                        {
                            step.Act(top);
                        }
                        catch (Exception e)
                        {
                            faults.Add(e.Message);
                        }
                    });
                }
            };
            timer.Start();
            try
            {
                call();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.IsEmpty(faults);
            Assert.IsEmpty(steps, "steps left");
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks the button with this name or text.</summary>
        public static void Click(Control root, string nameOrText)
        {
            Button button = root.Controls.Find(nameOrText, true).OfType<Button>().FirstOrDefault();
            (button ?? root.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == nameOrText)).PerformClick();
        }

        /// <summary>Raises a control's event as the user's action does, through its OnX method.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        public static string MessageText(Form messageBox)
        {
            return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
        }
    }
}
