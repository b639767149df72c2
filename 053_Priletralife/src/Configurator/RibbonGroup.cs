/*
 * Represents one ribbon group as a tree node under a RibbonCategory, holding the CustomPages shown
 * in it plus a title and sort order edited in the property grid. Every setter assigns and then
 * calls Changed, even if the value did not change. The tree caption and ToString are RibbonTitle
 * itself, null until a title is set.
 */
using Raldero.Components.UI;
using Priletra.life.Configurator.Tools;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Priletra.life.Configurator
{
	public class RibbonGroup : ViewModelBase, ITreeViewable
	{
		[Browsable(false)]
		public ObservableCollection<CustomPageModel> CustomPages { get; set; } = new ObservableCollection<CustomPageModel>();


		private string _RibbonTitle;
		/// <summary>
		/// Owning category, fixed in the constructor; internal, so only this assembly can follow it
		/// upward.
		/// </summary>
		internal readonly RibbonCategory Parent;
		private int _Reihenfolge;
		private bool _IsExpanded;

		public RibbonGroup(RibbonCategory Parent)
		{
			this.Parent = Parent;
		}

		/// <summary>
		/// Marker kept in memory only, excluded from XML serialization and hidden from the grid.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public bool IsNewGroup;

		public override string ToString()
		{
			return NodeCaption;
		}


		[Category("Allgemein")]
		[DisplayName("Titel im Menüband")]
		[Description("Dieser Text wird im Menüband unterhalb der Schaltflächen als Gruppierung angezeigt.")]
		public string RibbonTitle
		{
			get => _RibbonTitle;
			set
			{
				_RibbonTitle = value;
				Changed();
			}
		}

		[Category("Allgemein")]
		[DisplayName("Reihenfolge")]
		[Description("Gibt die Sortierreihenfolge der Gruppen in der Menübandkategorie vor.")]
		[DefaultValue(0)]
		public int Reihenfolge
		{
			get => _Reihenfolge;
			set
			{
				_Reihenfolge = value;
				Changed();
			}
		}

		[Browsable(false)]
		public string NodeCaption => RibbonTitle;

		[XmlIgnore, Browsable(false)]
		public System.Windows.DataTemplate NodeImage => ConfiguratorPageViewModel.GetIcon("tabs-group").Value.Item2;

		[Browsable(false)]
		public bool IsExpanded
		{
			get => _IsExpanded;
			set
			{
				_IsExpanded = value;
				Changed();
			}
		}
		protected override bool ChangeTrackingEnabled => false;
	}
}
