/*
 * Wraps one AuftraegeTypen record as an editable view model. The constructor registers the record
 * as the original item and keeps it in DBEntry. ReadValues copies the record's fields into
 * properties stored through GetValue and SetValue, and WriteValues copies the scalar fields back
 * onto a given record. Tech data is not supported for this type.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Raldero.Types.Enums;
using Raldero.Components.UI;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Priletra.life.Enumerations;
using Priletra.life.data.Interfaces;
using Priletra.Navigator;
using Priletra.life.Navigation;
using Priletra.Setup.Interface;
using Raldero.Components.UI.Controls;
using Priletra.life.Reporting.Axel;
using Raldero.Types.Types;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.LookupServices;
using Priletra.life.Managers.Reporting;
using Priletra.life.Managers.Lehrgang;
using Raldero.Components.UI.Events;
using Priletra.life.Content.ViewModels;
using Raldero.Components.UI.Services;
using Priletra.life.Managers.Wawi;
using Priletra.life.Reporting;
using System.Windows;
using Priletra.life.Managers.AuftragsAnlage;

namespace Priletra.life.Managers.Auftrag
{
    //Auftragstyp als VM
    public class AuftragstypViewModel : SingleDbDataItemViewModel<AuftraegeTypen>
    {
        /// <summary>
        /// InitializeOriginalItem runs before DBEntry is assigned, so DBEntry is still null during
        /// that call; DBEntry then keeps the very instance passed in.
        /// </summary>
        public AuftragstypViewModel(AuftraegeTypen Typ)
        {
            InitializeOriginalItem(Typ);
            DBEntry = Typ;
        }

        /// <summary>
        /// Each of these properties goes through the base class's GetValue and SetValue instead of
        /// a backing field.
        /// </summary>
        public int ID { get { return GetValue<int>(); } set { SetValue(value); } }
        public string Bezeichnung { get { return GetValue<string>(); } set { SetValue(value); } }
        public string Kürzel { get { return GetValue<string>(); } set { SetValue(value); } }
        public string Kurzname { get { return GetValue<string>(); } set { SetValue(value); } }
        public string KurznameStartLuV { get { return GetValue<string>(); } set { SetValue(value); } }
        public string KurznameVerlaufLuV { get { return GetValue<string>(); } set { SetValue(value); } }
        public string KurznameAbschlussLuV { get { return GetValue<string>(); } set { SetValue(value); } }
        public string Verfahrenszweig { get { return GetValue<string>(); } set { SetValue(value); } }
        public bool Stufenverwendung { get { return GetValue<bool>(); } set { SetValue(value); } }
        public bool EmawUnterstützung { get { return GetValue<bool>(); } set { SetValue(value); } }
        public bool LUVerforderlich { get { return GetValue<bool>(); } set { SetValue(value); } }
        public bool AWerforderlich { get { return GetValue<bool>(); } set { SetValue(value); } }
        public bool FWerforderlich { get { return GetValue<bool>(); } set { SetValue(value); } }
        public int AWArt { get { return GetValue<int>(); } set { SetValue(value); } }
        public bool InGeUnterstützung { get { return GetValue<bool>(); } set { SetValue(value); } }
        public string GesetzlicheGrundlage { get { return GetValue<string>(); } set { SetValue(value); } }
        public string KürzelAnzeige { get { return GetValue<string>(); } set { SetValue(value); } }
        public List<AuftraegeTypenStandardstufen> Standardstufen { get { return GetValue<List<AuftraegeTypenStandardstufen>>(); } set { SetValue(value); } }
        public AuftragstypEnhancedProperties Properties { get { return GetValue<AuftragstypEnhancedProperties>(); } set { SetValue(value); } }
        public override bool SupportsTechDaten => false;

        /// <summary>
        /// Assigned only in the constructor, and it refers to the same object that was passed
        /// there, not a copy.
        /// </summary>
        public AuftraegeTypen DBEntry { get; private set; }

        /// <summary>
        /// A null item returns at once and leaves every property as it was.
        /// </summary>
        public override void ReadValues(AuftraegeTypen Item)
        {
            if (Item == null) return;
            ID = Item.ID;
            Bezeichnung = Item.Bezeichnung;
            Kürzel = Item.Kuerzel;
            Kurzname = Item.Kurzname;
            KurznameStartLuV = Item.KurznameStartLuV;
            KurznameVerlaufLuV = Item.KurznameVerlaufLuV;
            KurznameAbschlussLuV = Item.KurznameAbschlussLuV;
            Verfahrenszweig = Item.Verfahrenszweig;
            Stufenverwendung = Item.Stufenverwendung;
            EmawUnterstützung = Item.EmawUnterstuetzung;
            LUVerforderlich = Item.LUVerforderlich;
            AWerforderlich = Item.AWerforderlich;
            FWerforderlich = Item.FWerforderlich;
            // AWArt is copied as a plain int; no range check is made.
            AWArt = Item.AWArt;
            InGeUnterstützung = Item.InGeUnterstuetzung;
            GesetzlicheGrundlage = Item.GesetzlicheGrundlage;
            KürzelAnzeige = Item.KürzelAnzeige;
            // ToList builds a new list, so adding or removing entries in Standardstufen does not
            // change Item.Standardstufen.
            Standardstufen = Item.Standardstufen.ToList<AuftraegeTypenStandardstufen>();
            // EnhancedProps is assigned as it is; this method makes no copy.
            Properties = Item.EnhancedProps;
        }

        /// <summary>
        /// Item must not be null, since the first assignment dereferences it and throws
        /// NullReferenceException. ID is written back as well, so the target record takes this view
        /// model's ID.
        /// </summary>
        public override void WriteValues(AuftraegeTypen Item)
        {
            Item.ID = ID;
            Item.Bezeichnung = Bezeichnung;
            // Kürzel maps to the entity's Kuerzel. The same ASCII spelling applies to
            // EmawUnterstuetzung and InGeUnterstuetzung, while KürzelAnzeige keeps the umlaut on
            // both sides.
            Item.Kuerzel = Kürzel;
            Item.Kurzname = Kurzname;
            Item.KurznameStartLuV = KurznameStartLuV;
            Item.KurznameVerlaufLuV = KurznameVerlaufLuV;
            Item.KurznameAbschlussLuV = KurznameAbschlussLuV;
            Item.Verfahrenszweig = Verfahrenszweig;
            Item.Stufenverwendung = Stufenverwendung;
            Item.EmawUnterstuetzung = EmawUnterstützung;
            Item.LUVerforderlich = LUVerforderlich;
            Item.AWerforderlich = AWerforderlich;
            Item.FWerforderlich = FWerforderlich;
            Item.AWArt = AWArt;
            Item.InGeUnterstuetzung = InGeUnterstützung;
            Item.GesetzlicheGrundlage = GesetzlicheGrundlage;
            Item.KürzelAnzeige = KürzelAnzeige;
        }
    }
}
