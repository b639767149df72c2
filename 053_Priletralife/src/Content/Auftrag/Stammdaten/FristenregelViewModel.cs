/*
 * Bindable view model for one Fristenregel row. ReadValues copies the entity into validated
 * properties, and WriteValues writes them back, storing the enhanced properties through
 * PropertyManager.
 */
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using System;
using System.ComponentModel.DataAnnotations;
using qdb = Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;


namespace Priletra.life.Content.Auftrag.Stammdaten
{
	public class FristenregelViewModel : SingleDbDataItemViewModel<qdb.Fristenregel>
	{
		/// <summary>
		/// Leaves Parent null; the edit dialog model creates its instances through this
		/// constructor.
		/// </summary>
		public FristenregelViewModel ( ) : base ( )
		{

		}

		public FristenregelViewModel ( FristenregelnViewModel ParentViewModel , qdb.Fristenregel DbItem ) : base ( DbItem )
		{
			Parent = ParentViewModel;
		}

		public FristenregelnViewModel Parent { get; }

		/*---------------------------------------------------------------------------------------------------*/
		public int Id { get => GetValue<int> ( ); set => SetValue ( value ); }

		/// <summary>
		/// Data annotations make the name mandatory and limit it to 255 characters.
		/// </summary>
		[MaxLength(255)]
		[Required]
		public string Bezeichnung { get => GetValue<string> ( ); set => SetValue ( value ); }

		public TechDatenType TechDaten { get => GetValue<TechDatenType> ( ); set => SetValue ( value ); }

		/// <summary>Gibt an, für welchen Dokumententypen validiert werden soll.</summary>
		/// <value>Ein Wert vom Typ <see cref="FristenregelZuordnungTypen" />.</value>
		public FristenregelZuordnungTypen ValiderTyp { get => GetValue<FristenregelZuordnungTypen> ( ); set => SetValue ( value ); }

		/// <summary>Gibt an, ob die Regel aktiv ist (bzw. aktiv genutzt werden kann).</summary>
		/// <value>Ein Wert vom Typ <see cref="FristenregelStatus" />.</value>
		public FristenregelStatus Status { get => GetValue<FristenregelStatus> ( ); set => SetValue ( value ); }

		public string Beschreibung { get => GetValue<string> ( ); set => SetValue ( value ); }

		public FristenregelnEnhancedProperties EnhancedProps { get => GetValue<FristenregelnEnhancedProperties> ( ); set => SetValue ( value ); }

		/// <summary>
		/// Null items are rejected, and TechDaten is held as a new TechDatenType constructed from
		/// the entity's value.
		/// </summary>
		public override void ReadValues ( qdb.Fristenregel Item )
		{
			if ( Item == null )
				throw new ArgumentNullException ( );

			Id = Item . ID;
			Bezeichnung = Item . Bezeichnung;
			EnhancedProps = Item . EnhancedProps;
			Beschreibung = Item . Beschreibung;
			Status = Item . Status;
			ValiderTyp = Item . ValiderTyp;
			TechDaten = new TechDatenType ( Item . TechDaten );
		}

		/// <summary>
		/// Each WriteValue call receives the new value, the current entity value and a setter for
		/// the entity; Id is never written back, and a null item throws.
		/// </summary>
		public override void WriteValues ( qdb.Fristenregel Item )
		{
			if ( Item is null )
				throw new ArgumentNullException ( );

			WriteValue ( Bezeichnung , Item.Bezeichnung , v => Item . Bezeichnung = v );
			WriteValue ( Beschreibung , Item . Beschreibung , v => Item . Beschreibung = v );
			WriteValue ( Status , Item . Status , v => Item . Status = v );
			WriteValue ( ValiderTyp , Item . ValiderTyp , v => Item . ValiderTyp = v );
			// EnhancedProps is stored on the entity through PropertyManager.SetPropertyString
			// rather than by a plain property assignment.
			PropertyManager.SetPropertyString<qdb.Fristenregel , FristenregelnEnhancedProperties> ( Item , EnhancedProps );
			WriteTechDaten ( TechDaten , Item . TechDaten );
		}

		/// <summary>
		/// Reports to the base class that this row type does not carry TechDaten.
		/// </summary>
		public override bool SupportsTechDaten => false;
	}
}
