using DevExpress.Xpf.Editors;
using System;
using System.Windows;

namespace Raldero.Components.Editors
{
	/// <summary>
	/// Provides data for a DateRangeEdit.EditValueStartChangedEvent
	/// </summary>
	public class DateRangeEditValueStartChangedEventArgs : RoutedEventArgs
	{

		#region Static

		/// <summary>
		/// Creates a new DateRangeEditValueStartChangedEventArgs with the given old and new values.
		/// </summary>
		public DateRangeEditValueStartChangedEventArgs(object oldValue, object newValue)
			: base(DateRangeEdit.EditValueStartChangedEvent)
		{
			// The values are kept as object, so handlers must cast them to DateTime?. Either value
			// may be null.
			this.NewValue = newValue;
			this.OldValue = oldValue;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the editor's old value.
		/// </summary>
		public object OldValue { get; private set; }

		/// <summary>
		/// Gets the editor's new value.
		/// </summary>
		public object NewValue { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// This method is overridden to call the event handler with arguments.
		/// </summary>
		/// <param name="genericHandler">The event handler to invoke.</param>
		/// <param name="genericTarget">The object to invoke the event handler against.</param>
		protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
		{
			// The cast throws if a handler of another delegate type is attached to
			// EditValueStartChangedEvent.
			DateRangeEdit.EditValueStartChangedEventHandler handler = (DateRangeEdit.EditValueStartChangedEventHandler)genericHandler;
			handler(genericTarget, this);
		}

		#endregion
	}
}
