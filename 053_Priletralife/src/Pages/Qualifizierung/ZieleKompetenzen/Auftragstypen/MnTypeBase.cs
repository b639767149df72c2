/*
 * Base for the behaviour of one measure type attached to a single Zielvereinbarung. Subclasses
 * supply the measure type, the LuV and funding-body flags, titles, row builders and the lists of
 * executing roles and base competencies. This class exposes the agreement's field collections and
 * settings through the wrapped zv. Display texts come from DisplayAuftragstypAttribute entries
 * filtered by AuftragstypMT. AnwendbareKompetenzen decides which competencies apply.
 */
using Priletra.life.Ziele;
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Types.Enums;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public abstract class MnTypeBase
    {
        /// <summary>
        /// Selects which DisplayAuftragstypAttribute supplies display texts, and gives MstId when
        /// cast to int.
        /// </summary>
        internal abstract Auftragstyp AuftragstypMT { get; }

        /// <summary>
        /// The measure type's number.
        /// </summary>
        internal int MstId => (int)AuftragstypMT;

        public abstract bool IsJobcenterSupported { get; }
        public abstract bool IsAgenturSupported { get; }
        public abstract bool IsStartLuv { get; }
        public abstract bool IsVerlaufLuv { get; }
        public abstract bool IsAbschlussLuv { get; }
        public abstract bool NeedsPrevZv { get; }

        public abstract string GetZvTitle(bool isFirst, bool isLast, bool isCurrent);
        public abstract string GetFörderbedarfTitle(bool isFirst, bool isLast, bool isCurrent);
        public abstract string GetEinschätzungTitle(bool isFirst, bool isLast, bool isCurrent);
        public abstract string GetLuvTitle();
        public abstract string GetLuvPrintTitle();

        public abstract void CreateZvFields();
        public abstract void CreateStartSpecificZvFields();
        public abstract void CreateVerlaufSpecificZvFields();
        public abstract void CreateAbschlussSpecificZvFields();

        /// <summary>
        /// Executing roles, each with its text and the LuV types it applies to; the generic
        /// GetAufgaben treats a null type array as applying to every LuV type.
        /// </summary>
        internal abstract (AufgabenArten id, string text, System.Type[] luvTypen)[] Ausführende { get; }
        /// <summary>
        /// AnwendbareKompetenzen keeps only the entries whose predicate returns true.
        /// </summary>
        internal abstract (Basiskompetenz id, string text, Func<bool> istErforderlich)[] Kompetenzen { get; }
        public abstract string[] GetAnlässe();
        public abstract string[] GetEntscheidungsvorschläge();
        public abstract AufgabenData[] GetAufgaben();
        public abstract void CreateKompetenzenFields(AufgabenData[] aufgaben);
        public abstract void CreateErgebnisFields();

        /// <summary>
        /// In these files it is set only by CreateZvFields for an Abschluss-LuV, so it stays null
        /// otherwise.
        /// </summary>
        internal ICollection<ZvRowBase> ZielvereinbarungErgebnisFields;

        public MnTypeBase(Zielvereinbarung zv)
        {
            this.zv = zv;
        }

        public virtual string GetSubIdentifier() => null;

        internal virtual Task InitializeAsync()
            => Task.CompletedTask;

        internal Zielvereinbarung zv { get; }
        /// <summary>
        /// These pass-throughs yield null when zv is null instead of throwing.
        /// </summary>
        internal ICollection<ZvRowBase> ZielvereinbarungFields => zv?.ZielvereinbarungFields;
        internal ICollection<ZvRowBase> KompetenzenFields => zv?.KompetenzenFields;
        internal ICollection<ZvRowBase> AfterZielvereinbarungFields => zv?.AfterZielvereinbarungFields;
        internal ZvSettings LuvSettings => zv?.LuvSettings;
        internal string Anlass => LuvSettings?.Settings?.Anlass;
        /// <summary>
        /// Builds a new LuvJournal on every access.
        /// </summary>
        internal LuvJournal Folgejournal => new(LuvSettings);

        /// <summary>
        /// The agreement's content texts, after the LuV title when asked for.
        /// </summary>
        internal string LuvOptional(bool WithTitle) => WithTitle ? $"{GetLuvTitle()}: {zv?.Content}" : zv?.Content;

        public virtual bool CanChangeLuvType => true;
        public virtual bool CanAddAbschlussLuv => true;

        /// <summary>
        /// First() and Last() throw InvalidOperationException when the page's agreement list is
        /// empty.
        /// </summary>
        public bool IsFirstZv => zv._pageViewModel.Zielvereinbarungen.First() == zv;
        public bool IsLastZv => zv._pageViewModel.Zielvereinbarungen.Last() == zv;
        /// <summary>
        /// An Abschluss-LuV never counts as current, even when it is the last agreement.
        /// </summary>
        public bool IsCurrentZv => zv._pageViewModel.Zielvereinbarungen.Last() == zv && !IsAbschlussLuv;

        internal string GetAufgabenArtDisplayText(AufgabenArten art) => GetAuftragstypDisplayText(art);
        internal (AufgabenArten, string, System.Type[]) GetAufgabenArtElement(AufgabenArten art, params System.Type[] luvTypen) => (art, GetAufgabenArtDisplayText(art), luvTypen);

        internal (Basiskompetenz kompetenz , string anzeigeText, Func<bool> istErforderlich) GetKompetenzElement(Basiskompetenz kompetenz, Func<bool> istErforderlich)
            => (kompetenz, GetKompetenzDisplayText(kompetenz), istErforderlich);

        internal string GetKompetenzDisplayText(Basiskompetenz kompetenz) => GetAuftragstypDisplayText(kompetenz);

        private string GetAuftragstypDisplayText(Enum kompetenz)
        {
            // Returns null when no attribute matches this measure type; more than one match makes
            // SingleOrDefault throw.
            var attr = Raldero.Infrastructure.EnumHelper.GetAttributes<DisplayAuftragstypAttribute>(kompetenz).SingleOrDefault(y => y.Auftragstyp == AuftragstypMT);
            return attr?.Name;
        }

        internal bool HatEigeneKompetenzen => (zv?.Kompetenzen).Where(x => x.IstIndividuell).Any();
        internal Ziele.KompetenzPrintModel[] AnwendbareKompetenzen
        {
            get
            {
                // Without individual competencies, each required standard entry becomes a print
                // model. Its ID is taken from the agreement competency that has no MandantID and
                // the same enum number. A missing entry throws ArgumentException, and duplicates
                // make SingleOrDefault throw. Otherwise only the individual competencies are
                // returned.
                if (!HatEigeneKompetenzen)
                    return Kompetenzen
                    .Where(k => k.istErforderlich())
                    .Select(k => new Ziele.KompetenzPrintModel
                    {
                        Bezeichnung = k.text,
                        EnumID = (int)k.id,
                        IstIndividuell = false,
                        Luv = true,
                        LuvEmaw = true,
                        ID = (zv.Kompetenzen.SingleOrDefault(y => !y.MandantID.HasValue && y.EnumID == (int)k.id) ?? throw new ArgumentException($"Es fehlt die erforderliche Basiskompetenz mit dem internen Namen '{k.id}' und der Nummer {(int)k.id}.")).ID,
                    }).ToArray();
                else
                    return zv.Kompetenzen.Where(x => x.IstIndividuell).ToArray();
            }
        }

        public virtual Task PreparePrintDataAsync(ZvPrintModel printObject)
            => Task.CompletedTask;
    }
}
