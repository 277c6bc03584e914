/*
 * Checks XML files against one XSD schema loaded at construction and reports each problem it
 * catches as a GridError on a queue supplied by the caller, returning an XMLValidationStatus.
 * Validate and ValidateAsync share one XmlReaderSettings object. Each call resets _errorNr, stores
 * the queue in _errors and sets the Async flag, then reads the file to its end through a new
 * validating reader. Schema warnings and errors arrive through ValidationCallBack, which queues
 * them and raises _errorNr while reading goes on. Exceptions that stop reading are sorted by type
 * into a message and a status.
 */
using ZaldeRex;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;

namespace TelviLia
{
    public class XMLValidate
    {
        /// <summary>
        /// Line number of the node read last. It is updated on each read and goes into the message
        /// when the outer catch queues an error before rethrowing.
        /// </summary>
        public int Line;
        /// <summary>
        /// Status of the call under way. It is reset to AllOk at the start of each validation and
        /// afterwards changed only by ValidationCallBack or the inner catch.
        /// </summary>
        private XMLValidationStatus _errorNr;
        /// <summary>
        /// Queue of the current call, kept in a field so ValidationCallBack, which has no access to
        /// the call's arguments, can report into it.
        /// </summary>
        private ConcurrentQueue<IGridError> _errors;
        /// <summary>
        /// One settings object serves every reader this instance creates. CloseInput lets disposing
        /// the reader close the file it opened, and comments, processing instructions and
        /// whitespace are skipped.
        /// </summary>
        private readonly XmlReaderSettings _settings = new()
        {
            ValidationType = ValidationType.Schema,
            CloseInput = true,
            IgnoreComments = true,
            IgnoreProcessingInstructions = true,
            IgnoreWhitespace = true,
            Async = false,
        };

        public XMLValidate(string xsdFile)
        {
            // The resolver lets the schema set load schema files that xsdFile includes or imports.
            XmlUrlResolver xmlResolver = new();
            // The handler is attached once here. Because it is set, schema warnings and errors are
            // passed to ValidationCallBack instead of being thrown, so reading continues past
            // them.
            _settings.ValidationEventHandler += ValidationCallBack;
            _settings.Schemas.XmlResolver = xmlResolver;
            // A null namespace takes the target namespace declared in the schema file itself.
            _settings.Schemas.Add(null, xsdFile);
        }

        /// <summary>
        /// Validates an Irene XML file.
        /// </summary>
        /// <param name="xr">An XmlReader created for the file to validate.</param>
        /// <param name="errors">Any errors are reported using this construct.</param>
        /// <returns>The validation status as an int.</returns>
        public int Validate(XmlReader xr, ConcurrentQueue<IGridError> errors)
        {
            // Shared state is reset before reading so the status and queue of an earlier call do
            // not carry over into this one.
            _errorNr = XMLValidationStatus.AllOk;
            _errors = errors;
            _settings.Async = false;

            try
            {
                // Only the location of xr is used: the file is opened again at xr.BaseURI with the
                // validating settings, and xr itself is not read.
                using (XmlReader xrv = XmlReader.Create(xr.BaseURI, _settings))
                {
                    IXmlLineInfo xmlInfo = (IXmlLineInfo)xrv;

                    try
                    {
                        // Reading every node to the end is what drives validation; the loop body
                        // only records the position.
                        while (xrv.Read())
                        {
                            Line = xmlInfo.LineNumber;
                        };
                    }
                    catch (Exception e)
                    {
                        // Exceptions that stop reading are turned into one queued error and a
                        // status here and are not rethrown, so the method still returns the
                        // status.
                        if (e is XmlSchemaValidationException)
                        {
                            XmlSchemaValidationException xsve = (XmlSchemaValidationException)e;
                            errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate1, xsve.LineNumber)));
                            _errorNr = XMLValidationStatus.XmlSchemaValidationException;
                        }
                        else if (e is XmlException)
                        {
                            XmlException xsve = (XmlException)e;
                            errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate2, xsve.LineNumber, xsve.Message)));
                            _errorNr = XMLValidationStatus.XmlError;
                        }
                        else if (e is IOException)
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate3, xr.BaseURI)));
                            _errorNr = XMLValidationStatus.IOError;
                        }
                        else
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate7, xr.BaseURI, e.Message)));
                            _errorNr = XMLValidationStatus.AnyOtherError;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside the read loop, such as in XmlReader.Create. The
                // error is queued with the last recorded line and the exception is rethrown to the
                // caller.
                errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate2, Line, ex.Message)));
                throw;
            }

            // The status is returned as its int value; ValidateAsync returns the enum itself.
            return (int)_errorNr;
        }

        /// <summary>
        /// Validates an Irene XML file.
        /// </summary>
        /// <param name="fileUri">The location of the file to validate.</param>
        /// <param name="errors">Any errors are reported using this construct.</param>
        /// <param name="progress">Optional progress reporting.</param>
        /// <returns>The validation status.</returns>
        public async Task<XMLValidationStatus> ValidateAsync(Uri fileUri, ConcurrentQueue<IGridError> errors, IProgress<string> progress = null)
        {
            _errorNr = XMLValidationStatus.AllOk;
            _errors = errors;
            // Async must be true for ReadAsync to be allowed on the reader; Validate sets it back
            // to false.
            _settings.Async = true;

            try
            {
                progress?.Report(Properties.Messages.XMLValidate10);
                using (XmlReader xrv = XmlReader.Create(fileUri.AbsoluteUri, _settings))
                {
                    IXmlLineInfo xmlInfo = (IXmlLineInfo)xrv;

                    try
                    {
                        while (await xrv.ReadAsync())
                        {
                            Line = xmlInfo.LineNumber;
                            // Progress is reported when the current node starts on a multiple of
                            // 10,000. A line holding several nodes reports once per node, and a
                            // line where no node starts reports nothing.
                            if ((Line % 10_000) == 0)
                            {
                                progress?.Report(string.Format(Properties.Messages.XMLValidateStatusbarValidateLine, Line));
                            }
                        };
                    }
                    catch (Exception e)
                    {
                        if (e is XmlSchemaValidationException)
                        {
                            XmlSchemaValidationException xsve = (XmlSchemaValidationException)e;
                            errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate1, xsve.LineNumber)));
                            _errorNr = XMLValidationStatus.XmlSchemaValidationException;
                        }
                        else if (e is XmlException)
                        {
                            XmlException xsve = (XmlException)e;
                            errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate2, xsve.LineNumber, xsve.Message)));
                            _errorNr = XMLValidationStatus.XmlError;
                        }
                        else if (e is IOException)
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate3, fileUri.AbsoluteUri)));
                            _errorNr = XMLValidationStatus.IOError;
                        }
                        else
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate7, fileUri.AbsoluteUri, e.Message)));
                            _errorNr = XMLValidationStatus.AnyOtherError;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate2, Line, ex.Message)));
                throw;
            }

            return _errorNr;
        }

        /// <summary>
        /// Reports schema warnings and errors on the queue as they are found.
        /// </summary>
        /// <param name="sender">Caller.</param>
        /// <param name="e">Event with the details of the error.</param>
        private void ValidationCallBack(object sender, ValidationEventArgs e)
        {
            // Warnings and errors are both queued with line, position and message. Math.Max on the
            // enum's int values means a later event with a lower value never replaces a higher
            // status already set.
            if (e.Severity == XmlSeverityType.Warning)
            {
                _errors?.Enqueue(new GridError(GridErrorLevel.warning, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate4, e.Exception.LineNumber, e.Exception.LinePosition, e.Exception.Message)));
                // Do not allow the errorNr to decrease if a new error is found!
                _errorNr = (XMLValidationStatus)Math.Max((int)_errorNr, (int)XMLValidationStatus.XmlSchemaValidationWarning);
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                _errors?.Enqueue(new GridError(GridErrorLevel.error, GeoPointD.Invalid, string.Format(Properties.Messages.XMLValidate5, e.Exception.LineNumber, e.Exception.LinePosition, e.Exception.Message)));
                // Do not allow the errorNr to decrease if a new error is found!
                _errorNr = (XMLValidationStatus)Math.Max((int)_errorNr, (int)XMLValidationStatus.XmlSchemaValidationError);
            }
        }
    }
}
