/*
 * Keeps the list of cooperating businesses offered for an EMAW event and copies the selected one
 * into that event's data object. SetBetriebe stamps each entry with the event type, sorts the list
 * and preselects the first entry whose IsValidAusbildung is true. Whenever
 * SelectedKooperationsbetrieb or Ereignis is assigned, the selection setter fills the contact
 * person, business, period and, depending on the event class, the address or training form. This
 * works for whichever of the four handled event classes Ereignis holds. Blank contact fields are
 * then reset to null.
 */
using System.Collections.Generic;
using System.Linq;
using Ql;
using Raldero.Components.UI;
using Raldero.Enums;
using Raldero.Infrastructure.Extensions;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;

namespace Priletra.life.emawUi
{
    public class KoopBetriebDaten : ViewModelBase
    {
        /// <summary>
        /// SetBetriebe stores a materialised, sorted array here; assigning this property directly
        /// skips the sorting and raises no change notification.
        /// </summary>
        public IEnumerable<KoopBetriebData> Kooperationsbetriebe { get; set; }

        private KoopBetriebData _SelectedKooperationsbetrieb;

        public KoopBetriebData SelectedKooperationsbetrieb
        {
            get { return _SelectedKooperationsbetrieb; }
            // The event is written only when Ereignis is set and the new value is non-null with a
            // valid training; otherwise only the change notification fires and the event keeps
            // whatever it held before.
            set
            {
                this._SelectedKooperationsbetrieb = value;
                Changed(nameof(SelectedKooperationsbetrieb));

                if (Ereignis != null && value != null && value.IsValidAusbildung)
                {
                    // Lowercased once so the salutation tests below ignore case; a null salutation
                    // stays null and maps to AnredeTyp.ohne.
                    var anrede = value.ApName.Anrede?.ToLower();
                    // A PO box is used only when the street is blank and a Postfach is given; when
                    // both are filled the street wins.
                    var postfach = string.IsNullOrWhiteSpace(value.BetriebAdresse.Straße) && !string.IsNullOrWhiteSpace(value.BetriebAdresse.Postfach);

                    // Each event class gets its own branch because the contact object differs
                    // (KontaktTyp or KontaktOptionalTyp) and only some carry an address or a
                    // training form; any other class falls to default and is left untouched.
                    switch (Ereignis)
                    {
                        case KooperationBetriebTyp kbt:
                            // Salutation tests run in order: Frau if the text contains fr, ms or
                            // mi, else Herr if it contains herr, mr or sir, else ohne. Example:
                            // Frau becomes frau and contains fr, giving Frau; Herr matches none of
                            // the first three and then matches herr. E-mail, mobile and phone take
                            // the first entry and fall back to the second only when the first is
                            // null; TrimString gets 64 for names and e-mail and 32 for numbers.
                            kbt.ansprechpartner = new KontaktTyp
                            {
                                anrede = anrede != null && (anrede.Contains("fr") || anrede.Contains("ms") || anrede.Contains("mi")) ? AnredeTyp.Frau : anrede != null && (anrede.Contains("herr") || anrede.Contains("mr") || anrede.Contains("sir")) ? AnredeTyp.Herr : AnredeTyp.ohne,
                                name = value.ApName.Nachname?.TrimString(64),
                                vorname = value.ApName.Vorname?.TrimString(64),
                                kommunikation = new KommunikationswegeTyp
                                {
                                    email = (value.ApKommunikation.EMail1 ?? value.ApKommunikation.EMail2)?.TrimString(64), 
                                    fax = value.ApKommunikation.Telefax?.TrimString(32),
                                    mobil = (value.ApKommunikation.Mobil1 ?? value.ApKommunikation.Mobil2)?.TrimString(32),
                                    telefon = (value.ApKommunikation.Telefon1 ?? value.ApKommunikation.Telefon2)?.TrimString(32),
                                }
                            };

                            kbt.betrieb = value.Betrieb;
                            kbt.betriebsnummer = value.BetriebNr;
                            // postfachSpecified is always set, so the J/N flag is marked as given
                            // in both cases; for a PO box the street line reads Postfach followed
                            // by the number and no house number is set.
                            kbt.betriebsanschrift = new AdresseTyp
                            {
                                ort = new OrtTyp
                                {
                                    plz = value.BetriebAdresse.Plz.TrimString(15),
                                    postort = value.BetriebAdresse.Ort.TrimString(64)
                                },
                                postfach = postfach ? BooleanStringTyp.J : BooleanStringTyp.N,
                                postfachSpecified = true,
                                str = postfach ?
                                    new StrasseTyp { strasse = $"Postfach {value.BetriebAdresse.Postfach}".TrimString(64) } :
                                    new StrasseTyp { strasse = value.BetriebAdresse.Straße.TrimString(64), hausnummer = value.BetriebAdresse.HausNr?.TrimString(16) },
                            };
                            // Von and Bis are read through .Value, so an entry whose period lacks
                            // either date throws InvalidOperationException here, out of the
                            // property setter.
                            kbt.zeitraum = new DatumsbereichTyp
                            {
                                von = new DatumTyp(value.Zeitraum.Von.Value),
                                bis = new DatumTyp(value.Zeitraum.Bis.Value)
                            };

                            // Runs after the object is built, so empty or whitespace-only strings
                            // produced above end up null.
                            if (string.IsNullOrWhiteSpace(kbt.ansprechpartner.vorname))
                                kbt.ansprechpartner.vorname = null;
                            if (string.IsNullOrWhiteSpace(kbt.ansprechpartner.kommunikation.email))
                                kbt.ansprechpartner.kommunikation.email = null;
                            if (string.IsNullOrWhiteSpace(kbt.ansprechpartner.kommunikation.fax))
                                kbt.ansprechpartner.kommunikation.fax = null;
                            if (string.IsNullOrWhiteSpace(kbt.ansprechpartner.kommunikation.mobil))
                                kbt.ansprechpartner.kommunikation.mobil = null;
                            if (string.IsNullOrWhiteSpace(kbt.ansprechpartner.kommunikation.telefon))
                                kbt.ansprechpartner.kommunikation.telefon = null;
                            break;

                        case KooperationBetriebV2Typ kbt2:
                            // Same contact mapping as the KooperationBetriebTyp branch but with
                            // KontaktOptionalTyp; a null ApKommunikation yields null communication
                            // fields here instead of throwing, and no business address is set.
                            kbt2.ansprechpartner = new KontaktOptionalTyp
                            {
                                anrede = anrede != null && (anrede.Contains("fr") || anrede.Contains("ms") || anrede.Contains("mi")) ? AnredeTyp.Frau : anrede != null && (anrede.Contains("herr") || anrede.Contains("mr") || anrede.Contains("sir")) ? AnredeTyp.Herr : AnredeTyp.ohne,
                                name = value.ApName.Nachname?.TrimString(64),
                                vorname = value.ApName.Vorname?.TrimString(64),
                                kommunikation = new KommunikationswegeTyp
                                {
                                    email = (value.ApKommunikation?.EMail1 ?? value.ApKommunikation?.EMail2)?.TrimString(64),
                                    fax = value.ApKommunikation?.Telefax?.TrimString(32),
                                    mobil = (value.ApKommunikation?.Mobil1 ?? value.ApKommunikation?.Mobil2)?.TrimString(32),
                                    telefon = (value.ApKommunikation?.Telefon1 ?? value.ApKommunikation?.Telefon2)?.TrimString(32),
                                }
                            };

                            kbt2.betrieb = value.Betrieb;
                            kbt2.betriebsnummer = value.BetriebNr;
                            kbt2.zeitraum = new DatumsbereichTyp
                            {
                                von = new DatumTyp(value.Zeitraum.Von.Value),
                                bis = new DatumTyp(value.Zeitraum.Bis.Value)
                            };

                            if (string.IsNullOrWhiteSpace(kbt2.ansprechpartner.vorname))
                                kbt2.ansprechpartner.vorname = null;
                            if (string.IsNullOrWhiteSpace(kbt2.ansprechpartner.kommunikation.email))
                                kbt2.ansprechpartner.kommunikation.email = null;
                            if (string.IsNullOrWhiteSpace(kbt2.ansprechpartner.kommunikation.fax))
                                kbt2.ansprechpartner.kommunikation.fax = null;
                            if (string.IsNullOrWhiteSpace(kbt2.ansprechpartner.kommunikation.mobil))
                                kbt2.ansprechpartner.kommunikation.mobil = null;
                            if (string.IsNullOrWhiteSpace(kbt2.ansprechpartner.kommunikation.telefon))
                                kbt2.ansprechpartner.kommunikation.telefon = null;
                            break;

                        // Change-of-training-form event: no address is written, but the training
                        // form is mapped.
                        case WechselAusbildungsformTyp wat:
                            wat.ansprechpartner = new KontaktTyp
                            {
                                anrede = anrede != null && (anrede.Contains("fr") || anrede.Contains("ms") || anrede.Contains("mi")) ? AnredeTyp.Frau : anrede != null && (anrede.Contains("herr") || anrede.Contains("mr") || anrede.Contains("sir")) ? AnredeTyp.Herr : AnredeTyp.ohne,
                                name = value.ApName.Nachname.TrimString(64),
                                vorname = value.ApName.Vorname?.TrimString(64),
                                kommunikation = new KommunikationswegeTyp
                                {
                                    email = (value.ApKommunikation.EMail1 ?? value.ApKommunikation.EMail2)?.TrimString(64),
                                    fax = value.ApKommunikation.Telefax?.TrimString(32),
                                    mobil = (value.ApKommunikation.Mobil1 ?? value.ApKommunikation.Mobil2)?.TrimString(32),
                                    telefon = (value.ApKommunikation.Telefon1 ?? value.ApKommunikation.Telefon2)?.TrimString(32),
                                }
                            };

                            wat.betrieb = value.Betrieb;
                            wat.betriebsnummer = value.BetriebNr;
                            // Only vollzeitschulisch maps to itself; every other Ausbildungsform
                            // value becomes ausbildungsbegleitend.
                            wat.ausbildungsform = value.Ausbildungsform == Ausbildungsform.Ausbildungsform_vollzeitschulisch ? AusbildungsformTyp.Ausbildungsform_vollzeitschulisch : AusbildungsformTyp.Ausbildungsformausbildungsbegleitend;
                            wat.zeitraum = new DatumsbereichTyp
                            {
                                von = new DatumTyp(value.Zeitraum.Von.Value),
                                bis = new DatumTyp(value.Zeitraum.Bis.Value)
                            };

                            if (string.IsNullOrWhiteSpace(wat.ansprechpartner.vorname))
                                wat.ansprechpartner.vorname = null;
                            if (string.IsNullOrWhiteSpace(wat.ansprechpartner.kommunikation.email))
                                wat.ansprechpartner.kommunikation.email = null;
                            if (string.IsNullOrWhiteSpace(wat.ansprechpartner.kommunikation.fax))
                                wat.ansprechpartner.kommunikation.fax = null;
                            if (string.IsNullOrWhiteSpace(wat.ansprechpartner.kommunikation.mobil))
                                wat.ansprechpartner.kommunikation.mobil = null;
                            if (string.IsNullOrWhiteSpace(wat.ansprechpartner.kommunikation.telefon))
                                wat.ansprechpartner.kommunikation.telefon = null;
                            break;

                        case WechselAusbildungsformV2Typ wat2:
                            wat2.ansprechpartner = new KontaktOptionalTyp
                            {
                                anrede = anrede != null && (anrede.Contains("fr") || anrede.Contains("ms") || anrede.Contains("mi")) ? AnredeTyp.Frau : anrede != null && (anrede.Contains("herr") || anrede.Contains("mr") || anrede.Contains("sir")) ? AnredeTyp.Herr : AnredeTyp.ohne,
                                name = value.ApName.Nachname.TrimString(64),
                                vorname = value.ApName.Vorname?.TrimString(64),
                                kommunikation = new KommunikationswegeTyp
                                {
                                    email = (value.ApKommunikation.EMail1 ?? value.ApKommunikation.EMail2)?.TrimString(64),
                                    fax = value.ApKommunikation.Telefax?.TrimString(32),
                                    mobil = (value.ApKommunikation.Mobil1 ?? value.ApKommunikation.Mobil2)?.TrimString(32),
                                    telefon = (value.ApKommunikation.Telefon1 ?? value.ApKommunikation.Telefon2)?.TrimString(32),
                                }
                            };

                            wat2.betrieb = value.Betrieb;
                            wat2.betriebsnummer = value.BetriebNr;
                            // The V2 type accepts four forms, with Kombimodell mapped to Se87; any
                            // other form throws ArgumentOutOfRangeException carrying a user-facing
                            // message, and nothing here catches it.
                            wat2.ausbildungsform = value.Ausbildungsform switch
                            {
                                Ausbildungsform.Ausbildungsform_vollzeitschulisch => AusbildungsformV2Typ.Ausbildungsform_vollzeitschulisch,
                                Ausbildungsform.Ausbildungsformausbildungsbegleitend => AusbildungsformV2Typ.Ausbildungsformausbildungsbegleitend,
                                Ausbildungsform.VAE => AusbildungsformV2Typ.VAE,
                                Ausbildungsform.Kombimodell => AusbildungsformV2Typ.Se87,
                                _ => throw new System.ArgumentOutOfRangeException(nameof(Ausbildungsform), "Die ausgewählte Ausbildungsform ist in EMAW nicht zulässig. Wählen Sie: Integrativ, Kooperativ, betrieblich begleitet oder VAmB.")
                            };
                            wat2.zeitraum = new DatumsbereichTyp
                            {
                                von = new DatumTyp(value.Zeitraum.Von.Value),
                                bis = new DatumTyp(value.Zeitraum.Bis.Value)
                            };
                            if (string.IsNullOrWhiteSpace(wat2.ansprechpartner.vorname))
                                wat2.ansprechpartner.vorname = null;
                            if (string.IsNullOrWhiteSpace(wat2.ansprechpartner.kommunikation.email))
                                wat2.ansprechpartner.kommunikation.email = null;
                            if (string.IsNullOrWhiteSpace(wat2.ansprechpartner.kommunikation.fax))
                                wat2.ansprechpartner.kommunikation.fax = null;
                            if (string.IsNullOrWhiteSpace(wat2.ansprechpartner.kommunikation.mobil))
                                wat2.ansprechpartner.kommunikation.mobil = null;
                            if (string.IsNullOrWhiteSpace(wat2.ansprechpartner.kommunikation.telefon))
                                wat2.ansprechpartner.kommunikation.telefon = null;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        private EreignisTyp _Ereignis;

        public EreignisTyp Ereignis
        {
            get { return _Ereignis; }
            // Reassigning the selection to itself reruns its setter, so a newly assigned event is
            // filled at once from the current selection; setting the event before SetBetriebe also
            // works because SetBetriebe assigns the selection again.
            set { this._Ereignis = value; SelectedKooperationsbetrieb = SelectedKooperationsbetrieb; }
        }


        /// <summary>
        /// Each item is stamped with Ereignistyp first, so every item carries the type before the
        /// sort and IsValidAusbildung read it.
        /// </summary>
        public void SetBetriebe(IEnumerable<KoopBetriebData> Kooperationsbetriebe, EreignisType Ereignistyp)
        {
            foreach (var item in Kooperationsbetriebe)
            {
                item.Ereignistyp = Ereignistyp;
            }
            // The sort key is Erledigt of the event that matches Ereignistyp, then Zeitraum.Von; a
            // missing event or period yields null, which the default comparer puts first. ToArray
            // fixes the order so later enumerations do not rerun the query.
            this.Kooperationsbetriebe = Kooperationsbetriebe.OrderBy(x => Ereignistyp == EreignisType.Kooperationsbetrieb ? x.KoopBetriebEreignis?.Erledigt : x.WechselAusbEreignis?.Erledigt).ThenBy(x => x.Zeitraum?.Von).ToArray();
            Changed(nameof(Kooperationsbetriebe));
            // Preselects the first valid entry in sorted order; when none exists the selection
            // becomes null and the setter writes nothing into the event.
            this.SelectedKooperationsbetrieb = this.Kooperationsbetriebe.Where(x => x.IsValidAusbildung).FirstOrDefault();
        }

        /// <summary>
        /// Returns false, overriding the base class's ChangeTrackingEnabled.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
