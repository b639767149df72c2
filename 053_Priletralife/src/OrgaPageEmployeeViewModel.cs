/*
 * Employee node of the org chart tree, backed by a person database entry. Name, photo and
 * correspondence address are read from that entry, with fallbacks when it is missing. The person
 * diagram shape is built from those values on first read and then cached.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Diagram;
using Priletra.life.data.EntityClasses;

#nullable enable
namespace Priletra.life;

public class OrgaPageEmployeeViewModel : OrgaPageViewModelBase
{
	public override bool IsPerson { get; set; } = true;

	public OrgaPageEmployeeViewModel(OrgaPageViewModelBase Parent)
	{
		this.Parent = Parent;
	}

	private PersonenBase? _DbEntry;

	public PersonenBase? DbEntry
	{
		get => _DbEntry;
		set
		{
			_DbEntry = value;
			Refresh();
		}
	}

	public override string? FullName
	{
		// Read-only; the name comes from DbEntry, or is the fixed text unbekannt when no entry is
		// set.
		get => DbEntry is null ? "unbekannt" : DbEntry.Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.VornameNachname);
		set { throw new NotSupportedException("FullName is ReadOnly in OrgaPageEmployeeViewModel"); }
	}

	public byte[]? Photo => DbEntry?.Foto?.PictureData ?? Priletra.life.My.Resources.Resources.UnknownUserPicturePng;

	/// <summary>
	/// Takes the first address flagged IstKorrespondenzanschrift, giving null when there is no
	/// entry, there are no addresses, or none is flagged.
	/// </summary>
	public PersonenAdressen? Address => DbEntry?.Adressen is null || DbEntry.Adressen.Count == 0 ? null : DbEntry.Adressen.Where(y => y.IstKorrespondenzanschrift).FirstOrDefault();

	private PersonDiagramContentItem? _Shape;

	public override DiagramContentItem Shape
	{
		get => _Shape ??= new PersonDiagramContentItem { PersonId = ID, FullName = FullName, Photo = Photo, Phone = Address?.Kommunikation?.Telefon1, Mobilephone = Address?.Kommunikation?.Mobil1, Email = Address?.Kommunikation?.EMail1, Content = this };
		set => _Shape = (PersonDiagramContentItem)value;
	}
}
