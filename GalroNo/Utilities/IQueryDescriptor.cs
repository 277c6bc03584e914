using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace GalroNo.Utilities;

/// <summary>
/// Descriptor voor een query tbv de zoekopdrachten in alle views
/// </summary>
public interface IQueryDescriptor
{
    Color Color { get; set; }
    bool Favorite { get; set; }
    string UserQuery { get; set; }
    /// <summary>
    /// Read-only, unlike UserQuery, so it is derived by the implementer rather than typed in.
    /// </summary>
    string Query { get; }
    Type Type { get; set; }
    IList<string> PropertyList { get; }
}
