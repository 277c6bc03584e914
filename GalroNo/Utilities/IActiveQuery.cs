using ZaldeRex;

namespace GalroNo.Utilities;

/// <summary>
/// Van een Irene view die in Calcpoint op het scherm getoond wordt moet ook de IActiveQuery in zijn View en
/// ViewModel geimplementeerd worden. Indien een subgrid geactiveerd wordt kan het scherm filteren. 
/// </summary>
public interface IActiveQuery
{
    /// <summary>
    /// De instantie van het subgrid die actief is.
    /// </summary>
    ISubGrid SubGrid { get; set; }

    /// <summary>
    /// Het intance van de query
    /// </summary>
    IQueryDescriptor Query { get; set; }
}
