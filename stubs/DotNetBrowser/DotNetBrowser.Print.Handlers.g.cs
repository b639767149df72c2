// Stand-in for DotNetBrowser (DotNetBrowser.Print.Handlers), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DotNetBrowser.Print.Handlers
{
    public partial class PrintHtmlContentParameters
    {
        public dynamic Browser { get; set; }
        public dynamic Printers { get; set; }
    }
    public partial class PrintHtmlContentResponse
    {
        public static global::DotNetBrowser.Print.Handlers.PrintHtmlContentResponse Print(object p0) {  return default; }
    }
}
namespace DotNetBrowser.Handlers
{
    public interface IHandler<in TParameters, out TResponse>
    {
        TResponse Handle(TParameters parameters);
    }
}
