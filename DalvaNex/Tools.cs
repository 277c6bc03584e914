using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;

namespace DalvaNex
{
    public static class GlobalVars
    {
        /// <summary>
        /// Set by the -d start option.
        /// </summary>
        public static bool DebugMode = false;
    }

    public static class Globals
    {
        /// <summary>
        /// When the weather service was last asked; DateTime.MinValue makes the next request go
        /// out at once.
        /// </summary>
        public static DateTime APIInterval = DateTime.MinValue;

        /// <summary>
        /// True, and the interval restarts, when more than interval has passed since the last
        /// request.
        /// </summary>
        public static bool IsIntervalExpired(TimeSpan interval)
        {
            if (DateTime.Now - APIInterval < interval) return false;
            APIInterval = DateTime.Now;
            return true;
        }
    }

    public static class Tools
    {
        /// <summary>
        /// SHA-256 of the whole stream as hexadecimal text.
        /// </summary>
        public static string CalculateHash(MemoryStream stream)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(stream.ToArray());
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }
    }

    public static class FileTools
    {
        /// <summary>
        /// Moves source to destination, replacing a file that is already there.
        /// </summary>
        public static void MoveWithReplace(string source, string destination)
        {
            if (File.Exists(destination))
                File.Delete(destination);
            File.Move(source, destination);
        }

        /// <summary>
        /// Whether the current user may use the folder that way. The access is tried rather than
        /// read from the access rules: writing creates and removes a small file.
        /// </summary>
        public static bool CheckAccess(WindowsIdentity identity, string path, FileSystemRights rights)
        {
            try
            {
                if ((rights & (FileSystemRights.WriteData | FileSystemRights.CreateFiles)) != 0)
                {
                    string probe = Path.Combine(path, Path.GetRandomFileName());
                    using (File.Create(probe)) { }
                    File.Delete(probe);
                }
                else
                    Directory.GetFileSystemEntries(path);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the file exists and another handle keeps it from being opened for writing.
        /// </summary>
        public static bool IsFileLocked(FileInfo file)
        {
            if (!file.Exists) return false;
            try
            {
                using (file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }
    }

    /// <summary>
    /// A description looked up in the Messages resources by its key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _key;

        public LocalizedDescriptionAttribute(string key)
        {
            _key = key;
        }

        public override string Description
        {
            get { return Properties.Messages.ResourceManager.GetString(_key) ?? _key; }
        }
    }

    /// <summary>
    /// Shows enum values in the user's language: a value's LocalizedDescription, else the
    /// resource "{enum type}_{value}", else the value's name.
    /// </summary>
    public class ResourceEnumConverter : EnumConverter
    {
        private readonly ResourceManager _resourceManager;

        public ResourceEnumConverter(Type type, ResourceManager resourceManager) : base(type)
        {
            _resourceManager = resourceManager;
        }

        private string GetText(object value, CultureInfo culture)
        {
            string name = Enum.GetName(EnumType, value);
            if (name == null) return value.ToString();
            FieldInfo field = EnumType.GetField(name);
            DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            if (description != null) return description.Description;
            return _resourceManager.GetString(EnumType.Name + "_" + name, culture) ?? name;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
                return GetText(value, culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                foreach (object v in Enum.GetValues(EnumType))
                    if (GetText(v, culture) == (string)value) return v;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
