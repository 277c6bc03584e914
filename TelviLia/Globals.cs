/*
 * Declares the XML validation outcome codes and a callback type that passes calculation info text.
 */
using System.Windows;
using TelviLia.Properties;

namespace TelviLia
{
    public enum XMLValidationStatus
    {
        AllOk,
        XmlSchemaValidationWarning,
        XmlSchemaValidationError,
        XmlSchemaValidationException,
        XmlError,
        IOError,
        AnyOtherError
    }


    public delegate void CalculationInfo(string info);
}
