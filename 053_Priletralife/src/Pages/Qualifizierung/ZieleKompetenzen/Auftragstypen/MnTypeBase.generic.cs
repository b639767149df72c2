/*
 * Implements the LuV-dependent part of a measure type, with the LuV kind fixed by the type
 * argument. The Is*Luv flags, the LuV title and the print title test TLuvType for exact equality
 * with StartLuv, VerlaufLuv or AbschlussLuv, so any other type makes the title methods throw.
 * CreateZvFields adds the shared rows in a fixed order and then calls the subclass hook for the
 * matching LuV kind. GetAufgaben builds task data only for executing roles whose type list admits
 * TLuvType.
 */
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public abstract class MnTypeBase<TLuvType> : MnTypeBase
        where TLuvType : Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen.LuvTypeBase
    {
        public MnTypeBase(Ziele.Zielvereinbarung zv) : base(zv)
        { }

        public override bool IsStartLuv => typeof(TLuvType) == typeof(LuvTypen.StartLuv);
        public override bool IsVerlaufLuv => typeof(TLuvType) == typeof(LuvTypen.VerlaufLuv);
        public override bool IsAbschlussLuv => typeof(TLuvType) == typeof(LuvTypen.AbschlussLuv);

        /// <summary>
        /// The first matching branch wins. For example, (true,true,true) gives "Aktuelle
        /// Zielvereinbarung", (true,false,false) gives "Erste Zielvereinbarung", (false,true,false)
        /// gives "Abschlusseinschätzung" and (false,false,false) gives "Folgezielvereinbarung".
        /// Each text is followed by the LuV title in brackets.
        /// </summary>
        public override string GetZvTitle(bool isFirst, bool isLast, bool isCurrent)
        {
            if (isFirst && isLast && isCurrent)
                return "Aktuelle Zielvereinbarung (" + GetLuvTitle() + ")";
            else if (isFirst)
                return "Erste Zielvereinbarung (" + GetLuvTitle() + ")";
            else if (isLast && isCurrent)
                return "Letzte Zielvereinbarung (" + GetLuvTitle() + ")";
            else if (isCurrent)
                return "Aktuelle Zielvereinbarung (" + GetLuvTitle() + ")";
            else if (isLast)
                return "Abschlusseinschätzung (" + GetLuvTitle() + ")";
            return "Folgezielvereinbarung (" + GetLuvTitle() + ")";
        }

        /// <summary>
        /// For a current agreement, first gives "Förderbedarf" and last gives "Aktueller
        /// Förderbedarf". For a non-current one, first gives "Bisheriger Förderbedarf" and last
        /// gives "Abschlusseinschätzung". isFirst is tested before isLast, so an agreement that is
        /// both gets the first-branch text.
        /// </summary>
        public override string GetFörderbedarfTitle(bool isFirst, bool isLast, bool isCurrent)
        {
            if (isCurrent)
            {
                if (isFirst)
                    return "Förderbedarf";
                if (isLast)
                    return "Aktueller Förderbedarf";
                return "Bisheriger Förderbedarf";
            }
            else
            {
                if (isFirst)
                    return "Bisheriger Förderbedarf";
                if (isLast)
                    return "Abschlusseinschätzung";
                return "Bisheriger Förderbedarf";
            }
        }

        public override string GetEinschätzungTitle(bool isFirst, bool isLast, bool isCurrent)
        {
            if (isFirst)
                return "Einschätzung";
            if (isLast)
                return "Entwicklungsstand";
            return "Einschätzung / Entwicklung";
        }

        public override string GetLuvTitle()
        {
            return typeof(TLuvType) switch
            {
                Type t when t == typeof(LuvTypen.StartLuv) => "Start-LuV",
                Type t when t == typeof(LuvTypen.VerlaufLuv) => "Verlauf-LuV",
                Type t when t == typeof(LuvTypen.AbschlussLuv) => "Abschluss-LuV",
                _ => throw new ArgumentException("Dies ist eine unmögliche Exception."),
            };
        }

        public override string GetLuvPrintTitle()
        {
            // Short names come from the measure type of the participant's active registration, not
            // from constants here.
            var registration = MainModule.TeilnehmerOperations.GetActiveRegistration();
            return typeof(TLuvType) switch
            {
                Type t when t == typeof(LuvTypen.StartLuv) => registration.Auftrag.Typ.KurznameStartLuV,
                Type t when t == typeof(LuvTypen.VerlaufLuv) => registration.Auftrag.Typ.KurznameVerlaufLuV,
                Type t when t == typeof(LuvTypen.AbschlussLuv) => registration.Auftrag.Typ.KurznameAbschlussLuV,
                _ => throw new ArgumentException("Dies ist eine unmögliche Exception."),
            };
        }

        public override void CreateZvFields()
        {
            // Rows are added in display order: name, then the predecessor selector or an empty
            // header, then the planning step and the funder goal, then the LuV-specific rows.
            ZielvereinbarungFields.Add(new ZvSettingsRow<string>("Bezeichnung", zv, LuvSettings, nameof(Priletra.life.LuvSettings.Bezeichnung), 22, 100));
            // Both predecessor rows bind LuvSettings.VorgängerID; they differ only in their label,
            // which depends on whether this is an Abschluss-LuV.
            if (NeedsPrevZv)
            {
                if (IsAbschlussLuv)
                    zv.ZielvereinbarungFields.Add(new ZvSettingsVorgängerRow(
                        "Zielvereinbarung der vorangegangenen LuV",
                        zv, zv._pageViewModel, zv.ID, zv.LuvSettings, nameof(Priletra.life.LuvSettings.VorgängerID), 22, 100));
                else
                    zv.ZielvereinbarungFields.Add(new ZvSettingsVorgängerRow(
                        "Zielvereinbarung für den bisherigen Förderbedarf",
                        zv, zv._pageViewModel, zv.ID, zv.LuvSettings, nameof(Priletra.life.LuvSettings.VorgängerID), 22, 100));
            }
            else
                ZielvereinbarungFields.Add(new ZvHeaderRow("", Ziele.Zielvereinbarung.SharedGroupPrevZV, zv, 22, 100));

            ZielvereinbarungFields.Add(new ZvDokuHierarchieRow(
                "Methodisch-didaktischer Planungsschritt",
                zv, zv.TvID, 100));

            ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bedarfsträger)", zv, Raldero.Types.Enums.LuvInhaltTypen.Bedarfsträger, 22, 100));

            if (IsStartLuv)
            {
                CreateStartSpecificZvFields();
            }
            if (IsVerlaufLuv)
            {
                CreateVerlaufSpecificZvFields();
            }
            if (IsAbschlussLuv)
            {
                // Result rows go after the competency section when it has a header row or any
                // applicable competencies; otherwise they go into the agreement rows. Evaluating
                // AnwendbareKompetenzen here throws if a required base competency is missing. The
                // target is chosen before the Abschluss hook runs.
                if (KompetenzenFields.Any(x => x.Header != null) || AnwendbareKompetenzen.Any())
                    ZielvereinbarungErgebnisFields = AfterZielvereinbarungFields;
                else
                    ZielvereinbarungErgebnisFields = ZielvereinbarungFields;

                CreateAbschlussSpecificZvFields();
            }
        }

        public override string[] GetAnlässe()
            => null;

        public override string[] GetEntscheidungsvorschläge()
            => null;

        public override AufgabenData[] GetAufgaben()
        {
            // Roles with a null luvTypen array are kept for every LuV kind. Each kept role becomes
            // an AufgabenData that loads its tasks through zv.LoadAufgaben.
            List<AufgabenData> aufgaben =
            [
                .. Ausführende
                    .Where(x => x.luvTypen == null || x.luvTypen.Contains(typeof(TLuvType)))
                    .Select(Ausführender => new AufgabenData(Ausführender.text, zv, Ausführender.id, zv.LoadAufgaben))
            ];
            return aufgaben.ToArray();
        }
    }
}
