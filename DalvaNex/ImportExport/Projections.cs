namespace DalvaNex.ImportExport
{
    /// <summary>
    /// A coordinate system with its ESRI projection text: the export converts the points to the
    /// system and writes the text as the .prj file.
    /// </summary>
    public interface IProjection
    {
        string Name { get; }
        Conversion.eCoordinateSystem CoordinateSystem { get; }
        string Projection { get; }
    }

    /// <summary>
    /// The Dutch national grid (RD New, EPSG:28992).
    /// </summary>
    public class ProjectionZalrimexEPSG28992 : IProjection
    {
        public string Name => "EPSG:28992";
        public Conversion.eCoordinateSystem CoordinateSystem => Conversion.eCoordinateSystem.EPSG28992;
        public string Projection => "PROJCS[\"RD_New\",GEOGCS[\"GCS_Amersfoort\",DATUM[\"D_Amersfoort\",SPHEROID[\"Bessel_1841\",6377397.155,299.1528128]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.0174532925199432955]],PROJECTION[\"Double_Stereographic\"],PARAMETER[\"False_Easting\",155000],PARAMETER[\"False_Northing\",463000],PARAMETER[\"Central_Meridian\",5.38763888888889],PARAMETER[\"Scale_Factor\",0.9999079],PARAMETER[\"Latitude_Of_Origin\",52.15616055555555],UNIT[\"Meter\",1]]";
    }
}
