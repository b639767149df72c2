/*
 * Wraps one Fahrkostenlisten row as a bindable list item for the travel-cost page. Most properties
 * pass straight through to DbEntry, so an entry must be attached before they are read. Replacing
 * the entry is followed by Refresh(). Changing the meal-allowance mode writes preset rates into
 * the entry's rate slots. The Maßnahme label is looked up in the database on every read, keyed by
 * MaßnahmeID. Totals, count and chooser state are plain notifying fields with no link to the
 * entry.
 */
using Raldero.Components.DevEx.Dialogs.Abstractions;
using Raldero.Components.Diag;
using Raldero.Components.UI;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure.Concurrency;
using System;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Pages.Finanzen.Reisekosten
{
    /// <summary>
    /// Repräsentiert eine Reisekostenposition in der Reisekostenabrechnung.
    /// </summary>
    public class ReisekostenListePageItemViewModel : ViewModelBase
    {

        #region DbEntry
        private Fahrkostenlisten _DbEntry;
        [DontShowInReport]
        public Fahrkostenlisten DbEntry
        {
            get { return _DbEntry; }
            set
            {
                // Only Refresh() follows the assignment, with no per-property Changed calls, even
                // though nearly every getter below reads from the new entry.
                _DbEntry = value;
                Refresh();
            }
        }
        #endregion

        #region MaßnahmeID
        [DontShowInReport]
        public int? MaßnahmeID
        {
            get
            {
                // Null only when no entry is attached; otherwise AuftragID is passed through.
                if (DbEntry != null) return DbEntry.AuftragID;
                else return null;
            }
            set
            {
                if (DbEntry != null)
                {
                    // A null value is stored as 0, so after setting null the getter returns 0, not
                    // null, and Maßnahme then queries ID 0 instead of showing the cross-measure
                    // label. Without an entry the value is dropped and nothing is announced.
                    DbEntry.AuftragID = value ?? 0;
                    Changed(nameof(MaßnahmeID));
                    // Maßnahme is derived from the ID, so it must be announced as well or its
                    // label stays stale.
                    Changed(nameof(Maßnahme));
                }
            }
        }
        #endregion

        #region Bezeichnung
        public string Bezeichnung
        {
            // This and the other pass-through getters dereference DbEntry without a null check, so
            // they require an attached entry.
            get { return DbEntry.Bezeichnung; }
        }
        #endregion

        #region Zeitraum
        public ZeitraumType Zeitraum
        {
            get { return DbEntry.Zeitraum; }


        }
        #endregion

        #region KmPreis
        public decimal? KmPreis
        {
            get { return DbEntry.KmPreis; }
        }
        #endregion

        #region MaximalKmKostenProTag
        public decimal? MaximalKmKostenProTag
        {
            get { return DbEntry.KmPreisMaxTag; }
        }
        #endregion

        #region MaximalKmKostenProAbrechnung
        public decimal? MaximalKmKostenProAbrechnung
        {
            get { return DbEntry.KmPreisMaxAbrechnung; }
        }

        #endregion

        #region VerpflAbrechnungsart
        public AbrechnungsartenVerpflegung VerpflAbrechnungsart
        {
            // The stored int is cast to the enum unchecked.
            get { return (AbrechnungsartenVerpflegung)DbEntry.VerpflAbrechnungsart; }
            set
            {
                const int verpflegungMehrTagige24Std = 24;
                const int verpflegungMehrTagige12Std = 12;
                const int verpflegungMehrTagige6Std = 6;
                const int verpflegungEineTagige8Std = 28;
                const int verpflegungEineTagige14Std = 14;


                if (DbEntry != null)
                {
                    // Re-selecting the current mode does nothing, so the presets are written only
                    // on a real change and do not overwrite the slots otherwise.
                    if (DbEntry.VerpflAbrechnungsart != (int)value)
                    {
                        DbEntry.VerpflAbrechnungsart = (int)value;
                        Changed(nameof(VerpflAbrechnungsart));
                        // TagesRyhthmus keeps the current slots. MehrTagige writes 24/12/6 into
                        // slots 1–3. Einfach writes 24/12/12 into slots 1, 2 and 4. Zweifach
                        // writes 28/14/14 into slots 1, 2 and 4. Slots a mode does not name keep
                        // their old values; for example, switching to MehrTagige leaves slot 4 as
                        // it was.
                        switch (value)
                        {
                            case AbrechnungsartenVerpflegung.TagesRyhthmus:
                                break;
                            case AbrechnungsartenVerpflegung.MehrTagige:
                                DbEntry.VerpflPreis1 = verpflegungMehrTagige24Std;
                                DbEntry.VerpflPreis2 = verpflegungMehrTagige12Std;
                                DbEntry.VerpflPreis3 = verpflegungMehrTagige6Std;
                                break;
                            case AbrechnungsartenVerpflegung.Einfach:
                                DbEntry.VerpflPreis1 = verpflegungMehrTagige24Std;
                                DbEntry.VerpflPreis2 = verpflegungMehrTagige12Std;
                                DbEntry.VerpflPreis4 = verpflegungMehrTagige12Std;
                                break;
                            case AbrechnungsartenVerpflegung.Zweifach:
                                DbEntry.VerpflPreis1 = verpflegungEineTagige8Std;
                                DbEntry.VerpflPreis2 = verpflegungEineTagige14Std;
                                DbEntry.VerpflPreis4 = verpflegungEineTagige14Std;
                                break;
                            default:
                                // Any other enum value throws, after the new mode has already been
                                // written to the entry and announced.
                                throw new NotImplementedException($"Abrechnungsart '{value}' fehlt.");
                        }
                        // All four slots are announced whichever ones the chosen case actually
                        // wrote.
                        Changed(nameof(Verpflegungspreis1));
                        Changed(nameof(Verpflegungspreis2));
                        Changed(nameof(Verpflegungspreis3));
                        Changed(nameof(Verpflegungspreis4));
                    }
                }
            }
        }
        #endregion

        #region Verpflegungspreis1
        public decimal? Verpflegungspreis1
        {
            get { return DbEntry.VerpflPreis1; }
        }
        #endregion

        #region Verpflegungspreis2
        public decimal? Verpflegungspreis2
        {
            get { return DbEntry.VerpflPreis2; }
        }
        #endregion

        #region Verpflegungspreis3
        public decimal? Verpflegungspreis3
        {
            get { return DbEntry.VerpflPreis3; }
        }
        #endregion

        #region Verpflegungspreis4
        public decimal? Verpflegungspreis4
        {
            get { return DbEntry.VerpflPreis4; }
        }
        #endregion

        #region Maßnahme
        public string Maßnahme
        {
            get
            {
                string xLblMaßnahme;
                if (this.MaßnahmeID != null)
                {
                    // A new data context is opened and disposed on each read, so every evaluation
                    // of this property costs one query.
                    using (QlDataContext db = ConnectionManager.NewDataContext("Maßnahme"))
                    {
                        // DefaultIfEmpty turns a missing Auftrag into the not-found text.
                        // SingleOrDefault then throws if more than one row matches the ID.
                        xLblMaßnahme = (from x in db.Auftraege where x.ID == this.MaßnahmeID.Value select x.Anzeigename).DefaultIfEmpty("Maßnahme nicht gefunden").SingleOrDefault();
                    }
                }
                else
                {
                    // Reached only when MaßnahmeID is null, that is when no entry is attached or
                    // AuftragID itself is null.
                    xLblMaßnahme = "- maßnahmeübergreifend -";
                }
                return xLblMaßnahme;
            }
        }
        #endregion

        #region Fahrtkosten
        /// <summary>
        /// Fahrtkosten, Verpflegungskosten, GesamtSumme and EinträgeCount live only in this view
        /// model. They are never read from or written to DbEntry, and each assignment raises
        /// Changed.
        /// </summary>
        private decimal? _Fahrtkosten;
        public decimal? Fahrtkosten { get { return _Fahrtkosten; } set { _Fahrtkosten = value; Changed(nameof(Fahrtkosten)); } }
        #endregion

        #region EinträgeCount
        private int _EinträgeCount;
        [DontShowInReport]
        public int EinträgeCount { get { return _EinträgeCount; } set { _EinträgeCount = value; Changed(nameof(EinträgeCount)); } }
        #endregion

        #region Verpflegungskosten
        private decimal? _Verpflegungskosten;
        public decimal? Verpflegungskosten { get { return _Verpflegungskosten; } set { _Verpflegungskosten = value; Changed(nameof(Verpflegungskosten)); } }
        #endregion

        #region GesamtSumme
        private decimal? _GesamtSumme;
        public decimal? GesamtSumme { get { return _GesamtSumme; } set { _GesamtSumme = value; Changed(nameof(GesamtSumme)); } }
        #endregion

        #region Bemerkungen
        public string Bemerkungen
        {
            get { return DbEntry.Bemerkungen; }
        }
        #endregion

        #region UI
        /// <summary>
        /// State for the Auftrag chooser, kept here and not stored in the entry.
        /// </summary>
        private bool _CanChangeAuftrag;
        [DontShowInReport]
        public bool CanChangeAuftrag { get { return _CanChangeAuftrag; } set { _CanChangeAuftrag = value; Changed(nameof(CanChangeAuftrag)); } }

        private Visibility _AuftragChooseVisibility;
        [DontShowInReport]
        public Visibility AuftragChooseVisibility { get { return _AuftragChooseVisibility; } set { _AuftragChooseVisibility = value; Changed(nameof(AuftragChooseVisibility)); } }
        #endregion

        protected override bool ChangeTrackingEnabled => false;
    }
}
