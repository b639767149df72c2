using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for EintraegeSozpaedBetreuung in the schema.
/// </summary>
public partial class EintraegeSozpaedBetreuung : EintraegeBase
{

}
