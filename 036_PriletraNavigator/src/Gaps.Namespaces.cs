// Namespaces that files here import but whose types now live elsewhere (older names of
// Priletra.life's namespaces and tools); they hold nothing of their own.
namespace CommonBase { }
namespace nistAppTools { }
namespace Priletra.life.CommonBase { }
namespace Priletra.life.Components { }
namespace Priletra.life.Controls { }
namespace Priletra.life.Controls.DevExprBase { }
namespace Priletra.life.Controls.Ext { }
namespace Priletra.life.Controls.Ext.Caption { }
namespace Priletra.life.Infrastructure { }
namespace Priletra.life.Types { }
