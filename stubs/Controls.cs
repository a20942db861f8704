// Stand-in for the GIS platform's map and toolbar controls (ActiveX controls on the host's
// platform): plain WinForms controls that run the tools and draw what the project draws.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace ESRI.ArcGIS.Controls
{
    public interface IToolbarControl
    {
        object Buddy { get; }
    }

    public interface IMapControl4
    {
        IActiveView ActiveView { get; }
        object CustomProperty { get; set; }
        void Refresh(esriViewDrawPhase phase, object data, object envelope);
    }

    public class IToolbarControlEvents_OnMouseDownEvent { }
    public delegate void IToolbarControlEvents_Ax_OnMouseDownEventHandler(object sender, IToolbarControlEvents_OnMouseDownEvent e);

    public class IMapControlEvents2_OnMouseDownEvent { }
    public delegate void IMapControlEvents2_Ax_OnMouseDownEventHandler(object sender, IMapControlEvents2_OnMouseDownEvent e);

    public class IMapControlEvents2_OnAfterDrawEvent
    {
        public object display;
        public int viewDrawPhase;
    }
    public delegate void IMapControlEvents2_Ax_OnAfterDrawEventHandler(object sender, IMapControlEvents2_OnAfterDrawEvent e);

    /// <summary>A button for each tool; a click makes that tool the buddy map's current tool.</summary>
    public class AxToolbarControl : Control, ISupportInitialize, IToolbarControl
    {
        public AxToolbarControl()
        {
            MouseDown += delegate
            {
                if (OnMouseDown != null)
                    OnMouseDown(this, new IToolbarControlEvents_OnMouseDownEvent());
            };
        }

        public new event IToolbarControlEvents_Ax_OnMouseDownEventHandler OnMouseDown;

        public AxHost.State OcxState { get; set; }
        public object Buddy { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }

        public void SetBuddyControl(object buddy)
        {
            Buddy = buddy;
        }

        public void AddItem(object item, int index)
        {
            BaseTool tool = (BaseTool)item;
            tool.OnCreate(this);
            Button button = new Button();
            button.Text = tool.Caption;
            button.Image = tool.Bitmap;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            button.AutoSize = true;
            button.Dock = DockStyle.Left;
            button.Click += delegate { ((AxMapControl)Buddy).CurrentTool = tool; };
            Controls.Add(button);
        }
    }

    /// <summary>
    /// Hands its mouse-downs to the current tool and raises OnAfterDraw after each paint. It draws
    /// no layers: the GIS platform's renderer is not rebuilt here.
    /// </summary>
    public class AxMapControl : Control, ISupportInitialize, IMapControl4, IActiveView
    {
        private readonly ScreenDisplayClass m_display;
        private bool m_toolBusy;

        public AxMapControl()
        {
            m_display = new ScreenDisplayClass(this);
            BackColor = Color.White;
            MouseDown += HandleMouseDown;
        }

        public new event IMapControlEvents2_Ax_OnMouseDownEventHandler OnMouseDown;
        public event IMapControlEvents2_Ax_OnAfterDrawEventHandler OnAfterDraw;

        public AxHost.State OcxState { get; set; }
        public object CustomProperty { get; set; }
        public BaseTool CurrentTool { get; set; }
        public IActiveView ActiveView { get { return this; } }
        public IScreenDisplay ScreenDisplay { get { return m_display; } }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// The body is empty, so the layer is dropped; the real map control adds it to its map.
        /// </summary>
        public void AddLayer(ILayer layer, int toIndex) { }

        /// <summary>
        /// The phase, data and envelope are ignored and the whole control repaints, unlike the real
        /// control, which refreshes the given phase and area.
        /// </summary>
        public void Refresh(esriViewDrawPhase phase, object data, object envelope)
        {
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_display.Graphics = e.Graphics;
            // OnAfterDraw is raised once per paint, always as the foreground phase. The real
            // control raises it after each draw phase.
            if (OnAfterDraw != null)
                OnAfterDraw(this, new IMapControlEvents2_OnAfterDrawEvent { display = m_display, viewDrawPhase = (int)esriViewDrawPhase.esriViewForeground });
            m_display.Graphics = null;
        }

        private void HandleMouseDown(object sender, MouseEventArgs e)
        {
            if (OnMouseDown != null)
                OnMouseDown(this, new IMapControlEvents2_OnMouseDownEvent());
            // A tool that is still tracking gets no second call.
            if (CurrentTool == null || m_toolBusy)
                return;
            m_toolBusy = true;
            m_display.LastMouseDown = e.Location;
            try
            {
                // The shift turns MouseButtons.Left (0x100000) into 1 and Right into 2. Shift is
                // always 0 here, where the real control passes the modifier keys held.
                CurrentTool.OnMouseDown((int)e.Button >> 20, 0, e.X, e.Y);
            }
            finally
            {
                m_toolBusy = false;
            }
        }
    }
}

namespace ESRI.ArcGIS.ADF.BaseClasses
{
    /// <summary>The base of a map tool: what the toolbar shows, and the map's calls.</summary>
    public abstract class BaseTool
    {
        protected string m_name;
        protected string m_message;
        protected string m_toolTip;
        protected string m_caption;
        protected Bitmap m_bitmap;

        public string Caption { get { return m_caption; } }
        public Bitmap Bitmap { get { return m_bitmap; } }

        public abstract void OnCreate(object hook);

        public virtual void OnMouseDown(int Button, int Shift, int X, int Y) { }
    }
}
