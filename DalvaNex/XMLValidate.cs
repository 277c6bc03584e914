/*
 * Validates an XML file against an XSD found relative to the executable. Problems go to an
 * optional log form and an optional writer, and a severity code is returned. The state lives in
 * static fields that each Validate call resets, so two calls must not overlap. The codes are 0 for
 * clean, 1 for warnings, 2 for validation errors, and 3 to 6 for exceptions that stop the read.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using DalvaNex.Properties;

namespace DalvaNex
{
    public static class XMLValidate
    {
        /// <summary>
        /// Holds the line number of the last node read successfully, and can be read from outside.
        /// </summary>
        public static int Line;

        private static int _errorNr;
        private static XMLLogForm _logForm;
        private static StreamWriter _log;

        public static int Validate(string fileName, string xsd, StreamWriter logFile, XMLLogForm logForm)
        {
            _log = logFile;
            _logForm = logForm;
            _errorNr = 0;
            // xsd is written with Windows separators from the exe folder, e.g. \xsd\IUF_XML.xsd.
            string asm = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                      xsd.TrimStart('\\').Replace('\\', Path.DirectorySeparatorChar));
            XmlReader er = null;
            XmlReaderSettings settings = new XmlReaderSettings
            {
                ValidationType = ValidationType.Schema,
                CloseInput = true
            };
            // A null namespace makes the schema set use the schema's own target namespace.
            settings.Schemas.Add(null, asm);
            // With a handler attached, schema warnings and errors go to the callback and reading
            // continues.
            settings.ValidationEventHandler += ValidationCallBack;
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                er = XmlReader.Create(fs, settings);
                IXmlLineInfo info = (IXmlLineInfo)er;
                // Reading to the end drives the validation, and each node updates Line.
                while (er.Read())
                {
                    Line = info.LineNumber;
                }
            }
            catch (Exception ex)
            {
                XmlSchemaValidationException schemaException;
                XmlException exception;
                // An exception code replaces any code the callback set earlier. For example, a 2
                // becomes 4 when malformed XML is met later.
                if ((schemaException = ex as XmlSchemaValidationException) != null)
                {
                    AddError(string.Format(Messages.XMLValidate1, schemaException.LineNumber));
                    _errorNr = 3;
                }
                else if ((exception = ex as XmlException) != null)
                {
                    AddError(string.Format(Messages.XMLValidate1, exception.LineNumber));
                    _errorNr = 4;
                }
                else if (ex is IOException)
                {
                    AddError(string.Format(Messages.XMLValidate3, fileName));
                    _errorNr = 5;
                }
                else
                {
                    AddError(string.Format(Messages.XMLValidate7, fileName, ex.Message));
                    _errorNr = 6;
                }
            }
            finally
            {
                if (er != null)
                    er.Close();
            }
            return _errorNr;
        }

        private static void ValidationCallBack(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Warning)
            {
                AddError(string.Format(Messages.XMLValidate4, e.Exception.LineNumber, e.Exception.LinePosition, e.Exception.Message));
                // Math.Max keeps the highest severity, so a warning that comes after an error
                // leaves the code at 2.
                _errorNr = Math.Max(_errorNr, 1);
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                AddError(string.Format(Messages.XMLValidate5, e.Exception.LineNumber, e.Exception.LinePosition, e.Exception.Message));
                _errorNr = Math.Max(_errorNr, 2);
            }
        }

        public static void AddError(string message)
        {
            _logForm?.AddError(message);
            _log?.WriteLine(message);
        }
    }
}
