/*
 * Describes a query through its Color, Favorite flag, UserQuery text, read-only Query string, Type
 * and read-only PropertyList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace irenewpf.Utilities
{
    public interface IQueryDescriptor
    {
        Color Color { get; set; }
        bool Favorite { get; set; }
        string UserQuery { get; set; }
        string Query { get; }
        Type Type { get; set; }
        IList<string> PropertyList { get; }
    }
}
