// Stand-in for the GIS platform's geometry and geodatabase libraries: only what this project calls.
// Here screen pixels stand for map coordinates.
using System;
using System.Collections.Generic;

namespace ESRI.ArcGIS.Geometry
{
    public interface IGeometry { }

    public interface IPoint
    {
        double X { get; }
        double Y { get; }
    }

    public interface IPointCollection
    {
        int PointCount { get; }
        IPoint get_Point(int index);
    }

    public interface IPolygon : IGeometry { }

    public class PointClass : IPoint
    {
        public PointClass(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
    }

    public class PolygonClass : IPolygon, IPointCollection
    {
        private readonly List<IPoint> m_points = new List<IPoint>();

        public int PointCount { get { return m_points.Count; } }

        public IPoint get_Point(int index)
        {
            return m_points[index];
        }

        public void AddPoint(IPoint point)
        {
            m_points.Add(point);
        }
    }
}

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriSpatialRelEnum
    {
        esriSpatialRelUndefined,
        esriSpatialRelIntersects,
        esriSpatialRelEnvelopeIntersects,
        esriSpatialRelTouches,
        esriSpatialRelOverlaps,
        esriSpatialRelCrosses,
        esriSpatialRelWithin,
        esriSpatialRelContains
    }

    public interface IWorkspace
    {
        string PathName { get; }
    }

    public interface IWorkspaceFactory
    {
        IWorkspace OpenFromFile(string fileName, int hWnd);
    }

    public interface IFeatureWorkspace
    {
        IFeatureClass OpenFeatureClass(string name);
    }

    public interface IFeatureClass
    {
        string AliasName { get; }
    }
}

namespace ESRI.ArcGIS.DataSourcesGDB
{
    public class FileGDBWorkspaceFactoryClass : ESRI.ArcGIS.Geodatabase.IWorkspaceFactory
    {
        /// <summary>
        /// This always throws, where the real factory opens the file geodatabase at fileName.
        /// </summary>
        public ESRI.ArcGIS.Geodatabase.IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            throw new NotSupportedException("The stand-in opens no file geodatabase.");
        }
    }
}

namespace ESRI.ArcGIS.Carto
{
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Geodatabase;

    public enum esriViewDrawPhase { esriViewForeground = 32 }

    public interface IActiveView
    {
        IScreenDisplay ScreenDisplay { get; }
    }

    public interface ILayer
    {
        string Name { get; set; }
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
    }

    public class FeatureLayerClass : IFeatureLayer
    {
        public string Name { get; set; }
        public IFeatureClass FeatureClass { get; set; }
    }
}
