// Stand-in for Shell32 (the Windows Shell's COM library, not available here): a folder's items
// and the details of a file that the program asks for, read from the file system.
using System;
using System.Drawing;
using System.IO;

namespace Shell32
{
    /// <summary>The shell; gives the folders.</summary>
    public class Shell
    {
        /// <summary>The folder at the given path, or null when there is none.</summary>
        public Folder NameSpace(object dir)
        {
            string path = Convert.ToString(dir);
            return Directory.Exists(path) ? new Folder(path) : null;
        }
    }

    /// <summary>A folder of the file system.</summary>
    public class Folder
    {
        private readonly string path;

        internal Folder(string path)
        {
            this.path = path;
        }

        public FolderItems Items()
        {
            return new FolderItems(path);
        }
    }

    /// <summary>The files and folders in a folder.</summary>
    public class FolderItems
    {
        private readonly string path;

        internal FolderItems(string path)
        {
            this.path = path;
        }

        /// <summary>The item of the given name, or null when the folder holds none.</summary>
        public FolderItem Item(object index)
        {
            string itemPath = Path.Combine(path, Convert.ToString(index));
            return File.Exists(itemPath) || Directory.Exists(itemPath) ? new FolderItem2(itemPath) : null;
        }
    }

    /// <summary>A file or folder.</summary>
    public class FolderItem
    {
        internal FolderItem(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    /// <summary>A file or folder with its details.</summary>
    public class FolderItem2 : FolderItem
    {
        internal FolderItem2(string path) : base(path)
        {
        }

        /// <summary>
        /// A detail of the item by name: "Dimensions" of an image is "width x height" in pixels.
        /// Other details, and those of files that are no image, are empty.
        /// </summary>
        public string ExtendedProperty(string propertyName)
        {
            if (propertyName != "Dimensions" || !File.Exists(Path)) return "";
            try
            {
                using (var stream = File.OpenRead(Path))
                using (Image image = Image.FromStream(stream, false, false))
                    return image.Width + " x " + image.Height;
            }
            catch (ArgumentException)
            {
                return "";
            }
        }
    }
}
