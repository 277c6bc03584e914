#define VERBOSE

using System.IO;
using ZaldeRex;
using Serilog;
using System;

namespace EllaDex
{ 
    public class FileUtilities
    {
        public static bool CheckAndCreateDirectory(string path)
        {
            try
            {
                // Determine whether the directory exists.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                //Just test to see if you can put a file on that path
                using (FileStream testStream = File.Create(Path.Combine(path,"testfile.tmp"), 1, FileOptions.DeleteOnClose))
                {
                    return true;
                }

            }
            catch (System.UnauthorizedAccessException)
            {
            }
            catch (System.Exception)
            {
            }

            // Any failure, including an invalid path or lack of permission, yields false without
            // logging.
            return false;
        }
    }
}
