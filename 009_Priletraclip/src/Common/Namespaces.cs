// Namespaces the files import without using a type of them; no part holds any type in them.
namespace Priletra.clip.Enums { }
namespace Priletra.clip.Properties.Localizations { }
namespace Priletra.clip.Common.Helpers { }
namespace Priletra.clip.Common.DialogHelpers { }
namespace Priletra.clip.Models.DocumentManipulations { }
namespace Priletra.clip.ViewModels.DialogViewModels { }
namespace Priletra.clip.Views.Pages { }
namespace Raldero.Types.EInvoice.Extensions { }
namespace Priletra.connect.core.Models { }
namespace Priletra.connect.DataClient { }
