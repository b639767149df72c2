/*
 * Copies one contact, with the parts ticked in a check tree, from the source context into an
 * address book of the target context for a chosen client. Setting KontaktID loads the contact with
 * its undeleted addresses, Betrieb data, bank details and contact persons, and KontaktCheck wraps
 * that graph in check objects that all start ticked. ShowSubData fills the address book list from
 * the target and preselects its first entry; NextEnabled turns true once both a contact and an
 * address book are set. Copy then hands unticked items to sourcedb.Detach, remaps lookup IDs by
 * name when the client or database differs, and registers the contact in the chosen address book.
 */
namespace Priletra.life
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Microsoft.EntityFrameworkCore;

    using Raldero.Infrastructure;
    using data.EntityClasses;
    using data.ValueTypeClasses;

    public class CopyKontakt : CopyMandantBase
    {
        /// <summary>
        /// Adds to the base rule that both a contact and an address book must be set, because Copy
        /// reads _Kontakt and AdressbuchID.Value without null checks.
        /// </summary>
        public override Boolean NextEnabled
        {
            get
            {
                if(base.NextEnabled)
                    return KontaktID.HasValue && AdressbuchID.HasValue;

                return false;
            }
        }
        public override Boolean AllowGlobal
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Pairs of filter ID and name, filled by ShowSubData; the chosen Item1 becomes
        /// AdressbuchID.
        /// </summary>
        public IEnumerable<WritableTuple<Int32, String>> Adressbücher { get; set; }

        private Int32? _AdressbuchID;
        public Int32? AdressbuchID
        {
            get
            {
                return _AdressbuchID;
            }
            set
            {
                _AdressbuchID = value;
                // Raising NextEnabled here lets the UI re-evaluate the step whenever the address
                // book changes, including when ShowSubData resets it to null.
                Changed(nameof(NextEnabled));
            }
        }

        private Kontakte _Kontakt;
        private KontakteCheck _KontaktCheck;
        public Int32? KontaktID
        {
            get
            {
                if(_Kontakt == null) return null;
                return _Kontakt.ID;
            }
            set
            {
                if(value == null)
                    _Kontakt = null;
                else
                {
                    // The anonymous projection is only a vehicle: EF Core tracks each entity it
                    // returns, and navigation fixup fills the contact's Adressen, Betrieb,
                    // Ansprechpartner and Bankverbindungen with just the undeleted rows, which is
                    // what KontakteCheck later walks. A Betrieb is matched by the contact's own
                    // ID, so it shares its key with its contact.
                    var geladen = sourcedb.Kontakte.Where(k => k.ID == value).Select(k => new
                    {
                        k,
                        adr = k.Adressen.Where(a => a.TechDaten.Geloescht == false),
                        bet = sourcedb.Betriebe.Where(b => b.ID == k.ID).Select(b => new
                        {
                            b,
                            aus = b.Ausbildungsberufe,
                            ber = b.Tätigkeiten.Where(t => t.TechDaten.Geloescht == false),
                        }),
                        bnk = k.Bankverbindungen.Where(b => b.TechDaten.Geloescht == false),
                        asp = k.Ansprechpartner.Where(a => a.TechDaten.Geloescht == false).Select(a => new
                        {
                            a,
                            adr = a.Adressen.Where(aa => aa.TechDaten.Geloescht == false),
                            regs = a.PersonenFirmenadressenReg.Where(r => r.TechDaten.Geloescht == false && r.Firmenadresse.TechDaten.Geloescht == false)
                        }),
                    }).FirstOrDefault();
                    // An unknown ID yields no row, so the contact becomes null and KontaktID then
                    // reads back null rather than the value that was set.
                    _Kontakt = geladen == null ? null : geladen.k;
                }

                Changed(nameof(KontaktID));
                // KontaktCheck is raised as well because its getter builds a new tree whenever the
                // loaded contact differs from the one in the cached tree.
                Changed(nameof(KontaktCheck));
                Changed(nameof(NextEnabled));
            }
        }

        public KontakteCheck KontaktCheck
        {
            get
            {
                // Null while no contact is loaded.
                if(_Kontakt == null) return null;

                // The check tree is built once per contact and reused, so ticks made in the UI
                // survive repeated reads. Copy acts on this same tree.
                if(_KontaktCheck == null || _KontaktCheck.Kontakt != _Kontakt)
                    _KontaktCheck = new KontakteCheck
                    {
                        Kontakt = _Kontakt,
                    };
                return _KontaktCheck;
            }
        }

        public override String Bezeichnung
        {
            get
            {
                return "Kontakt";
            }
        }

        public override Boolean SeltaniaIntern
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Offers target address books that are not deleted and are either global (MandantID null)
        /// or bound to the chosen client. ToArray runs the query once, so Any and FirstOrDefault
        /// below don't query again.
        /// </summary>
        public override void ShowSubData()
        {
            Adressbücher = targetdb.Kontaktefilter.Where(m => m.TechDaten.Geloescht == false && (m.MandantID == null || m.MandantID == MandantID)).
                Select(m => new WritableTuple<Int32, String> { Item1 = m.ID, Item2 = m.Bezeichnung}).ToArray();
            Changed(nameof(Adressbücher));
            // The first entry is preselected; with none, AdressbuchID is null and NextEnabled
            // stays false.
            if(Adressbücher.Any()) AdressbuchID = Adressbücher.FirstOrDefault().Item1;
            else AdressbuchID = null;
            Changed(nameof(AdressbuchID));
        }

        /// <summary>
        /// Needs a loaded contact and values for MandantID and AdressbuchID; the _Kontakt reads and
        /// each .Value below throw otherwise.
        /// </summary>
        public override void Copy()
        {
            // Reading the property builds the tree if the UI never asked for it, so with no ticks
            // changed every item is copied.
            _KontaktCheck = KontaktCheck;
            var berufsfelder = new Dictionary<Int32, Int32?>();
            var abschlussorte = new Dictionary<Int32, Int32?>();

            // Two contexts count as different databases when their connection strings differ as
            // text. A change of client alone, with diffdb false, still sets diffmandant, because
            // the lookups in the target are filtered by MandantID.
            var diffdb = sourcedb.Database.GetConnectionString() != targetdb.Database.GetConnectionString();
            var diffmandant = diffdb || MandantID != Identity.IdentityManager.ClientId;
            if(_Kontakt.Betrieb != null && diffmandant)
            {
                // The responsible employee is cleared and the restriction to that employee turned
                // off only across databases; within one database both are kept even for another
                // client.
                if(diffdb)
                {
                    _Kontakt.Betrieb.ZustaendigerMitarbeiter = null;
                    _Kontakt.Betrieb.KontaktNurZustaendigerMitarbeiter = false;
                }

                // BerufsfeldPrimaer is swapped from the source ID to the ID of the same-named
                // target entry under MandantID. It becomes null if the source entry has no name or
                // the target has no match. Example: source 7 named "Metall" and target 12 named "
                // metall " turn 7 into 12. The cache then maps 7 to 12, so an equal
                // BerufsfeldSekundaer costs no second query.
                if(_Kontakt.Betrieb.BerufsfeldPrimaer != null)
                {
                    if(!berufsfelder.ContainsKey(_Kontakt.Betrieb.BerufsfeldPrimaer.Value))
                    {
                        var sbez = sourcedb.Berufsfelder.Where(s => s.ID == _Kontakt.Betrieb.BerufsfeldPrimaer && s.Bezeichnung != null).Select(s => s.Bezeichnung).FirstOrDefault();
                        if(sbez != null)
                        {
                            // Names match after trimming and lowercasing, so " Metall " finds
                            // "metall". When nothing matches, the nullable projection makes
                            // FirstOrDefault yield null.
                            var bf = targetdb.Berufsfelder.Where(s => s.MandantID == MandantID && s.Bezeichnung != null && s.Bezeichnung.Trim().ToLower() == sbez.Trim().ToLower()).Select(s => (Int32?)s.ID).FirstOrDefault();
                            berufsfelder.Add(_Kontakt.Betrieb.BerufsfeldPrimaer.Value, bf);
                        }
                        else
                            berufsfelder.Add(_Kontakt.Betrieb.BerufsfeldPrimaer.Value, null);
                    }
                    _Kontakt.Betrieb.BerufsfeldPrimaer = berufsfelder[_Kontakt.Betrieb.BerufsfeldPrimaer.Value];
                }

                // Same lookup for the secondary value, sharing the berufsfelder cache.
                if(_Kontakt.Betrieb.BerufsfeldSekundaer != null)
                {
                    if(!berufsfelder.ContainsKey(_Kontakt.Betrieb.BerufsfeldSekundaer.Value))
                    {
                        var sbez = sourcedb.Berufsfelder.Where(s => s.ID == _Kontakt.Betrieb.BerufsfeldSekundaer && s.Bezeichnung != null).Select(s => s.Bezeichnung).FirstOrDefault();
                        if(sbez != null)
                        {
                            var bf = targetdb.Berufsfelder.Where(s => s.MandantID == MandantID && s.Bezeichnung != null && s.Bezeichnung.Trim().ToLower() == sbez.Trim().ToLower()).Select(s => (Int32?)s.ID).FirstOrDefault();
                            berufsfelder.Add(_Kontakt.Betrieb.BerufsfeldSekundaer.Value, bf);
                        }
                        else
                            berufsfelder.Add(_Kontakt.Betrieb.BerufsfeldSekundaer.Value, null);
                    }
                    _Kontakt.Betrieb.BerufsfeldSekundaer = berufsfelder[_Kontakt.Betrieb.BerufsfeldSekundaer.Value];
                }
            }

            // Unticked company addresses are handed to sourcedb.Detach after their person
            // registrations. The cast requires every contact address to be a FirmenAdressen and
            // throws otherwise.
            foreach(var a in _KontaktCheck.Adressen)
            {
                if(!a.IsChecked)
                {
                    var obj = (FirmenAdressen)a.Adresse;
                    // First() is read afresh on each pass, so the loop ends only if Detach takes
                    // the registration out of the collection.
                    while(obj.PersonenFirmenadressenReg.Any())
                        sourcedb.Detach(obj.PersonenFirmenadressenReg.First());
                    sourcedb.Detach(a.Adresse);
                }
            }

            // An unticked contact person is detached together with all its registrations; for a
            // ticked one, only its own unticked addresses are detached.
            foreach(var a in _KontaktCheck.Ansprechpartner)
            {
                if(!a.IsChecked)
                {
                    while(a.Ansprechpartner.PersonenFirmenadressenReg.Any())
                        sourcedb.Detach(a.Ansprechpartner.PersonenFirmenadressenReg.First());
                    sourcedb.Detach(a.Ansprechpartner);
                }
                else
                {
                    foreach(var b in a.Adressen)
                    {
                        if(!b.IsChecked)
                            sourcedb.Detach(b.Adresse);
                    }
                }
            }

            foreach(var a in _KontaktCheck.Bankverbindungen)
            {
                if(!a.IsChecked)
                    sourcedb.Detach(a.Bankverbindung);
            }

            // Null when the contact has no Betrieb, because the check tree leaves these lists
            // unbuilt then.
            if(_KontaktCheck.Ausbildungsberufe != null)
            {
                foreach(var aus in _KontaktCheck.Ausbildungsberufe)
                {
                    if(!aus.IsChecked)
                        sourcedb.Detach(aus.Ausbildungsberuf);
                    else
                    {
                        // MinSchulabschluss is remapped by name in the same way as the Berufsfeld
                        // values. It uses abschlussorte, which the Tätigkeiten pass below shares,
                        // so an ID already resolved here is not queried again.
                        if(aus.Ausbildungsberuf.MinSchulabschluss != null && diffmandant)
                        {
                            if(!abschlussorte.ContainsKey(aus.Ausbildungsberuf.MinSchulabschluss.Value))
                            {
                                var sbez = sourcedb.Schulabschluesse.Where(s => s.ID == aus.Ausbildungsberuf.MinSchulabschluss && s.Bezeichnung != null).Select(s => s.Bezeichnung).FirstOrDefault();
                                if(sbez != null)
                                {
                                    var ort = targetdb.Schulabschluesse.Where(s => s.MandantID == MandantID && s.Bezeichnung != null && s.Bezeichnung.Trim().ToLower() == sbez.Trim().ToLower()).Select(s => (Int32?)s.ID).FirstOrDefault();
                                    abschlussorte.Add(aus.Ausbildungsberuf.MinSchulabschluss.Value, ort);
                                }
                                else
                                    abschlussorte.Add(aus.Ausbildungsberuf.MinSchulabschluss.Value, null);
                            }
                            aus.Ausbildungsberuf.MinSchulabschluss = abschlussorte[aus.Ausbildungsberuf.MinSchulabschluss.Value];
                        }
                    }
                }
            }

            // Mirrors the Ausbildungsberufe pass for Tätigkeiten, with the same null case and the
            // shared abschlussorte cache.
            if(_KontaktCheck.Tätigkeiten != null)
            {
                foreach(var tät in _KontaktCheck.Tätigkeiten)
                {
                    if(!tät.IsChecked)
                        sourcedb.Detach(tät.Tätigkeit);
                    else
                    {
                        if(tät.Tätigkeit.MinSchulabschluss != null && diffmandant)
                        {
                            if(!abschlussorte.ContainsKey(tät.Tätigkeit.MinSchulabschluss.Value))
                            {
                                var sbez = sourcedb.Schulabschluesse.Where(s => s.ID == tät.Tätigkeit.MinSchulabschluss && s.Bezeichnung != null).Select(s => s.Bezeichnung).FirstOrDefault();
                                if(sbez != null)
                                {
                                    var ort = targetdb.Schulabschluesse.Where(s => s.MandantID == MandantID && s.Bezeichnung != null && s.Bezeichnung.Trim().ToLower() == sbez.Trim().ToLower()).Select(s => (Int32?)s.ID).FirstOrDefault();
                                    abschlussorte.Add(tät.Tätigkeit.MinSchulabschluss.Value, ort);
                                }
                                else
                                    abschlussorte.Add(tät.Tätigkeit.MinSchulabschluss.Value, null);
                            }

                            tät.Tätigkeit.MinSchulabschluss = abschlussorte[tät.Tätigkeit.MinSchulabschluss.Value];
                        }
                    }
                }
            }

            // Moves the contact to the chosen client before it is linked into the target.
            _Kontakt.MandantenId = MandantID.Value;
            // The contact reaches targetdb only through this new registration in the chosen
            // address book; nothing is saved in this method.
            targetdb.KontaktefilterReg.Add(new KontaktefilterReg { KategorieID = AdressbuchID.Value, Kontakt = _Kontakt });
        }

        /// <summary>
        /// Check wrapper: holds one address, shows its display name and starts ticked, so Copy
        /// keeps it unless the user clears IsChecked.
        /// </summary>
        public class AdressenCheck
        {
            public AdressenBase Adresse;
            public String Bezeichnung { get { return Adresse.Anzeigename; } }
            public Boolean IsChecked { get; set; } = true;
        }

        /// <summary>
        /// Same pattern as AdressenCheck, for an Ausbildungsberuf of the Betrieb.
        /// </summary>
        public class AusbildungsberufeCheck
        {
            public BetriebeAusbildungsberufe Ausbildungsberuf;
            public String Bezeichnung { get { return Ausbildungsberuf.Berufsbezeichnung; } }
            public Boolean IsChecked { get; set; } = true;
        }
        /// <summary>
        /// Same pattern, for a Tätigkeit of the Betrieb.
        /// </summary>
        public class TätigkeitenCheck
        {
            public BetriebeTätigkeiten Tätigkeit;
            public String Bezeichnung { get { return Tätigkeit.Tätigkeit; } }
            public Boolean IsChecked { get; set; } = true;
        }

        /// <summary>
        /// Wraps a contact person; its ticked state decides whether the person is copied at all.
        /// </summary>
        public class AnsprechpartnerCheck
        {
            public KontakteAnsprechpartner Ansprechpartner;
            public String Bezeichnung { get { return Ansprechpartner.Name.ToString(NameType.NameFormat.VornameNachname); } }
            private IEnumerable<AdressenCheck> _Adressen;
            public IEnumerable<AdressenCheck> Adressen
            {
                get
                {
                    // The nested address list is built once on first read and kept, so ticks on
                    // these addresses persist until Copy reads them.
                    if(_Adressen == null) _Adressen = Ansprechpartner.Adressen.Select(a => new AdressenCheck { Adresse = a }).ToList();
                    return _Adressen;
                }
            }
            public Boolean IsChecked { get; set; } = true;
        }

        /// <summary>
        /// Same pattern, for one bank connection.
        /// </summary>
        public class BankverbindungenCheck
        {
            public Bankverbindungen Bankverbindung;
            public String Bezeichnung { get { return Bankverbindung.Bezeichnung; } }
            public Boolean IsChecked { get; set; } = true;
        }

        /// <summary>
        /// Root of the tree. Each list is built lazily from the contact's loaded navigations and
        /// materialized with ToList, so the same wrapper objects, and their ticks, come back on
        /// every read.
        /// </summary>
        public class KontakteCheck
        {
            public Kontakte Kontakt;
            private IEnumerable<AdressenCheck> _Adressen;
            public IEnumerable<AdressenCheck> Adressen
            {
                get
                {
                    if(_Adressen == null) _Adressen = Kontakt.Adressen.Select(a => new AdressenCheck { Adresse = a }).ToList();
                    return _Adressen;
                }
            }
            private IEnumerable<AnsprechpartnerCheck> _Ansprechpartner;
            public IEnumerable<AnsprechpartnerCheck> Ansprechpartner
            {
                get
                {
                    if(_Ansprechpartner == null) _Ansprechpartner = Kontakt.Ansprechpartner.Select(a => new AnsprechpartnerCheck { Ansprechpartner = a }).ToList();
                    return _Ansprechpartner;
                }
            }
            private IEnumerable<BankverbindungenCheck> _Bankverbindungen;
            public IEnumerable<BankverbindungenCheck> Bankverbindungen
            {
                get
                {
                    if(_Bankverbindungen == null) _Bankverbindungen = Kontakt.Bankverbindungen.Select(b => new BankverbindungenCheck { Bankverbindung = b }).ToList();
                    return _Bankverbindungen;
                }
            }
            private IEnumerable<AusbildungsberufeCheck> _Ausbildungsberufe;
            public IEnumerable<AusbildungsberufeCheck> Ausbildungsberufe
            {
                get
                {
                    // Without a Betrieb this returns null, and the build is tried again on the
                    // next read.
                    if(_Ausbildungsberufe == null && Kontakt.Betrieb != null) _Ausbildungsberufe = Kontakt.Betrieb.Ausbildungsberufe.Select(a => new AusbildungsberufeCheck { Ausbildungsberuf = a }).ToList();
                    return _Ausbildungsberufe;
                }
            }
            private IEnumerable<TätigkeitenCheck> _Tätigkeiten;
            public IEnumerable<TätigkeitenCheck> Tätigkeiten
            {
                get
                {
                    if(_Tätigkeiten == null && Kontakt.Betrieb != null) _Tätigkeiten = Kontakt.Betrieb.Tätigkeiten.Select(t => new TätigkeitenCheck { Tätigkeit = t }).ToList();
                    return _Tätigkeiten;
                }
            }
        }
    }
}
