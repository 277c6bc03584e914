// Namespaces the model files import; their types were folded into namespace ZaldeRex, so they are
// declared here empty.
namespace ZaldeRex.Uids { }
namespace ZaldeRex.Results { }
namespace ZaldeRex.Extensions { }
namespace ZaldeRex.Utils { }
namespace ZaldeRex.Json { }
namespace ZaldeRex.Core { }
namespace ZaldeRex.Sync { }
namespace ZaldeRex.Lang { }
namespace ZaldeRex.Helper { }
namespace ZaldeRex.Model.PhysicalObjects { }
namespace Solrifen.Sac.Ifgaz.Core { }

namespace ZaldeRex.Interface
{
    /// <summary>
    /// Imported with using static by FlowProfile; it has no members.
    /// </summary>
    public interface ITrafo { }
}
