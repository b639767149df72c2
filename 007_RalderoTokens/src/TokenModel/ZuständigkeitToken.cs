/*
 * Resolves responsibility placeholders in documents to the people or contacts assigned to a
 * record, such as an order, participant, contract or medical record. ZuständigkeitToken holds the
 * record's responsibility entries and, given a type text and an optional course form, filters them
 * and wraps each one in a ZuständigPersonToken or ZuständigKontaktToken. Type texts are matched
 * first against the labels of the held entries, then by substring against the client's catalog of
 * responsibility types. That catalog is loaded through the Tokenizer and cached per client.
 */
using Raldero.bamf.inge;
using Raldero.Document;
using Raldero.Infrastructure;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using DeuFövKursformen = Raldero.Types.Enums.DeuFövKursformen;
using Priletra.life.data.EntityClasses;
using Priletra.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Raldero.Tokens.TokenModel {

    [DataType("Zuständigkeit", "Zuständigkeiten")]
    [Description("Gibt Infos zu einer Zuständigkeit aus. Verwenden Sie als Parameter die Bezeichnung der Zuständigkeit wie z.B. Koordinator. Als zweiten Parameter können Sie die Kursform angeben (nur Intk und DeuFöV).")]
    public class ZuständigkeitToken<T> : ListToken<PersonenFirmenTokenBase>, IStringParameter2<ListToken<PersonenFirmenTokenBase>>, IStringParameter0 where T : ZustaendigkeitenBase {

        /// <summary>
        /// Responsibility entries of the current record. When null, GetValueAsEntity returns null
        /// and GetValue yields an empty list.
        /// </summary>
        readonly IEnumerable<T> Zuständigkeiten;

        [DontShowInReport]
        public override string PrimaryTokenname => "Zust";

        [DontShowInReport]
        public override string[] AliasTokennames => ["Zuständigkeit", "Z"];

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        public ZuständigkeitToken(Tokenizer Tokenizer) : base(Tokenizer) { ; }

        /// <summary>
        /// Only this constructor sets the entries; a token built with the Tokenizer alone resolves
        /// nothing.
        /// </summary>
        public ZuständigkeitToken(Tokenizer Tokenizer, IEnumerable<T> Zuständigkeiten) : this(Tokenizer) {
            this.Zuständigkeiten = Zuständigkeiten;
        }
        
        /// <summary>
        /// Wraps the first matching entry in a person token; with no match, the token gets a null
        /// entry and all its properties are empty.
        /// </summary>
        public ZuständigPersonToken GetValueAsToken(string Typ, string Kursform = null) {
            return new ZuständigPersonToken(Tokenizer, GetValueAsEntity(Typ, Kursform)?.FirstOrDefault());
        }

        public IEnumerable<ZustaendigkeitenBase> GetValueAsEntity(string TypText, string KursformText) {

            if (Zuständigkeiten == null) {
                return null;
            }

            // Course text that cannot be parsed yields null, which turns the course form filter
            // off rather than failing.
            DeuFövKursformen? Kursform = string.IsNullOrEmpty(KursformText) ? null : ParseKursform(KursformText.Trim());
            IEnumerable<CommonEntityBase> ZustArten = string.IsNullOrEmpty(TypText) ? null : ParseZustArt(TypText.Trim(), Kursform);

            // An empty type text, or a type found nowhere, ends here: null when exceptions are
            // suppressed, otherwise an ArgumentException.
            if (ZustArten == null) {

                if (Tokenizer?.SuppressExceptions ?? false) {
                    return null;
                }

                throw new ArgumentException("Die Zuständigkeitsart '" + TypText + "' existiert nicht.");
            }

            List<ZustaendigkeitenBase> Ergebnis = new List<ZustaendigkeitenBase>();

            foreach (CommonEntityBase Zust in ZustArten) {

                // Entries that ParseZustArt matched directly are already filtered, so they are
                // added as they are; only catalog types go on to the lookup below.
                if ((Zust is Zustaendigkeiten Art) == false) {

                    if (Zust is T ExistierendeZust) {
                        Ergebnis.Add(ExistierendeZust);
                    }

                    continue;
                }
                    
                // Collects the record's entries that use this catalog type, e.g. type ID 7 selects
                // every entry whose ZustaendigkeitID is 7.
                T[] VorhandeneZuständigkeiten = [.. Zuständigkeiten.Where(x => x.ZustaendigkeitID == Art.ID)];

                if (Kursform != null) {
                    // Entries of other kinds always pass; order entries must carry exactly the
                    // requested course form.
                    VorhandeneZuständigkeiten = [.. VorhandeneZuständigkeiten.Where(x => !(x is AuftraegeZustaendigkeiten) || ((AuftraegeZustaendigkeiten)(object)x).Kursform == (int?)Kursform)];
                }

                if (!VorhandeneZuständigkeiten.Any()) {
                    continue;
                }
                        
                // Both branches add every remaining entry. A type that is neither a user nor a
                // contact type contributes nothing.
                if (Art.IstBenutzer) {

                    if (VorhandeneZuständigkeiten.Count() == 1) {
                        Ergebnis.Add(VorhandeneZuständigkeiten.First());
                    }
                    else {
                        Ergebnis.AddRange(VorhandeneZuständigkeiten);
                    }

                    continue;
                }

                if (Art.IstKontakt) {

                    if (VorhandeneZuständigkeiten.Count() == 1) {
                        Ergebnis.Add(VorhandeneZuständigkeiten.First());
                    }
                    else {
                        Ergebnis.AddRange(VorhandeneZuständigkeiten);
                    }

                    continue;
                }
            }

            return Ergebnis;
        }

        /// <summary>
        /// Tries the enum's full name first, then its short name; any exception from either lookup
        /// ends in null.
        /// </summary>
        DeuFövKursformen? ParseKursform(string Kursform) {

            try {
                return EnumHelper<DeuFövKursformen>.GetFromName(Kursform);
            }

            catch {

                try {
                    return EnumHelper<DeuFövKursformen>.GetFromShortName(Kursform);
                }

                catch { ; }
            }

            return null;
        }

        /// <summary>
        /// With no type argument, GetValueAsEntity throws unless exceptions are suppressed, in
        /// which case an empty list results.
        /// </summary>
        object IStringParameter0.GetValue() {
            return GetValue(null, null);
        }

        public ListToken<PersonenFirmenTokenBase> GetValue(string Typ, string Kursform) {

            // Entries with neither an employee nor a contact are dropped. An entry with both
            // becomes a person token, because Mitarbeiter is checked first.
            var Ergebnis = GetValueAsEntity(Typ, Kursform)?
                .Where(x => x.Mitarbeiter != null || x.Kontakt != null)
                .Select<ZustaendigkeitenBase, PersonenFirmenTokenBase>(x => x.Mitarbeiter != null ? new ZuständigPersonToken(Tokenizer, x) : new ZuständigKontaktToken(Tokenizer, x))
                .ToArray();

            // A null result, from missing entries or a suppressed error, still gives an empty list
            // token rather than null.
            return Ergebnis != null ? new ListToken<PersonenFirmenTokenBase>(Tokenizer, Ergebnis) : new ListToken<PersonenFirmenTokenBase>(Tokenizer);
        }

        /// <summary>
        /// Cache of the client's non-deleted responsibility types, valid only while
        /// ZuständigkeitArtenClientId equals Tokenizer.ClientId.
        /// </summary>
        Zustaendigkeiten[] ZuständigkeitArten;
        int ZuständigkeitArtenClientId;

        /// <summary>
        /// Returns matching entries of type T when any label matches exactly, otherwise matching
        /// catalog types. Null means the type kind is unsupported and exceptions are suppressed.
        /// </summary>
        IEnumerable<CommonEntityBase> ParseZustArt(string typ, DeuFövKursformen? Kursform) {

            if (Zuständigkeiten == null) {
                throw new ArgumentNullException("Zuständigkeiten");
            }

            // Several types can be asked for at once, e.g. "Koordinator, Dozent" becomes two
            // terms.
            string[] TypSlitted = typ.Split(',').Select(x => x.Trim()).ToArray();

            // Exact, case-insensitive match against either the entry's own label or its type's
            // label.
            T[] VorhandeneZuständigkeiten = [.. Zuständigkeiten.Where(x => TypSlitted.Any(t => string.Compare(x.Bezeichnung, t, true) == 0 || string.Compare(x.Zustaendigkeit.Bezeichnung, t, true) == 0))];

            if (VorhandeneZuständigkeiten.Any()) {

                if (Kursform != null) {
                    return VorhandeneZuständigkeiten.Where(x => !(x is AuftraegeZustaendigkeiten) || ((AuftraegeZustaendigkeiten)(object)x).Kursform == (int?)Kursform).ToArray();
                }

                return VorhandeneZuständigkeiten;
            }

            // In anderen Zuständigkeiten suchen

            if (ZuständigkeitArten == null || ZuständigkeitArtenClientId != Tokenizer.ClientId) {

                // Reloads on first use or after a client switch, so types of another client are
                // never reused.
                using (var DB = Tokenizer.NewDataContext()) {
                    ZuständigkeitArten = DB.Zustaendigkeiten.Where(x => x.MandantID == Tokenizer.ClientId && x.TechDaten.Geloescht == false).ToArray();
                    ZuständigkeitArtenClientId = Tokenizer.ClientId;
                }
            }

            // Limits the catalog to types valid for the record kind that T stands for.
            IEnumerable<Zustaendigkeiten> ZuständigkeitArtenAlle = this switch {
                ZuständigkeitToken<AuftraegeZustaendigkeiten> => ZuständigkeitArten.Where(x => x.IstAuftragZust).ToArray(),
                ZuständigkeitToken<TeilnehmerZustaendigkeiten> => ZuständigkeitArten.Where(x => x.IstMaßnahmeZust).ToArray(),
                ZuständigkeitToken<VerträgeZuständigkeiten> => ZuständigkeitArten.Where(x => x.IstVertragZust).ToArray(),
                ZuständigkeitToken<MedDatZuständigkeiten> => ZuständigkeitArten.Where(x => x.IstRehaZust).ToArray(),
                _ => (Tokenizer?.SuppressExceptions ?? false) ? null : throw new NotImplementedException("Die Zuständigkeitsart wurde nicht implementiert.")
            };

            // Substring match, case-insensitive, so "koord" finds "Koordinator" here although the
            // exact match above missed it.
            return ZuständigkeitArtenAlle?.Where(x => TypSlitted.Any(t => x.Bezeichnung.ToLower().Contains(t.ToLower()))).ToArray();
        }

        /// <summary>
        /// Used bare, without a type argument, the placeholder cannot be resolved, so it throws or
        /// gives null.
        /// </summary>
        public override string ToString() {

            if (Tokenizer?.SuppressExceptions ?? false) {
                return null;
            }

            throw new ArgumentException("Der beim Zuständigkeit-Platzhalter muss der Zuständigkeitstyp angegeben werden.");
        }
    }

    /// <summary>
    /// Exposes a contact assigned through a responsibility entry, together with that entry's data.
    /// </summary>
    [DataType("Zuständiger Kontakt", "Zuständige Kontakte")]
    [Description("Gibt Infos zu einem Kontakt aus, der einer Zuständigkeit zugeordnet ist.")]
    public class ZuständigKontaktToken : KontaktToken {

        readonly ZustaendigkeitenBase Zust;

        [DontShowInReport]
        public override string PrimaryTokenname => "ZuständigKt";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        public ZuständigKontaktToken(Tokenizer Tokenizer) : base(Tokenizer) { ; }

        public ZuständigKontaktToken(Tokenizer Tokenizer, ZustaendigkeitenBase Zust) : this(Tokenizer) {
            this.Zust = Zust;
            // The same contact serves as both Kontakt and Firma for the inherited properties.
            Kontakt = Zust?.Kontakt;
            Firma = Zust?.Kontakt;
        }

        [Description("")]
        public EnumToken<Zuständigkeitsarten> Art => new(Zust?.Zustaendigkeit.InternArt);

        /// <summary>
        /// The entry's own label wins; a blank one falls back to the type's label.
        /// </summary>
        [Description("")]
        public TextToken Bezeichnung => new(string.IsNullOrWhiteSpace(Zust?.Bezeichnung) ? Zust?.Zustaendigkeit.Bezeichnung : Zust.Bezeichnung);

        [Description("")]
        public TextToken StandardBezeichnung => new(Zust?.Zustaendigkeit.Bezeichnung);

        [Description("")]
        public ZahlToken<int> Status => new(Zust?.Status);

        [Description("")]
        public ZeitraumToken Zeitraum => new(Zust?.Zeitraum, "d");

        [Description("")]
        [DirectoryVisibility(false, false)]
        public EnumToken<DeuFövKursformen> Kursform => new(Zust is AuftraegeZustaendigkeiten Z ? Z.Kursform : null);

        [Description("")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstVertragsbestandteil => new((Zust as VerträgeZuständigkeiten)?.Vertragsbestandteil);

        [Description("")]
        [DirectoryVisibility(false, false)]
        public TextToken Fachbereich => new((Zust as MedDatZuständigkeiten)?.Fachbereich);

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfoZust => new(Zust?.TechDaten);

        /// <summary>
        /// Renders as the contact's display name.
        /// </summary>
        public override string ToString() {
            return Anzeigename?.ToString();
        }
    }

    /// <summary>
    /// Exposes an employee assigned through a responsibility entry, mirroring
    /// ZuständigKontaktToken, but binding Mitarbeiter as Person.
    /// </summary>
    [DataType("Zuständiger Mitarbeiter", "Zuständige Mitarbeiter")]
    [Description("Gibt Infos zu einem Mitarbeiter aus, der einer Zuständigkeit zugeordnet ist.")]
    public class ZuständigPersonToken : MitarbeiterToken {

        readonly ZustaendigkeitenBase Zust;

        [DontShowInReport]
        public override string PrimaryTokenname => "ZuständigMa";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        public override bool IsRootToken => false;

        public ZuständigPersonToken(Tokenizer Tokenizer) : base(Tokenizer) { ; }

        public ZuständigPersonToken(Tokenizer Tokenizer, ZustaendigkeitenBase Zust) : this(Tokenizer) {
            this.Zust = Zust;
            Person = Zust?.Mitarbeiter;
        }

        [Description("")]
        public EnumToken<Zuständigkeitsarten> Art => new(Zust?.Zustaendigkeit.InternArt);

        /// <summary>
        /// Falls back to the type's label when the entry's label is blank.
        /// </summary>
        [Description("")]
        public TextToken Bezeichnung => new(string.IsNullOrWhiteSpace(Zust?.Bezeichnung) ? Zust?.Zustaendigkeit.Bezeichnung : Zust.Bezeichnung);

        [Description("")]
        public TextToken StandardBezeichnung => new(Zust?.Zustaendigkeit.Bezeichnung);

        [Description("")]
        public ZahlToken<int> Status => new(Zust?.Status);

        [Description("")]
        public ZeitraumToken Zeitraum => new(Zust?.Zeitraum, "d");

        [Description("")]
        [DirectoryVisibility(false, false)]
        public EnumToken<DeuFövKursformen> Kursform => new(Zust is AuftraegeZustaendigkeiten Z ? Z.Kursform : null);

        [Description("")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstVertragsbestandteil => new((Zust as VerträgeZuständigkeiten)?.Vertragsbestandteil);

        [Description("")]
        [DirectoryVisibility(false, false)]
        public TextToken Fachbereich => new((Zust as MedDatZuständigkeiten)?.Fachbereich);

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfoZust => new(Zust?.TechDaten);

        /// <summary>
        /// Renders as the employee's name.
        /// </summary>
        public override string ToString() {
            return Name?.ToString();
        }
    }
}
