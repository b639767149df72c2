/*
 * Flags enum of docket states; Visible combines Running, Cancelled and Finished, while Closed uses
 * a separate high bit.
 */
using System;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	[Flags]
	public enum FinDocketState
	{
		Null = 0x0000,
		Ready = 0x0001,
		Running = 0x0002,
		Cancelled = 0x0004,
		Finished = 0x0008,

		Closed = 0x1000,
		Visible = Running | Cancelled | Finished
	}
}
