using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;

namespace ESRI.ArcGIS.JTXUI
{
    /// <summary>
    /// Polygon-drawing tool; the finished shape is stored as the map control's CustomProperty for
    /// the surrounding screen to read.
    /// </summary>
    internal class DefineAOITool : BaseTool
    {

        private IMapControl4 m_mapControl;
        
        /// <summary>
        /// Define Area of Interest Tool
        /// pass the defined Area of interest to the Public USer interface 
        /// </summary>
        public DefineAOITool()
        {
            base.m_name = "ESRI.ArcGIS.JTXUI.DefineAOITool";
            base.m_message = "Define the AOI Tool";
            base.m_toolTip = "Define AOI";
            base.m_caption = "Define AOI";
            base.m_bitmap = JTXUI.Properties.Resources.DrawPolygon16;
        }

        /// <summary>
        /// raised when the tool is created.
        /// </summary>
        /// <param name="hook">The hook. </param>
        public override void OnCreate(object hook)
        {
            IToolbarControl toolbar = (IToolbarControl) hook;
            // The tool only works on a toolbar whose buddy is a map control; any other hook makes
            // these casts throw.
            m_mapControl = (IMapControl4) toolbar.Buddy;
        }


        override public void OnMouseDown(int Button,int Shift,int X,int Y)
        {
        
            IRubberBand rubberPolygon = new RubberPolygonClass();
            // TrackNew blocks until the user finishes the polygon, so the code below runs only
            // after drawing ends.
            IGeometry geo = rubberPolygon.TrackNew(m_mapControl.ActiveView.ScreenDisplay,new SimpleLineSymbolClass());
            IPolygon polygon = (IPolygon)geo;
           m_mapControl.CustomProperty = polygon;
           // Only the foreground phase is redrawn, so the base map layers are not redrawn.
           m_mapControl.Refresh(esriViewDrawPhase.esriViewForeground,null,null);
           
         }

       
    }
}
