// Namespaces that files import without using any type of them.
namespace Priletra.sdk.DataAccess.Libraries.Datenbank.DataBindings { }
namespace Priletra.sdk.DataAccess.Models.Kursleitungen.Requests.Models { }
namespace Priletra.sdk.DataAccess.Models.Zusatzdaten.Models { }
namespace Priletra.sdk.DataAccess.Models.Zusatzdaten.RequestModels { }
namespace Priletra.sdk.DataAccess.Models.Weclapp { }
namespace Priletra.sdk.DataAccess.Models.Ressourcen.ResponseModels { }
