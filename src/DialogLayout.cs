/*
 * Places the controls of a dialog at fixed pixel positions. Call AddRow once for each label and
 * input, giving each call a top below the previous input. Then call AddButtons once, with a top
 * below the last input. AddButtons adds OK and Cancel and sets the form's size and dialog style
 * from that top.
 */
using System.Windows.Forms;

namespace ESRI.ArcGIS.JTXUI
{
    /// <summary>
    /// Lays out the plain dialogs of this library: a labelled input on each row, then OK and
    /// Cancel.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// The label sits 3 pixels lower than its input so that their text lines up. The input
        /// keeps its own height, so the caller must leave room for it. For example, a list 100
        /// pixels high at top 12 ends at 112, and that dialog puts its buttons at 122.
        /// </summary>
        internal static void AddRow(Form form, string label, Control input, int top)
        {
            Label lblInput = new Label();
            lblInput.Text = label;
            lblInput.SetBounds(12, top + 3, 120, 20);
            input.SetBounds(135, top, 245, input.Height);
            form.Controls.Add(lblInput);
            form.Controls.Add(input);
        }

        /// <summary>
        /// The form is 392 pixels wide: the Cancel button ends at 305 + 75 = 380, and 12 more
        /// matches the left margin. AcceptButton and CancelButton make Enter and Esc close the form
        /// with OK and Cancel.
        /// </summary>
        internal static void AddButtons(Form form, string text, int top)
        {
            Button cmdOK = new Button();
            cmdOK.Name = "cmdOK";
            cmdOK.Text = "OK";
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.SetBounds(224, top, 75, 23);
            Button cmdCancel = new Button();
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Text = "Cancel";
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.SetBounds(305, top, 75, 23);
            form.Controls.Add(cmdOK);
            form.Controls.Add(cmdCancel);
            form.AcceptButton = cmdOK;
            form.CancelButton = cmdCancel;
            form.Text = text;
            form.ClientSize = new System.Drawing.Size(392, top + 35);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
