/*
 * Keeps the grid's SelectedItems collection in step with its row selection when rows may still be
 * loading. The behavior subscribes to SelectionChanged on attach and unsubscribes on detach. Each
 * Add or Remove event turns a row handle into a data item, and a Refresh rebuilds the whole
 * collection from the selected handles. When the grid returns a placeholder for an unloaded row,
 * the row is requested from the data controller, and SelectedItems changes only when its callback
 * runs.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Utils;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
using DevExpress.Data;
using DevExpress.Data.Async;
using DevExpress.Data.Browsing;
using DevExpress.Data.Async.Helpers;
using DevExpress.Mvvm.DataAnnotations;

#endregion Imports

namespace Raldero.Components.GridControl
{
	/// <summary>
	/// В режиме sms позволяет задавать режим [выбранные в гриде записи] - collection бихайвиура Mvvm.ui.Interactivity
	/// </summary>
	public class ServerModeSelectedItemsBehavior : Behavior<DevExpress.Xpf.Grid.GridControl>
	{
		/// <summary>
		/// No
		/// </summary>
		protected override bool AllowAttachInDesignMode
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Подпишемся на события грида
		/// </summary>
		protected override void OnAttached()
		{
			base.OnAttached();

			var Grid = AssociatedObject;

			if (Grid == null)
				return;

			Grid.SelectionChanged += Grid_SelectionChanged;
		}

		/// <summary>
		/// Отставимся
		/// </summary>
		protected override void OnDetaching()
		{
			base.OnDetaching();

			var Grid = AssociatedObject;

			if (Grid == null)
				return;

			Grid.SelectionChanged -= Grid_SelectionChanged;
		}

		/// <summary>
		/// Turns a row handle into an item. Without a data controller, the row from the grid is
		/// used as it is, even if it is a placeholder.
		/// </summary>
		void ProcessRow(DevExpress.Xpf.Grid.GridControl Grid, int RowHandle, System.ComponentModel.CollectionChangeAction Action)
		{
			if (Grid == null)
				return;

			var Row = Grid.GetRow(RowHandle); // при неидеальном взаимодействии грида и датаконтроллера в режиме sms здесь (и только в нем) может прилететь NotLoadedObject

			if (Grid.DataController == null)
			{
				ProcessRow(Grid, Row, Action);
				return;
			}

			if (Row is NotLoadedObject)
			{
				// запросим строку
				void setter(object Item)
				{
					ProcessRow(Grid, Item, Action);
				}

				// The setter callback passes the loaded item to the object overload, so the Add or
				// Remove is applied only when the controller delivers the row.
				Grid.DataController.GetRow(RowHandle, setter, false);

			}
			else
				ProcessRow(Grid, Row, Action);
		}

		/// <summary>
		/// Proxied rows are unwrapped so that Add and Remove both work with the original object.
		/// Any action other than Add or Remove is ignored.
		/// </summary>
		private void ProcessRow(DevExpress.Xpf.Grid.GridControl Grid, object Row, System.ComponentModel.CollectionChangeAction action)
		{
			// достанем объект из прокси, если он в ней завернут
			var Item = Row is ReadonlyThreadSafeProxyForObjectFromAnotherThread
				? ReadonlyThreadSafeProxyForObjectFromAnotherThread.ExtractOriginalRow(Row)
				: Row;

			switch (action)
			{
				case System.ComponentModel.CollectionChangeAction.Add: Grid.SelectedItems.Add(Item); break;
				case System.ComponentModel.CollectionChangeAction.Remove: Grid.SelectedItems.Remove(Item); break;
			}
		}

		private void Grid_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
		{
			var Grid = AssociatedObject;

			if (Grid == null)
				return;

			if (Grid.SelectedItems == null)
				return;

			switch (e.Action)
			{
				case System.ComponentModel.CollectionChangeAction.Add:
				case System.ComponentModel.CollectionChangeAction.Remove:

					ProcessRow(Grid, e.ControllerRow, e.Action);
					break;

				case System.ComponentModel.CollectionChangeAction.Refresh:

					// The collection is cleared first so that items from the old selection do not
					// stay behind. Every handle that is still selected is then added back,
					// possibly later.
					Grid.SelectedItems.Clear();

					var Handles = Grid.GetSelectedRowHandles();
					// With no handles returned, the collection stays empty.
					if (Handles == null)
						return;

					foreach (var i in Handles)
						ProcessRow(Grid, i, System.ComponentModel.CollectionChangeAction.Add);

					break;
			}
		}
	}
}
