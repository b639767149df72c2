// Namespace MainModule imports; the module contract it implements is DevExpress.Mvvm.ModuleInjection.IModule.
namespace Priletra.life.Infrastructure.Interfaces { }
