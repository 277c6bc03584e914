/*
 * Declares an empty public class with no members or behavior.
 */
namespace IreneCADImport
{
    public class CADImport { }
}
