// Stand-in for the GIS platform's catalog and its dataset browser: a plain modal list of the
// datasets at the starting location (the files of that folder, by name without extension).
using System;
using System.IO;
using System.Windows.Forms;

namespace ESRI.ArcGIS.Catalog
{
    public interface IGxObject
    {
        string Name { get; }
    }

    public interface IEnumGxObject
    {
        IGxObject Next();
    }
}

namespace ESRI.ArcGIS.CatalogUI
{
    using ESRI.ArcGIS.Catalog;

    public interface IGxDialog
    {
        string Title { get; set; }
        string StartingLocation { get; set; }
        bool DoModalOpen(int parentWindow, out IEnumGxObject selection);
    }

    public class GxDialogClass : IGxDialog
    {
        public string Title { get; set; }
        public string StartingLocation { get; set; }

        /// <summary>
        /// parentWindow is ignored here, and the list offers no browsing beyond the starting
        /// folder, unlike the real catalog dialog.
        /// </summary>
        public bool DoModalOpen(int parentWindow, out IEnumGxObject selection)
        {
            string[] files = Directory.GetFiles(StartingLocation);
            Array.Sort(files);
            using (Form form = new Form())
            {
                ListBox list = new ListBox();
                list.Name = "lstDatasets";
                list.Dock = DockStyle.Fill;
                foreach (string file in files)
                    list.Items.Add(Path.GetFileNameWithoutExtension(file));
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.Dock = DockStyle.Bottom;
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.Dock = DockStyle.Bottom;
                form.Text = Title;
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.Controls.Add(cancel);
                bool picked = form.ShowDialog() == DialogResult.OK && list.SelectedItem != null;
                selection = new GxObjectEnum(picked ? (string)list.SelectedItem : null);
                return picked;
            }
        }

        private class GxObjectEnum : IEnumGxObject, IGxObject
        {
            private string m_name;

            public GxObjectEnum(string name)
            {
                m_name = name;
            }

            public string Name { get; private set; }

            public IGxObject Next()
            {
                Name = m_name;
                m_name = null;
                return Name == null ? null : this;
            }
        }
    }
}
