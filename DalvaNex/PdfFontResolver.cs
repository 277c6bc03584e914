using System;
using System.Collections.Generic;
using System.IO;

using PdfSharp.Fonts;


namespace DalvaNex
{
  /// <summary>
  /// Finds the TrueType files of the fonts the PDF export asks for in the fonts folders of the
  /// system, by file name: "Arial" bold is arialbd.ttf or Arial-Bold.ttf. A family that is not there
  /// is drawn in DejaVu Sans (Debian's fonts-dejavu-core). A missing bold or italic face is simulated.
  /// </summary>
  public class PdfFontResolver : IFontResolver
  {
    const string fallbackFamily = "DejaVuSans";

    static readonly Dictionary<string, string> fontFiles = FindFontFiles();

    static Dictionary<string, string> FindFontFiles()
    {
      Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      string[] dirs = { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts", "/usr/local/share/fonts" };
      foreach (string dir in dirs)
      {
        if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
          continue;
        foreach (string file in Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories))
        {
          string name = Path.GetFileNameWithoutExtension(file);
          if (Path.GetExtension(file).Equals(".ttf", StringComparison.OrdinalIgnoreCase) && !files.ContainsKey(name))
            files.Add(name, file);
        }
      }
      return files;
    }

    public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
    {
      return Resolve(familyName.Replace(" ", ""), isBold, isItalic) ?? Resolve(fallbackFamily, isBold, isItalic);
    }

    static FontResolverInfo Resolve(string family, bool isBold, bool isItalic)
    {
      // faces from the closest to the plainest, each with the styles left to simulate
      List<Tuple<string[], bool, bool>> faces = new List<Tuple<string[], bool, bool>>();
      if (isBold && isItalic)
        faces.Add(Tuple.Create(new[] { "-BoldOblique", "-BoldItalic", "bi", "z" }, false, false));
      if (isBold)
        faces.Add(Tuple.Create(new[] { "-Bold", "bd", "b" }, false, isItalic));
      if (isItalic)
        faces.Add(Tuple.Create(new[] { "-Oblique", "-Italic", "i" }, isBold, false));
      faces.Add(Tuple.Create(new[] { "", "-Regular" }, isBold, isItalic));

      foreach (Tuple<string[], bool, bool> face in faces)
        foreach (string suffix in face.Item1)
        {
          string file;
          if (fontFiles.TryGetValue(family + suffix, out file))
            return new FontResolverInfo(file, face.Item2, face.Item3);
        }
      return null;
    }

    /// <summary>The face name is the path of its file.</summary>
    public byte[] GetFont(string faceName)
    {
      return File.ReadAllBytes(faceName);
    }
  }
}
