/*
 * Editable view model over one Beurteilungen entity. ReadValues copies the entity's columns into
 * typed properties, turning nullable and integer columns into booleans, dates and enums, and
 * WriteValues converts them back onto the entity. The enhanced properties object is taken from the
 * entity on read and serialized back through PropertyManager on write. The tech data block is
 * copied in both directions.
 */
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.ViewModels
{
	public class BeurteilungViewModel : SingleDbDataItemViewModel<Beurteilungen>
	{

		public BeurteilungViewModel(Beurteilungen item) : base(item)
		{

		}
		public int Id
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}

		public AnlassTyp? Anlass
		{
			get { return GetValue<AnlassTyp?>(); }
			set { SetValue(value); }
		}

		public Boolean Ausgehändigt
		{
			get { return GetValue<Boolean>(); }
			set { SetValue(value); }
		}

		public DateTime? AusgehändigtAm
		{
			get { return GetValue<DateTime?>(); }
			set { SetValue(value); }
		}

		public DateTime? DatumVorgängerLuV
		{
			get { return GetValue<DateTime?>(); }
			set { SetValue(value); }
		}

		public Int32? DokumentId
		{
			get { return GetValue<Int32?>(); }
			set { SetValue(value); }
		}

		public String Entscheidungsvorschlag
		{
			get { return GetValue<String>(); }
			set { SetValue(value); }
		}

		public ZeitraumType Gültigkeitszeitraum
		{
			get { return GetValue<ZeitraumType>(); }
			set { SetValue(value); }
		}

		public String SonstigerAnlass
		{
			get { return GetValue<String>(); }
			set { SetValue(value); }
		}

		public Int32 ZielvereinbarungId
		{
			get { return GetValue<Int32>(); }
			set { SetValue(value); }
		}

		public LuVStatus Status
		{
			get { return GetValue<LuVStatus>(); }
			set { SetValue(value); }
		}

		public LuvVersandarten Versandart
		{
			get { return GetValue<LuvVersandarten>(); }
			set { SetValue(value); }
		}

		public BeurteilungEnhancedProperties Properties
		{
			get { return GetValue<BeurteilungEnhancedProperties>(); }
			private set { SetValue(value); }
		}

		public TechDatenType TechDaten
		{
			get { return GetValue<TechDatenType>(); }
			set { SetValue(value); }
		}

		internal BeurteilungEnhancedProperties GetEnhancedProperties(Beurteilungen item)
		{
			return item.EnhancedProps;
		}
		internal string GetEnhancedProperties(BeurteilungEnhancedProperties properties)
		{
			return PropertyManager.Instance.Serialize(Properties);
		}

		public override bool SupportsTechDaten => true;

		public override void ReadValues(Beurteilungen Item)
		{
			if (Item == null) return;
			Id = Item.ID;
			Anlass = (AnlassTyp?)Item.Anlass;
			// A null Ausgehändigt reads as false, so the view model cannot tell null from false.
			Ausgehändigt = Item.Ausgehändigt ?? false;
			// The entity holds DateTimeOffset values; .DateTime keeps the clock time and drops the
			// offset.
			AusgehändigtAm = Item.AusgehändigtAm?.DateTime;
			DatumVorgängerLuV = Item.DatumVorgängerLuV?.DateTime;
			DokumentId = Item.DokumentID;
			Entscheidungsvorschlag = Item.Entscheidungsvorschlag;
			Gültigkeitszeitraum = new ZeitraumType(Item.Gültigkeit);
			SonstigerAnlass = Item.SonstigerAnlass;
			// Status and Versandart are stored as integers and cast to the enums without a range
			// check, so an undefined number gives an enum value with no name.
			Status = (LuVStatus)Item.Status;
			Versandart = (LuvVersandarten)Item.Versandart;
			// A null foreign key becomes 0; WriteValues then compares 0 with null, finds them
			// different and stores 0.
			ZielvereinbarungId = Item.ZielvereinbarungID ?? 0;
			Properties = GetEnhancedProperties(Item);
			TechDaten = new TechDatenType();
			// WriteTechDaten takes the target first, as the reversed call in WriteValues shows;
			// here a fresh TechDatenType receives the entity's data.
			WriteTechDaten(TechDaten, Item.TechDaten);
		}

		public override void WriteValues(Beurteilungen Item)
		{
			// Each column is compared with Equals and assigned only when they differ. Enums are
			// cast to int first so they compare against the integer columns.
			if (!Equals(Id, Item.ID)) Item.ID = Id;
			var anlass = (int?)Anlass;
			if (!Equals(anlass, Item.Anlass)) Item.Anlass = anlass;
			if (!Equals(Ausgehändigt, Item.Ausgehändigt)) Item.Ausgehändigt = Ausgehändigt;
			if (!Equals(AusgehändigtAm, Item.AusgehändigtAm)) Item.AusgehändigtAm = AusgehändigtAm;
			if (!Equals(DatumVorgängerLuV, Item.DatumVorgängerLuV)) Item.DatumVorgängerLuV = DatumVorgängerLuV;
			if (!Equals(DokumentId, Item.DokumentID)) Item.DokumentID = DokumentId;
			if (!Equals(Entscheidungsvorschlag, Item.Entscheidungsvorschlag)) Item.Entscheidungsvorschlag = Entscheidungsvorschlag;
			// A new ZeitraumType copy is stored, so the entity and the view model do not share one
			// instance.
			if (!Equals(Gültigkeitszeitraum, Item.Gültigkeit)) Item.Gültigkeit = new ZeitraumType(Gültigkeitszeitraum);
			if (!Equals(SonstigerAnlass, Item.SonstigerAnlass)) Item.SonstigerAnlass = SonstigerAnlass;
			if (!Equals((int)Status, Item.Status)) Item.Status = (int)Status;
			if (!Equals((int)Versandart, Item.Versandart)) Item.Versandart = (int)Versandart;
			if (!Equals(ZielvereinbarungId, Item.ZielvereinbarungID)) Item.ZielvereinbarungID = ZielvereinbarungId;
			PropertyManager.SetPropertyString(Item, Properties);
			WriteTechDaten(Item.TechDaten, TechDaten);
		}
	}
}
