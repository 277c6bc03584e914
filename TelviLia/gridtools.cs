/*
 * Fingerprints a grid or one of its sub-grids by writing it as XML into a memory stream with the
 * version53 schema, then hashing those bytes with MD5.
 */
using System;
using ZaldeRex;
using System.Security.Cryptography;
using System.IO;
using System.Xml;

namespace TelviLia
{
    public static class GridTools
    {
        public static string GetHashForGrid(IGrid grid)
        {
            using (var ms = new MemoryStream())
            {
                using (var xw = XmlWriter.Create(ms, XmlExport.Settings))
                {
                    TelviLia.SaveWithoutResults(grid, xw, XSDVersion.version53);
                    // The hash is taken while the writer is still open. The writer is flushed
                    // first so that all of its output is in the stream.
                    xw.Flush();
                    return CalculateHash(ms);
                }
            }
        }

        /// <summary>
        /// Same as GetHashForGrid, but only the sub-grid is written, with the whole grid passed
        /// alongside it.
        /// </summary>
        public static string GetHashForSubGrid(IGrid grid, ISubGrid subGrid)
        {
            using (var ms = new MemoryStream())
            {
                using (var xw = XmlWriter.Create(ms, XmlExport.Settings))
                {
                    TelviLia.WriteSubGridForHash(subGrid, xw, XSDVersion.version53, grid);
                    xw.Flush();
                    return CalculateHash(ms);
                }
            }
        }

        /// <summary>
        /// Rewinds the stream, since writing left its position at the end, and hashes from the
        /// start. BitConverter.ToString renders the 16-byte digest as upper-case hex pairs joined
        /// by hyphens, 47 characters in all.
        /// </summary>
        private static string CalculateHash(Stream input)
        {
            input.Position = 0;
            String result = "";
            using (var md5 = MD5.Create())
            {
                result = BitConverter.ToString(md5.ComputeHash(input));
            }
            return result;
        }
    }
}
