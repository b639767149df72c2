// Namespaces that files here import but whose types now live elsewhere (older names of the token
// engine's and Priletra's namespaces); they hold nothing of their own.
namespace Raldero.Tokens.Extensions { }
namespace Priletra.life.Infrastructure.Logging { }
namespace Priletra.Types.Helper { }
namespace Priletra.Types.Helper.Models { }
namespace Priletra.Tokenizer { }
