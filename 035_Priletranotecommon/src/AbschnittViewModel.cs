/*
 * Wraps one Abschnitt entity for display. It builds a caption, the planned time converted into the
 * chosen display unit, and the ratio of actual to planned time, and it holds the view models of
 * its report book entries. ZeitSoll reads the Abschnitt's own relative period and ZeitSollInhalt
 * reads the linked Lehrplanabschnitt's period; both convert to minutes first and then to
 * ZeitEinheit. ZeitIst is assigned from outside and is not computed here. Setting AbschnittTn
 * empties the entry list, so LoadBerichtsheftEinträge must run after it: the database overload
 * queries the texts for AbschnittTn.ID and hands them to the overload that builds the entry view
 * models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.note.common
{
    public class AbschnittViewModel : Raldero.Components.UI.ViewModelBase
    {
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Joins the section number and a name. With Abschnitt "2" and an empty Abschnittsname the
        /// caption is "2. " followed by Thema. An empty Abschnitt drops the number prefix, and a
        /// missing entity gives null.
        /// </summary>
        public string Caption
        {
            get
            {
                return AbschnittTn == null ? null : (string.IsNullOrEmpty(AbschnittTn.Abschnitt) ? "" : AbschnittTn.Abschnitt + ". ") +
                        (string.IsNullOrEmpty(AbschnittTn.Abschnittsname) ? AbschnittTn.Thema : AbschnittTn.Abschnittsname);
            }
        }

        private BausteineTnAbschnitte _AbschnittTn;
        public BausteineTnAbschnitte AbschnittTn
        {
            get
            {
                return _AbschnittTn;
            }

            // Clearing Berichtshefteinträge drops entries that belonged to the previous entity.
            // Caption is announced too because it is derived from this value.
            set
            {
                _AbschnittTn = value;
                Berichtshefteinträge.Clear();
                Changed("AbschnittTn");
                Changed("Caption");
            }
        }

        /// <summary>
        /// Filled only by LoadBerichtsheftEinträge and emptied whenever AbschnittTn is set.
        /// </summary>
        public ObservableCollection<BerichtshefteintragViewModel> Berichtshefteinträge { get; set; } = new ObservableCollection<BerichtshefteintragViewModel>();
        public int Status
        {
            get
            {
                return (int)AbschnittTn?.Status;
            }
        }

        public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get { return AbschnittTn?.TechDaten; } }
        

        private double _ZeitIst;
        public double ZeitIst
        {
            get
            {
                return _ZeitIst;
            }
            // ZeitProzent is derived from this value, so its change is raised as well.
            set
            {
                _ZeitIst = value;
                Changed("ZeitIst");
                Changed("ZeitProzent");
            }
        }

        /// <summary>
        /// Converts the relative period to minutes first and then into ZeitEinheit. For example,
        /// Wert 3 in Unterrichtsstunden is 180 minutes, and with ZeitEinheit Unterrichtsstunden 180
        /// / 60 = 3. Returns null when the entity or any part of the period is missing. A source
        /// unit not listed in the first switch leaves retVal null, and null stays null through the
        /// divisions.
        /// </summary>
        public double? ZeitSoll
        {
            get
            {
                double? retVal = null;
                if (AbschnittTn == null || AbschnittTn.RelativerZeitraum == null ||
                    !AbschnittTn.RelativerZeitraum.Wert.HasValue || !AbschnittTn.RelativerZeitraum.Einheit.HasValue) return null;

                switch ((LehrpläneZeitraumEinheit)AbschnittTn.RelativerZeitraum.Einheit.Value)
                {
                    case LehrpläneZeitraumEinheit.Minuten:
                        retVal = (AbschnittTn.RelativerZeitraum.Wert.Value) * 1;
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtsstunden:
                        retVal = (AbschnittTn.RelativerZeitraum.Wert.Value) * 60;
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtstage:
                        retVal = (AbschnittTn.RelativerZeitraum.Wert.Value) * 60 * 8;
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtsmonate:
                        retVal = (AbschnittTn.RelativerZeitraum.Wert.Value) * 60 * 160;
                        break;
                    default:
                        break;
                }

                // Second step: scale the minute value to the display unit. Minuten and unlisted
                // units fall to default and keep the minutes. For Unterrichtsmonate, 2 months = 2
                // * 60 * 160 = 19200 minutes, and 19200 / (60 * 160) = 2.
                switch (ZeitEinheit)
                {
                    case LehrpläneZeitraumEinheit.Unterrichtsstunden:
                        retVal = retVal / 60;
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtstage:
                        retVal = retVal / (80 * 6);
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtsmonate:
                        retVal = retVal / (60 * 160);
                        break;
                    default:
                        break;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Uses the same two-step conversion as ZeitSoll but reads the period of the linked
        /// Lehrplanabschnitt. The null-conditional check also returns null when Lehrplanabschnitt
        /// itself is missing. ZeitProzent does not use this value.
        /// </summary>
        public double? ZeitSollInhalt
        {
            get
            {
                double? retVal = null;

                if (AbschnittTn == null || AbschnittTn.Lehrplanabschnitt?.Zeitraum is null ||
                    !AbschnittTn.Lehrplanabschnitt.Zeitraum.Wert.HasValue || !AbschnittTn.Lehrplanabschnitt.Zeitraum.Einheit.HasValue) return null;

                switch ((LehrpläneZeitraumEinheit)AbschnittTn.Lehrplanabschnitt.Zeitraum.Einheit.Value)
                {
                    case LehrpläneZeitraumEinheit.Minuten:
                        retVal = (AbschnittTn.Lehrplanabschnitt.Zeitraum.Wert.Value) * 1;
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtsstunden:
                        retVal = (AbschnittTn.Lehrplanabschnitt.Zeitraum.Wert.Value) * 60;
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtstage:
                        retVal = (AbschnittTn.Lehrplanabschnitt.Zeitraum.Wert.Value) * 60 * 8;
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtsmonate:
                        retVal = (AbschnittTn.Lehrplanabschnitt.Zeitraum.Wert.Value) * 60 * 160;
                        break;
                    default:
                        break;
                }

                switch (ZeitEinheit)
                {
                    case LehrpläneZeitraumEinheit.Unterrichtsstunden:
                        retVal = retVal / 60;
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtstage:
                        retVal = retVal / (80 * 6);
                        break;
                    case LehrpläneZeitraumEinheit.Unterrichtsmonate:
                        retVal = retVal / (60 * 160);
                        break;
                    default:
                        break;
                }

                return retVal;
            }
        }

        private LehrpläneZeitraumEinheit _ZeitEinheit = LehrpläneZeitraumEinheit.Unterrichtsstunden;
        /// <summary>
        /// Defaults to Unterrichtsstunden. The setter raises only ZeitEinheit, so bindings on
        /// ZeitSoll, ZeitSollInhalt and ZeitProzent re-read only when their own change is raised
        /// elsewhere.
        /// </summary>
        public LehrpläneZeitraumEinheit ZeitEinheit
        {
            get
            {
                return _ZeitEinheit;
            }

            set
            {
                _ZeitEinheit = value;
                Changed("ZeitEinheit");
            }
        }

        /// <summary>
        /// Gives the ratio as a fraction rounded to three decimals, not multiplied by 100: ZeitIst
        /// 90 and ZeitSoll 120 give 0.75. Returns null when ZeitSoll is missing or zero, which
        /// avoids dividing by zero. The quotient only makes sense when ZeitIst is in the same unit
        /// as ZeitEinheit.
        /// </summary>
        public double? ZeitProzent
        {
            get
            {
                double? retVal = null;

                if (!ZeitSoll.HasValue || ZeitSoll.Value == 0) return null;

                retVal = Math.Round(ZeitIst / ZeitSoll.Value, 3);

                return retVal;
            }
        }

        /// <summary>
        /// AbschnittTn must be set, because its ID is read for the filter. Only texts that are not
        /// deleted, and whose parent entry is not deleted, are taken. They are ordered by the
        /// entry's start and then by ID, so entries with the same start keep a fixed order. ToArray
        /// runs the query before the list is rebuilt.
        /// </summary>
        public void LoadBerichtsheftEinträge(QlDataContext db)
        {
            var EinträgeTexte = db.BerichtshefteEinträgeTexte.Where(x => x.TechDaten.Geloescht==false & x.Eintrag.TechDaten.Geloescht==false & x.IndividufenveRixbschnittID == AbschnittTn.ID==true).OrderBy(x => x.Eintrag.Zeitraum.Von).ThenBy(x => x.ID).ToArray();
            
            LoadBerichtsheftEinträge(EinträgeTexte);
        }

        /// <summary>
        /// Rebuilds the list from scratch, with one view model per text in the given order. The
        /// input is projected into a list before Clear, so the enumerable is evaluated only once.
        /// </summary>
        public void LoadBerichtsheftEinträge(IEnumerable<BerichtshefteEinträgeTexte> EinträgeTexte)
        {
            var Einträge = EinträgeTexte.Select(x => new { Eintrag = x.Eintrag, x }).ToList();

            Berichtshefteinträge.Clear();
            foreach (var lVariable in Einträge)
            {
                // Zeitraum comes from the parent entry, while time, unit, content and status come
                // from the text. Anwesenheitstyp uses the text's AbweichenderAnwesenheitstyp when
                // it is set, and otherwise the entry's own value.
                BerichtshefteintragViewModel lTransient = new BerichtshefteintragViewModel()
                {
                    BerichtsheftEintragText = lVariable.x,
                    Zeitraum = lVariable.Eintrag.Zeitraum,
                    Zeit = lVariable.x.Zeit,
                    ZeitEinheit = (BerichtsheftZeitraumEinheit?)lVariable.x.ZeitEinheit,
                    Eintrag = lVariable.x.Inhalt,
                    Status = (BerichtshefteintragStatus)lVariable.x.Status,
                    Anwesenheitstyp = (lVariable.x.AbweichenderAnwesenheitstyp == null ? lVariable.Eintrag.Anwesenheitstyp : (int)lVariable.x.AbweichenderAnwesenheitstyp)
                };
                Berichtshefteinträge.Add(lTransient);
            }

        }

    }
}
