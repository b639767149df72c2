/*
 * Declares the handler signatures for PrintManager's print and design events; only the
 * before-print handler returns a Task, so callers can await it.
 */
using System;
using System.Threading.Tasks;

namespace Priletra.life.Printing;

public partial class PrintManager : IDisposable
{
	public delegate void AfterPrintExecuteEventHandler(object sender, AfterPrintEventArgs e);

	public delegate void BeforeDesignExecuteEventHandler(object sender, BeforeDesignEventArgs e);

	public delegate Task BeforePrintExecuteEventHandler(object sender, BeforePrintEventArgs e);

	public delegate void PrintEndedEventHandler(object sender, EventArgs e);
}
