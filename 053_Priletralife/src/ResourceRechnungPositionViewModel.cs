/*
 * Wraps one invoice position entity for editing and writes name, text, discount, account and
 * cost-centre edits straight into that entity. Each edit raises change notifications on this
 * object, on its parent invoice view model and on the billing view model, so totals, error texts
 * and the save flag are re-read. Account and cost-centre entries go through text input properties.
 * When the billing view model has a fiscal year ID, these check the value against the database and
 * may ask the user whether to keep an unknown value. PositionError reports a missing account or
 * cost centre when the client settings require one.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public class ResourceRechnungPositionViewModel : Raldero.Components.UI.ViewModelBase
    {
        private readonly ResourceRechnungenViewModel Parent;
        public ResourceBillingViewModel Billing { get; set; }
        public Rechnungspositionen DbEntry;
        public readonly IEnumerable<int> BuchungenIDs;

        /// <summary>
        /// Billing is copied from the parent here, so the parent's Billing must already be set when
        /// a position is created.
        /// </summary>
        public ResourceRechnungPositionViewModel(ResourceRechnungenViewModel Parent, Rechnungspositionen Position, IEnumerable<int> BuchungenIDs)
        {
            this.Parent = Parent;
            this.Billing = Parent.Billing;
            this.BuchungenIDs = BuchungenIDs;
            DbEntry = Position;
        }

        /// <summary>
        /// Positions start checked, so each one counts toward the parent's totals and RechnungError
        /// until the user unchecks it.
        /// </summary>
        private bool _IsChecked = true;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                Changed();
                // The parent's error text and both totals filter positions on IsChecked, so they
                // have to be re-read after every toggle.
                Parent.Changed("RechnungError");
                Parent.Changed("GesamtbetragNetto");
                Parent.Changed("GesamtbetragBrutto");
                Billing.Changed("CanSaveRechnungen");
            }
        }
        public string Bezeichnung 
        {
            get { return DbEntry.Bezeichnung; }
            set { DbEntry.Bezeichnung = value; Changed(); }
        }
        public string Positionstext
        {
            get { return DbEntry.Positionstext; }
            set { DbEntry.Positionstext = value; Changed(); }
        }
        /// <summary>
        /// These read-only values feed the parent's totals; MwSt is used there as a fraction, since
        /// a price is divided or multiplied by 1 + MwSt.
        /// </summary>
        public double? MwSt
        {
            get { return DbEntry.MwSt; }
        }
        public int? PositionsNr
        {
            get { return DbEntry.PositionsNr; }
        }
        public double? Anzahl
        {
            get { return DbEntry.Anzahl; }
        }
        public string Einheit
        {
            get { return DbEntry.Einheit; }
        }
        public decimal? Preis
        {
            get { return DbEntry.Preis; }
        }
        public double? Rabatt
        {
            get { return DbEntry.Rabatt; }
            set { DbEntry.Rabatt = value; Changed(); }
        }
        public int? Konto
        {
            get { return DbEntry.Konto; }
            // Besides its own value, the account change affects this position's PositionError, the
            // parent's RechnungError and the save flag, because all of them check for a missing
            // account.
            set { DbEntry.Konto = value; Changed(); Changed("PositionError"); Parent.Changed("RechnungError"); Billing.Changed("CanSaveRechnungen"); }
        }

        private string _KontoInputValue;
        public string KontoInputValue
        {
            get 
            {
                // The text buffer is seeded from Konto only while it is empty; for example, Konto
                // 8400 gives "8400".
                if (string.IsNullOrEmpty(_KontoInputValue))
                {
                    if (Konto.HasValue)
                        _KontoInputValue = Konto.Value.ToString();
                }
                return _KontoInputValue; 
            }
            set 
            {
                _KontoInputValue = value;

                if (!string.IsNullOrEmpty(_KontoInputValue))
                {
                    // The buffer is replaced by the validated number, or cleared when validation
                    // fails. For example, "abc" fails to parse, so Konto becomes null and the
                    // buffer is set back to null.
                    Konto = ValidateKonto(_KontoInputValue);
                    _KontoInputValue = Konto == null ? null : Konto.Value.ToString();
                }
                else
                {
                    Konto = null;
                }
                Changed();
            }
        }

        /// <summary>
        /// Returns the parsed account, or null when parsing fails, when the account is rejected, or
        /// when the user declines to keep it. Without a fiscal year, any integer is accepted. With
        /// one, a non-deleted configured account with that number is accepted at once. Otherwise
        /// the number must fall in a standard chart-of-accounts range KontoVon..KontoBis for that
        /// year's chart. If no range matches, an error is shown and null is returned; if one
        /// matches, the user is asked whether to keep the account.
        /// </summary>
        private int? ValidateKonto(string KontoInput)
        {
            int CurrentKonto;

            if (int.TryParse(KontoInput, out CurrentKonto))
            {
                if (Billing.WirtschaftsjahrID.HasValue)
                {
                    using (QlDataContext dc = ConnectionManager.NewDataContext("ValidateKonto"))
                    {
                        // Only whether a row is found decides the outcome here; the selected ID
                        // and label are not read afterwards.
                        WritableTuple<int, string> d = dc.Konten.Where(k => k.WirtschaftsjahrID == Billing.WirtschaftsjahrID.Value &&
                                                                        k.Konto == CurrentKonto &&
                                                                        k.TechDaten.Geloescht == false)
                                                                .OrderBy(k => k.Konto).Take(1)
                                                                .Select(k => new WritableTuple<int, string> { Item1 = k.ID, Item2 = k.Beschriftung }).SingleOrDefault();
                        if (d != null)
                        {
                            return CurrentKonto;
                        }

                    }


                    QlDataContext dc2 = ConnectionManager.NewDataContext("ValidateKonto");

                    using (dc2)
                    {
                        // KontenrahmenID is an int, so if no fiscal year row matches,
                        // SingleOrDefault yields 0 and the range search runs against chart ID 0.
                        int KoRaID = dc2.Wirtschaftsjahre.Where(d => d.ID == Billing.WirtschaftsjahrID.Value).Select(d => d.KontenrahmenID).SingleOrDefault();

                        var r = dc2.StandardkontenrahmenKonten.Where(k => k.KontoVon <= CurrentKonto &&
                                                                         k.KontoBis >= CurrentKonto &&
                                                                         k.KontorahmenID == KoRaID);
                        // As above, only the presence of a matching range matters; the projected
                        // fields are not read.
                        var d = r.Select(k => new { k.Beschriftung, k.Kontenzweck, k.HFTyp, k.FE, k.Funktion, k.Zusatzfunktion})
                                                .FirstOrDefault();
                        if (d == null)
                        {
                            Msg.Show("Ungültiges Konto",
                                    "Konto ist ungültig",
                                    "Das von ihnen gewählte Konto ist im Standardkontorahmen nicht aufgeführt und somit ungültig.");
                            return null;
                        }

                        // The dialog defaults to Ja, so confirming it keeps the unknown but
                        // in-range account.
                        var Result = Msg.Show("Position bearbeiten", "Konto nicht vorhanden", "Das gewählte Konto ist nicht unter den konfigurierten Konten zu finden. Soll das Konto dennoch beibehalten werden?", MsgButtons.JaNein, MsgIcons.Frage, MsgResult.Ja);
                        if (Result == MsgResult.Ja)
                        {
                            return CurrentKonto;
                        }
                    }
                }
                else
                {
                    return CurrentKonto;
                }
            }
            // Reached when the text is not an integer or when the user answered Nein.
            return null;
        }


        public string Kostenstelle
        {
            get { return DbEntry.Kostenstelle; }
            // Raises the same chain of notifications as Konto, because PositionError and
            // RechnungError both check the cost centre.
            set { DbEntry.Kostenstelle = value; Changed(); Changed("PositionError"); Parent.Changed("RechnungError"); Billing.Changed("CanSaveRechnungen"); }
        }

        private string _KostenstelleInputValue;
        public string KostenstelleInputValue
        {
            get 
            {
                // Whitespace counts as empty here, while the setter tests only for null or empty
                // text.
                if (string.IsNullOrWhiteSpace(_KostenstelleInputValue) &&
                    !string.IsNullOrWhiteSpace(Kostenstelle))
                {
                    _KostenstelleInputValue = Kostenstelle;
                }
                return _KostenstelleInputValue; 
            }
            set 
            {
                _KostenstelleInputValue = value;

                if (!string.IsNullOrEmpty(_KostenstelleInputValue))
                {
                    // The buffer takes the validated value, so a declined cost centre leaves both
                    // the buffer and Kostenstelle null.
                    Kostenstelle = ValidateKostenstelle(_KostenstelleInputValue);
                    _KostenstelleInputValue = Kostenstelle;
                }
                else
                {
                    Kostenstelle = null;
                }
                Changed();
            }
        }

        /// <summary>
        /// Without a fiscal year, the input is returned unchanged. With one, a non-deleted cost
        /// centre whose KostNr matches the text is accepted. Otherwise the user is asked, and
        /// answering Nein returns null.
        /// </summary>
        private string ValidateKostenstelle(string Kost)
        {
            if (Billing.WirtschaftsjahrID.HasValue)
            {
                string CurrentKostNr = Kost;
                using (QlDataContext dc = ConnectionManager.NewDataContext("ValidateKostenstelle"))
                {
                    bool HasKostenstelle = false;
                    HasKostenstelle = dc.Kostenstellen.Any(k => k.WirtschaftsjahrID == Billing.WirtschaftsjahrID &&
                                                      k.KostNr == CurrentKostNr &&
                                                      k.TechDaten.Geloescht == false);
                    if (!HasKostenstelle &&
                        Msg.Show("Position bearbeiten", "Kostenstelle nicht vorhanden", "Die gewählte Kostenstelle ist nicht unter den konfigurierten Kostenstellen zu finden. Soll die Kostenstelle dennoch beibehalten werden?", MsgButtons.JaNein, MsgIcons.Frage, MsgResult.Ja) == MsgResult.Ja)
                    {
                        return CurrentKostNr;
                    }
                    else if (HasKostenstelle)
                    {
                        return CurrentKostNr;
                    }
                }
            }
            else
            {
                return Kost;
            }

            return null;
        }

        public string PositionError
        {
            get
            {
                // The account check runs first, so a position that lacks both values reports only
                // the missing account.
                if (App.ClientDbSettings.CashRechnungKontoZwang && !Konto.HasValue)
                    return "fehlendes Konto!";

                if (App.ClientDbSettings.CashRechnungKostZwang && string.IsNullOrWhiteSpace(Kostenstelle))
                    return "fehlende Kostenstelle!";
                return null;
            }
        }

        protected override bool ChangeTrackingEnabled { get { return false; } }
    }
}
