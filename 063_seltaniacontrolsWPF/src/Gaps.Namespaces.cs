// Namespaces that files here import but whose types now live elsewhere (older names of
// Priletra.life's namespaces); they hold nothing of their own.
namespace Priletra.life.Infrastructure { }
namespace Priletra.life.Types { }
namespace Priletra.life.Components { }
namespace Raldero.Components.Conversion { }
namespace seltania.controlsWPF.Controller { }
namespace QL.Life.Infrastructure { }
namespace QL.Life.Infrastructure.Library { }
