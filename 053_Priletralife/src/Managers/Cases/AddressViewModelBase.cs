/*
 * Wraps an address entity of any type derived from AdressenBase as a view model. ReadValues copies
 * the entity's ID, display name, flags and country and state IDs into bindable properties. It
 * builds the address, communication and validity period as new AdressenType, KommunikationType and
 * ZeitraumType objects from the entity's parts, and fills technical data through WriteTechDaten.
 * WriteValues leaves the entity untouched.
 */
using System;

using DevExpress.Mvvm;

using Ql;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Managers.Cases
{
	public class AddressViewModelBase<TAddressType> : SingleDbDataItemViewModel<TAddressType>, IAddressData
		where TAddressType : AdressenBase
	{
		#region Konstruktoren und Destruktoren

		public AddressViewModelBase( TAddressType item ) : base( item )
		{
		}

		#endregion // Konstruktoren und Destruktoren

		#region Eigenschaften

		public int Id { get { return GetValue<int>( ); } set { SetValue( value ); } }		
		public string DisplayName { get { return GetValue<string>( ); } set { SetValue( value ); } }

		#region Anschrift

		public AdressenType Anschrift { get { return GetValue<AdressenType>( ); } set { SetValue( value ); } }

		#endregion // Anschrift

		#region Kommunikation

		public KommunikationType Kommunikation { get { return GetValue<KommunikationType>( ); } set { SetValue( value ); } }

		#endregion // Kommunikation

		#region Gültigkeit

		public ZeitraumType Gültigkeit { get { return GetValue<ZeitraumType>(); } set { SetValue( value ); } }

		#endregion // Gültigkeit

		public bool IstHauptanschrift { get { return GetValue<bool>( ); } set { SetValue( value ); } }
		public bool IstKorrespondenzanschrift { get { return GetValue<bool>( ); } set { SetValue( value ); } }


		public Int32? LandId { get { return GetValue<Int32?>(); } set { SetValue( value ); } }
		public Int32? BundeslandId { get { return GetValue<Int32?>( ); } set { SetValue( value ); } }

		#region Technische Daten

		public TechDatenType TechDaten { get { return GetValue<TechDatenType>(); } set { SetValue( value ); } }

		/// <summary>
		/// Reports true, in line with ReadValues filling TechDaten whenever it receives an entity.
		/// </summary>
		public override Boolean SupportsTechDaten { get { return true; } }

		#endregion // Technische Daten

		#endregion // Eigenschaften

		#region Methoden

		/// <summary>
		/// A null item returns at once without touching any property, so values from an earlier
		/// read stay in place.
		/// </summary>
		public override void ReadValues( TAddressType item )
		{
			if( item == null )
			{
				return;
			}

			Id = item.ID;
			DisplayName = item.Anzeigename;

			Anschrift = new AdressenType( item.Anschrift );
			Kommunikation = new KommunikationType( item.Kommunikation );
			Gültigkeit = new ZeitraumType( item.Gueltigkeit );
			IstHauptanschrift = item.IstHauptanschrift;
			IstKorrespondenzanschrift = item.IstKorrespondenzanschrift;

			LandId = item.LandID;
			BundeslandId = item.BundeslandID;

			// A fresh TechDatenType is assigned before WriteTechDaten fills it, so the property
			// never keeps the object from a previous read.
			TechDaten = new TechDatenType();
			WriteTechDaten( TechDaten, item.TechDaten );
		}

		/// <summary>Display view of an address: nothing is written back.</summary>
		public override void WriteValues( TAddressType item ) { }

		#endregion // Methoden
	}
}
