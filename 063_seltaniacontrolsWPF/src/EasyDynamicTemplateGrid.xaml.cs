/*
 * Lays out a WPF Grid from a list of rows: each row is followed through a dotted property path to
 * an inner collection, and each item of that collection becomes one auto-sized cell drawn with
 * ItemTemplate. Changing Data or ItemTemplate clears the grid at once and queues a rebuild on the
 * dispatcher at ApplicationIdle. Changing InnerListPath only updates the parsed path, so it takes
 * effect on the next rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace seltania.controlsWPF
{
	/// <summary>
	/// Interaktionslogik für EasyDynamicTemplateGrid.xaml
	/// </summary>
	public partial class EasyDynamicTemplateGrid : UserControl
	{
		/// <summary>
		/// A list copy of Data made in DataChanged, so rows can be enumerated again; a queued build
		/// compares against this reference to tell whether it is stale.
		/// </summary>
		private IEnumerable<object> _Data;
		/// <summary>
		/// Path segments: "Cells.Items" becomes ["Cells","Items"]. A single empty segment means
		/// each row is itself the cell collection.
		/// </summary>
		private IEnumerable<string> props = new[] { "" };
		private DispatcherOperation _PendingBuild;

		public EasyDynamicTemplateGrid()
		{
			InitializeComponent();
		}

		 
		public IEnumerable<object> Data
		{
			get => (IEnumerable<object>)GetValue(DataProperty);
			set => SetValue(DataProperty, value);
		}

		// Using a DependencyProperty as the backing store for Data.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty DataProperty =
			DependencyProperty.Register("Data", typeof(IEnumerable<object>), typeof(EasyDynamicTemplateGrid), new PropertyMetadata(null, DataChanged));

		public string InnerListPath
		{
			get => (string)GetValue(InnerListPathProperty);
			set => SetValue(InnerListPathProperty, value);
		}

		// Using a DependencyProperty as the backing store for InnerListPath.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty InnerListPathProperty =
			DependencyProperty.Register("InnerListPath", typeof(string), typeof(EasyDynamicTemplateGrid), new PropertyMetadata("",InnerListPathChanged));

		/// <summary>
		/// Rebuilds nothing; the new segments are used only when Data or ItemTemplate next changes.
		/// </summary>
		private static void InnerListPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((EasyDynamicTemplateGrid)d).props = (((EasyDynamicTemplateGrid)d).InnerListPath == null ? new[] { "" } : ((EasyDynamicTemplateGrid)d).InnerListPath.Split('.')).Select(t => t.Trim()).ToList();
		}

		/// <summary>
		/// Copies Data to a list before resize so the queued build can compare references.
		/// </summary>
		static void DataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((EasyDynamicTemplateGrid)d)._Data = ((EasyDynamicTemplateGrid)d).Data?.ToList();
			((EasyDynamicTemplateGrid)d).resize();
		}

		public DataTemplate ItemTemplate
		{
			get => (DataTemplate)GetValue(ItemTemplateProperty);
			set => SetValue(ItemTemplateProperty, value);
		}

		// Using a DependencyProperty as the backing store for ItemTemplate.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty ItemTemplateProperty =
			DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(EasyDynamicTemplateGrid), new PropertyMetadata(null, ItemTemplateChanged));


		static void ItemTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((EasyDynamicTemplateGrid)d).resize();
		}

		private void resize()
		{
			LayoutGrid.ColumnDefinitions.Clear();
			LayoutGrid.RowDefinitions.Clear();
			LayoutGrid.Children.Clear();
			
			// The grid stays empty while Data is null.
			if (_Data == null)
				return;

			// Only the latest queued build should run, so an earlier one that has not started is
			// cancelled.
			_PendingBuild?.Abort();
			_PendingBuild = this.Dispatcher.BeginInvoke(new Action<IEnumerable<object>>((Data) =>
			{
				// Skips the build if Data was replaced after this build was queued.
				if (_Data == Data)
				{
					var rowCount = 0;
					foreach (var row in _Data)
					{
						LayoutGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
						var col = row;
						foreach (var prop in props)
						{
							if (!string.IsNullOrWhiteSpace(prop))
							{
								// Each non-blank segment replaces col with that property's value,
								// read by reflection on the current runtime type.
								col = col.GetType().GetProperty(prop).GetValue(col);
							}
						}
						var cellIdx = 0;
						foreach (object cell in (System.Collections.IEnumerable)col)
						{
							// Columns grow to fit the widest row, so rows of 2 and 3 cells give 3
							// columns.
							if (LayoutGrid.ColumnDefinitions.Count <= cellIdx)
								LayoutGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
							var control = new ContentPresenter() { ContentTemplate = this.ItemTemplate, Content = cell };
							Grid.SetRow(control, rowCount);
							Grid.SetColumn(control, cellIdx);
							LayoutGrid.Children.Add(control);
							cellIdx++;
						}
						rowCount++;
					}
				}
			}), System.Windows.Threading.DispatcherPriority.ApplicationIdle, _Data);
		}
	}
}
