/*
 * Supplies a fixed projection: the exporter transforms points into the RD coordinate system and
 * writes the ESRI text below as each layer's .prj file.
 */
using ZaldeRex;

namespace ESRIExport.Projections;

public class ProjectionZalrimexMapInfoEPSG28992 : IProjection
{
    public string Name => "EPSG:28992 - Zalrimex MapInfo";
    /// <summary>
    /// Must name the same system the Projection text describes, or exported geometry and .prj
    /// disagree.
    /// </summary>
    public eCoordinateSystem CoordinateSystem => eCoordinateSystem.RD;
    public string Projection => "PROJCS[\"RD_New\", GEOGCS[\"GCS_Amersfoort\", DATUM[\"D_Amersfoort\", SPHEROID[\"Bessel_1841\", 6377397.155, 299.1528128]], PRIMEM[\"Greenwich\", 0], UNIT[\"Degree\", 0.0174532925199432955]], PROJECTION[\"Double_Stereographic\"], PARAMETER[\"False_Easting\", 155000], PARAMETER[\"False_Northing\", 463000], PARAMETER[\"Central_Meridian\", 5.38763888888889], PARAMETER[\"Scale_Factor\", 0.9999079], PARAMETER[\"Latitude_Of_Origin\", 52.15616055555555], UNIT[\"Meter\", 1]]";
}
