// Stand-in for the GIS platform's display library: symbols and colours keep what is set, the
// screen display draws on the map control, and the rubber band tracks clicks on it.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Display
{
    public interface IColor
    {
        bool NullColor { get; set; }
    }

    public interface IRgbColor : IColor
    {
        int Red { get; set; }
    }

    public class RgbColorClass : IRgbColor
    {
        public bool NullColor { get; set; }
        public int Red { get; set; }
    }

    public interface ISymbol { }

    public interface ILineSymbol : ISymbol
    {
        IColor Color { get; set; }
    }

    public interface IFillSymbol : ISymbol
    {
        ILineSymbol Outline { get; set; }
        IColor Color { get; set; }
    }

    public class SimpleLineSymbolClass : ILineSymbol
    {
        public IColor Color { get; set; }
    }

    public class SimpleFillSymbolClass : IFillSymbol
    {
        public ILineSymbol Outline { get; set; }
        public IColor Color { get; set; }
    }

    public interface IDisplay
    {
        void SetSymbol(ISymbol symbol);
        void DrawPolygon(IGeometry geometry);
    }

    public interface IScreenDisplay : IDisplay { }

    /// <summary>Draws on its control while the control paints.</summary>
    public class ScreenDisplayClass : IScreenDisplay
    {
        private ISymbol m_symbol;

        public ScreenDisplayClass(Control control)
        {
            Control = control;
        }

        internal Control Control { get; private set; }
        internal Graphics Graphics { get; set; }
        internal Point LastMouseDown { get; set; }

        public void SetSymbol(ISymbol symbol)
        {
            m_symbol = symbol;
        }

        /// <summary>Draws the polygon's outline in the outline colour of the symbol.</summary>
        public void DrawPolygon(IGeometry geometry)
        {
            IFillSymbol fill = m_symbol as IFillSymbol;
            ILineSymbol line = fill != null ? fill.Outline : m_symbol as ILineSymbol;
            IRgbColor rgb = line == null ? null : line.Color as IRgbColor;
            // Only the red channel is kept, so Red 200 draws as (200, 0, 0). The fill colour is
            // never drawn, unlike the real display, which fills the polygon.
            Color color = rgb == null || rgb.NullColor ? Color.Black : Color.FromArgb(rgb.Red, 0, 0);
            IPointCollection points = (IPointCollection)geometry;
            PointF[] vertices = Enumerable.Range(0, points.PointCount)
                .Select(i => new PointF((float)points.get_Point(i).X, (float)points.get_Point(i).Y)).ToArray();
            using (Pen pen = new Pen(color, 2))
                Graphics.DrawPolygon(pen, vertices);
        }
    }

    public interface IRubberBand
    {
        IGeometry TrackNew(IScreenDisplay display, ISymbol symbol);
    }

    /// <summary>
    /// The press that started the tracking and each further click on the display's control are
    /// vertices; a double-click ends it.
    /// </summary>
    public class RubberPolygonClass : IRubberBand
    {
        /// <summary>
        /// The symbol argument is ignored: the segments are drawn as thin black lines.
        /// </summary>
        public IGeometry TrackNew(IScreenDisplay display, ISymbol symbol)
        {
            ScreenDisplayClass screen = (ScreenDisplayClass)display;
            Control control = screen.Control;
            PolygonClass polygon = new PolygonClass();
            Point last = screen.LastMouseDown;
            polygon.AddPoint(new PointClass(last.X, last.Y));
            bool done = false;
            MouseEventHandler click = delegate(object sender, MouseEventArgs e)
            {
                done = e.Clicks > 1;
                if (done)
                    return;
                polygon.AddPoint(new PointClass(e.X, e.Y));
                using (Graphics graphics = control.CreateGraphics())
                    graphics.DrawLine(Pens.Black, last, e.Location);
                last = e.Location;
            };
            control.MouseDown += click;
            while (!done && control.Visible)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            control.MouseDown -= click;
            return polygon;
        }
    }
}
