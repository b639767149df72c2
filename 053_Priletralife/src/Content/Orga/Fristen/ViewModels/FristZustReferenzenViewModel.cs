using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using System;
using System.Linq;


namespace Priletra.life.Content.Orga.Fristen.ViewModels
{
    /// <summary>
    /// Das View-Model für die Referenzen von Fristen-Zuständigkeiten
    /// </summary>
    public class FristZustReferenzenViewModel : SingleDbDataItemViewModel<FristZustReferenz>
    {
        /// <summary>
        /// Der Eintrag zur Zuständigkeitsart
        /// </summary>
        internal Zustaendigkeiten ZustArt;
        /// <summary>
        /// Der Eintrag zur Zuständigkeit
        /// </summary>
        internal ZustaendigkeitenBase Zust;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public FristZustReferenzenViewModel()
            : base()
        {
        }

        /// <summary>
        /// Konstruktor mit der Angabe des Entities
        /// </summary>
        /// <param name="Item"></param>
        public FristZustReferenzenViewModel(FristZustReferenz Item)
            : base(Item)
        {
        }

        /// <summary>
        /// Liest die Werte des Entities in die Eigenschaften
        /// </summary>
        /// <param name="Item"></param>
        public override void ReadValues(FristZustReferenz Item)
        {
            // A null entity leaves every property unchanged.
            if (Item == null)
                return;

            Id = Item.ID;
            // Without a type id, ZustArt keeps whatever value it had before. Single throws unless
            // exactly one listed type has this id.
            if (Item.ZuständigkeitsartID.HasValue)
                ZustArt = Enumerations.Listings.Zuständigkeitsarten.Single(x => x.ID == Item.ZuständigkeitsartID);
            TechDaten = Item.TechDaten;
        }

        /// <summary>
        /// Aktualisiert die veränderten Eigenschaften im Entity
        /// </summary>
        /// <param name="Item"></param>
        public override void WriteValues(FristZustReferenz Item)
        {
            if (Item == null)
                return;

            // Without a ZustArt, the responsibility type id is written as null.
            WriteValue(ZustArt?.ID, Item.ZuständigkeitsartID, v => Item.ZuständigkeitsartID = v);
            // The responsibility id is always written as null, so only the responsibility type is
            // stored.
            WriteValue(null, Item.ZuständigkeitID, v => Item.ZuständigkeitID = v);
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        /// <summary>
        /// Sagt aus, ob der View-Model das Bearbeiten von technischen Daten unterstützt
        /// </summary>
        public override bool SupportsTechDaten
        {
            // Lets the base class include TechDaten when reading and writing.
            get { return true; }
        }

        /// <summary>
        /// Die Bezeichnung der Zuständigkeitsart
        /// </summary>
        public string ZustArtBezeichnung
        {
            get
            {
                // Shown text when no responsibility type is set.
                return ZustArt?.Bezeichnung ?? "keine Angabe";
            }
        }

        /// <summary>
        /// Die ID des View-Models
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Die technischen Daten
        /// </summary>
        public TechDatenType TechDaten { get; set; }
    }
}
