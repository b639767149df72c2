// Namespaces that files here import but whose types now live elsewhere (older names of
// Priletra.life's and Ql's namespaces); they hold nothing of their own.
namespace Priletra.life.Infrastructure { }
namespace Priletra.life.Infrastructure.Base { }
namespace Priletra.life.Keys { }
namespace Priletra.life.Resources { }
namespace Priletra.life.Types { }
namespace Priletra.life.Types.Contracts { }
namespace Ql.Commands { }
namespace Ql.Events { }
namespace Raldero.Infrastructure.Models { }
namespace Raldero.Components.Dialogs.Controls { }
namespace Raldero.Components.Navigation { }
namespace Raldero.Components.Contracts { }
namespace Raldero.Components.Editors.Common { }
