/*
 * Builds and loads an index of georeferenced background images. Each image in a folder is paired
 * with its world file, and its pixel size is read from the Windows shell's Dimensions property.
 * The results are kept in _worldFiles and written to WorldFileIndex.xml. ReadDirectory loads an
 * existing index or rebuilds it, AddWorldFiles appends to it, and GetWorldFiles picks the tiles
 * for a view rectangle. Under the EPSG28992 display system, upper-left coordinates beyond the
 * Dutch grid limits are scaled down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Shell32;

namespace DalvaNex
{
   public class BackgroundMap
   {
      /// <summary>
      /// Rebuilds _worldFiles from scratch for dir and overwrites the index. An image is silently
      /// left out if it has no world file or no readable dimensions, or if anything fails while it
      /// is read.
      /// </summary>
      public void CreateIndexFile(string dir)
      {
         // The shell is Shell32's own class, which reads the file details itself; no COM here.
         Type objShellType = typeof(Shell);
         object objShell = Activator.CreateInstance(objShellType);

         // folder: specify full path
         Folder objFolder = (Folder)objShellType.InvokeMember(
              "NameSpace", BindingFlags.InvokeMethod,
               null, objShell, new object[] { dir });

         // Read the files from the directory.
         string[] FileNames = GetFiles(dir, "*.tif|*.png|*.jpg|*.bmp|*.gif", SearchOption.TopDirectoryOnly);
         // Shell dimension strings carry quotes, spaces and the Unicode left-to-right embedding
         // and pop-directional-formatting marks, which Convert.ToInt32 would reject if they were
         // not trimmed.
         char[] cChars = { '"', ' ', (char)0x202A, (char)0x202C };
         _worldFiles.Clear();
         foreach (string file in FileNames)
         {
            string worldFile;
            // Directory.GetFiles with a three-letter pattern such as *.tif also matches .tiff,
            // which has no world-file mapping; catching ArgumentException skips such files.
            try { worldFile = GetWorldFileName(file); } catch (ArgumentException) { continue; }

            if (File.Exists(worldFile))
            {
               try
               {
                  WorldFile wf = new WorldFile()
                  {
                     ImageFileName = file
                  };
                  wf.ReadFromFile(worldFile);

                  FolderItem2 objFolderItem = (FolderItem2)objFolder.Items().Item(Path.GetFileName(file));
                  // read image location size
                  string sDim = objFolderItem.ExtendedProperty("Dimensions");
                  if (!string.IsNullOrEmpty(sDim))
                  {
                     // For example, "800 x 600" wrapped in direction marks splits on 'x' into two
                     // parts that trim to 800 and 600.
                     string[] sVals = sDim.Split(new char[] { 'x' });

                     wf.Width = Convert.ToInt32(sVals[0].Trim(cChars));
                     wf.Height = Convert.ToInt32(sVals[1].Trim(cChars));


                     if (Conversion.DisplayCoordinateSystem == Conversion.eCoordinateSystem.EPSG28992)
                        CheckBoundariesEPSG28992(wf);

                     _worldFiles.Add(wf);
                  }
               }
               catch { }
            }
         }
         XMLExport.SaveWorldIndexFile(dir, _worldFiles);
      }

      /// <summary>
      /// Shared by all methods: CreateIndexFile or the XML import fill it, AddWorldFiles appends to
      /// it, and GetWorldFiles queries it.
      /// </summary>
      internal List<WorldFile> _worldFiles = new List<WorldFile>();

      const int _maxTilesInOverlay = 40;

      /// <summary>
      /// Without an index the whole folder is rescanned, which also picks up the new files, so
      /// newWorldfiles is unused on that path. Otherwise the given files are appended to both the
      /// index and the list with no duplicate check.
      /// </summary>
      protected void AddWorldFiles(string folder, List<WorldFile> newWorldfiles)
      {
         if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }

         string worldIndexFile = Path.Combine(folder, "WorldFileIndex.xml");

         // If the worldindexfile does not exist, all world files must be analyzed and the index file must be created.
         if (!File.Exists(worldIndexFile))
         { CreateIndexFile(folder); return; }
                  
         //update the worldIndexFile with the new files only.
         XMLExport.UpdateWorldIndexFile(worldIndexFile, newWorldfiles);
 
         //add te newly made files also to the overall list
         _worldFiles.AddRange(newWorldfiles);
      }

      public void ReadDirectory(string folder)
      {
         if (File.Exists(Path.Combine(folder, "WorldFileIndex.xml")))
         {
            // CheckBoundariesEPSG28992 tests the display system itself, so this loop changes
            // nothing under other systems.
            XmlImport.ReadWorldIndexFile(folder, _worldFiles);
            // Add boundaries if not given in old xml file type
            foreach (WorldFile wf in _worldFiles)
               CheckBoundariesEPSG28992(wf);
         }
         else
         { CreateIndexFile(folder); }
      }

      private const double EPSG28992MaxX = 300000.0d;
      private const double EPSG28992MaxY = 629000.0d;

      /// <summary>
      /// If either coordinate exceeds its limit, X and Y are both divided by the same factor. For
      /// example, X = 155000 and Y = 700000 trigger the division because Y is above 629000.
      /// </summary>
      private static void CheckBoundariesEPSG28992(WorldFile wf)
      {
         // Check for Dutch coordinaten and reduce when above max boundaries.
         if (Conversion.DisplayCoordinateSystem == Conversion.eCoordinateSystem.EPSG28992)
         {
            if ((wf.ULC.X > EPSG28992MaxX) || (wf.ULC.Y > EPSG28992MaxY))
            {
               wf.ULC.X /= DynamicMap.ScaleFactorWorldFilePositionReductionStatic;
               wf.ULC.Y /= DynamicMap.ScaleFactorWorldFilePositionReductionStatic;
            }
         }
      }

      /// <summary>
      /// Takes the 40 intersecting tiles whose centres are nearest the view centre by MaxNorm, then
      /// returns them ordered by PixelWidth descending. The query is deferred, so it reads
      /// _worldFiles only when enumerated.
      /// </summary>
      public IEnumerable<WorldFile> GetWorldFiles(RectangleD rect)
      {
         PointD mid = rect.Centre;
         return _worldFiles.Where(wf => wf.Bounds.IntersectsWith(rect)).OrderBy(a => MaxNorm(mid, a.Bounds.Centre)).Take(_maxTilesInOverlay).OrderByDescending(a => a.PixelWidth);
      }

      /// <summary>
      /// Matching ignores case; any other extension, or none, throws ArgumentException.
      /// </summary>
      public static string GetWorldFileName(string imageFile)
      {
         switch (Path.GetExtension(imageFile)?.ToLowerInvariant())
         {
            case ".png": return Path.ChangeExtension(imageFile, "pgw");
            case ".bmp": return Path.ChangeExtension(imageFile, "bpw");
            case ".tif": return Path.ChangeExtension(imageFile, "tfw");
            case ".jpg": return Path.ChangeExtension(imageFile, "jgw");
            case ".gif": return Path.ChangeExtension(imageFile, "gfw");
            default: throw new ArgumentException("Invalid file extension for conversion to imagefilename");
         }
      }
      /// <summary>
      /// Compares the extension exactly as given; any extension not listed throws
      /// ArgumentException.
      /// </summary>
      public static string GetImageFileName(string worldFile)
      {
         switch (Path.GetExtension(worldFile))
         {
            case ".pgw": return Path.ChangeExtension(worldFile, "png");
            case ".bpw": return Path.ChangeExtension(worldFile, "bmp");
            case ".tfw": return Path.ChangeExtension(worldFile, "tif");
            case ".jgw": return Path.ChangeExtension(worldFile, "jpg");
            default: throw new ArgumentException("Invalid file extension for conversion to worldfilename");
         }
      }
      /// <summary>
      /// Runs one search per '|'-separated pattern because Directory.GetFiles takes a single
      /// pattern. A missing folder yields an empty array, and the combined list is sorted by path.
      /// </summary>
      private static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
      {
         if (!Directory.Exists(path)) return new string[] { };
         string[] searchPatterns = searchPattern.Split(new char[] { '|' });
         List<string> files = new List<string>();
         foreach (string sp in searchPatterns)
            files.AddRange(Directory.GetFiles(path, sp, searchOption));
         files.Sort();
         return files.ToArray();
      }
      /// <summary>
      /// Chebyshev distance, the larger of the two axis differences: (0,0) to (3,-5) gives 5.
      /// </summary>
      private double MaxNorm(PointD a, PointD b)
      {
         return Math.Max(Math.Abs(a.X - b.X), Math.Abs(a.Y - b.Y));
      }
   }
}
