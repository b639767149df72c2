/*
 * Collects the data for one export of a job (Auftrag) and derives the header-level display values
 * from it. It also carries the row and header model arrays, whose types the subclass supplies.
 * Each property reads Auftrag again on every access, so the values follow whatever job is
 * currently assigned. Most properties return null when no job is set. Location values are resolved
 * for Referenzdatum, or for today's date when that is unset. Liste and Header start as empty
 * arrays, so callers can enumerate them before anything is filled in.
 */
using DevExpress.Spreadsheet;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Library.Templates
{
    public abstract class ExportModelBase<TRow, THeader> 
        where TRow : IExportRowModel
        where THeader : IExportHeaderModel
    {
        #region Felder

        /// <summary>
        /// Source for almost every derived property; while it is null those properties return null,
        /// except TrägerNr, which does not use it.
        /// </summary>
        public Auftraege Auftrag;
        public int? AbschnittID;
        public Raldero.Tokens.ReferenceType TokenizerReferenceType;
        public IEnumerable<int> TokenizerIDs;


        #endregion

        #region Props

        public DateTime? Referenzdatum { get; set; }

        public string Auftragname
        {
            get
            {
                return Auftrag?.Anzeigename;
            }
        }

        public string AuftragLeistungstitel
        {
            get
            {
                return Auftrag?.Leistungstitel;
            }
        }

        public string AuftragGesetzlicheGrundlage
        {
            get
            {
                return Auftrag?.GesetzlicheGrundlage;
            }
        }

        public string BamfBeginnKursabschnitt
        {
            get
            {
                // Kursabschnitt is stored as a nullable number; it is cast to the course-section
                // enum and the Name of that member's DisplayAttribute is returned.
                if (Auftrag?.InGeDaten?.Kursabschnitt is not null)
                {
                    return Raldero.Infrastructure.EnumHelper.GetAttribute<DisplayAttribute>((Raldero.bamf.inge.BamfKursabschnitte)Auftrag.InGeDaten.Kursabschnitt).Name;
                }
                else return null;
            }
        }


        public string BamfKursart
        {
            get
            {
                if (Auftrag?.InGeDaten?.Kursart is not null)
                {
                    // The same stored Kursart number is read against a different enum depending on
                    // the job type: "DeuFöV" jobs use DeuFövKursarten, all others BamfKursarten,
                    // so one number can name different course types.
                    if (Auftrag.Typ.Kuerzel == "DeuFöV")
                    {
                        return Raldero.Infrastructure.EnumHelper<Raldero.bamf.inge.DeuFövKursarten>.GetDisplayName((Raldero.bamf.inge.DeuFövKursarten)Auftrag.InGeDaten.Kursart);
                    }
                    else
                    {
                        return Raldero.Infrastructure.EnumHelper.GetAttribute<DisplayAttribute>((Raldero.bamf.inge.BamfKursarten)Auftrag.InGeDaten.Kursart).Name;
                    }
                }
                else return null;
            }
        }

        public string Standort
        {
            get
            {
                if (Auftrag is null) return null;
                // Standort and Kursort each resolve the place of execution separately for the same
                // date; with no Referenzdatum the date is today, so the result can change from one
                // day to the next.
                return AufträgeManager.GetDurchführungsort(Auftrag, Referenzdatum ?? DateTime.Now.Date).Anzeigename;
            }
        }

        public string Kursort
        {
            get
            {
                if (Auftrag is null) return null;
                return AufträgeManager.GetDurchführungsort(Auftrag, Referenzdatum ?? DateTime.Now.Date).Anschrift?.ToString();
            }
        }

        public string TrägerNr
        {
            get
            {
                // Depends only on the currently active Mandant from MainModule, not on the job, so
                // it has a value even when Auftrag is null.
                return MainModule.GetReferenzNr<Mandanten>(Raldero.Types.Enums.RefNrArten.Mandant, MainModule.ActMandant, null);
            }
        }

        public string KursNr
        {
            get
            {
                if (Auftrag is null) return null;
                return MainModule.GetReferenzNr<Auftraege>(Raldero.Types.Enums.RefNrArten.Auftrag, Auftrag, null);
            }
        }

        public string KursortNr
        {
            get
            {
                if (Auftrag is null) return null;
                return Priletra.life.Managers.AufträgeManager.GetKursortNr(Auftrag, Referenzdatum ?? DateTime.Now.Date);
            }
        }

        public bool IsIncremental
        {
            get;
            set;
        }

        /// <summary>
        /// Static, so subclasses hide it with new rather than override it; the prefix a caller gets
        /// depends on the type named in the access.
        /// </summary>
        public static string TokenPräfix
        {
            get
            {
                return "Export";
            }
        }

        #endregion

        #region Methoden
        /// <summary>
        /// Row and header models for the export, replaced as a whole by the code that fills them.
        /// </summary>
        public TRow[] Liste = Array.Empty<TRow>();
        public THeader[] Header = Array.Empty<THeader>();

        #endregion
    }
}
