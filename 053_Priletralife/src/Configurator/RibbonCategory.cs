/*
 * Represents one ribbon category as a tree node below a ConfiguratorPageViewModel, owning its
 * RibbonGroups and exposing a title and sort order to the property grid. Each setter stores its
 * value and then calls Changed, without comparing against the old value. NodeCaption and ToString
 * both return RibbonTitle, so an untitled category shows null.
 */
using Raldero.Components.UI;
using Priletra.life.Configurator.Tools;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Priletra.life.Configurator
{
	public class RibbonCategory : ViewModelBase, ITreeViewable
	{
		[Browsable(false)]
		public ObservableCollection<RibbonGroup> RibbonGroups { get; set; } = new ObservableCollection<RibbonGroup>();

		private string _RibbonTitle;
		/// <summary>
		/// Owning page, set once in the constructor and reachable only within this assembly.
		/// </summary>
		internal readonly ConfiguratorPageViewModel Parent;
		private int _Reihenfolge;
		private bool _IsExpanded;

		public RibbonCategory(ConfiguratorPageViewModel Parent)
		{
			this.Parent = Parent;
		}

		/// <summary>
		/// Runtime-only marker: XmlIgnore keeps it out of XML output and Browsable(false) hides it
		/// from the grid.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public bool IsNewCategory;

		public override string ToString()
		{
			return NodeCaption;
		}

		[Category("Allgemein")]
		[DisplayName("Titel im Menüband")]
		[Description("Dieser Text wird im Menüband als Kategorie im Bereich \"EIGENE BEREICHE\" angezeigt.")]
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
		[Description("Gibt die Sortierreihenfolge der Kategorien im Menüband vor.")]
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
		public System.Windows.DataTemplate NodeImage => ConfiguratorPageViewModel.GetIcon("tabs").Value.Item2;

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
