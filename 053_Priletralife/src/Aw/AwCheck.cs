/*
 * Models a conflict between two attendance records, ownAw and otherAw, for one participant and
 * date, and offers resolution options that subclasses build in FillOptions when Options is first
 * read. Once a caller sets Solution, Solve logs the choice, calls Remove on every other option and
 * hands the EntityEntry returned by the chosen option's Solve to the subclass through SetState.
 * MixAW is a helper for subclasses. It merges two records into a new user-entered record,
 * combining primary and secondary keys, minutes and texts, and it returns null when the merge adds
 * nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Aw
{
    public abstract class AwCheck
    {
        public EntityEntry ownState { get; set; }

        /// <summary>
        /// Datum reads ownAw first and falls back to otherAw. Solve passes only otherAw to the
        /// chosen option.
        /// </summary>
        public AnwesenheitTn ownAw { get; set; }
        public AnwesenheitTn otherAw { get; set; }

        public string Teilnehmer { get; set; }

        public bool IsInPlanningMode { get; set; }

        /// <summary>
        /// Passed unchanged to every option's Remove and to the chosen option's Solve.
        /// </summary>
        public bool AwEqual { get; set; }

        /// <summary>
        /// True as soon as Solution is assigned. Solve does not read this flag.
        /// </summary>
        public bool Solved => Solution != null;

        /// <summary>
        /// Uses the current culture's short date format. Returns null only when both records are
        /// missing.
        /// </summary>
        public string Datum
        {
            get
            {
                if (ownAw != null)
                    return ownAw.Datum.ToShortDateString();
                else if (otherAw != null)
                    return otherAw.Datum.ToShortDateString();
                else
                    return null;
            }
        }        
        

        /// <summary>
        /// Stays null until Options is first read, so options are built lazily.
        /// </summary>
        private List<AwCheckOption> _Options;

        /// <summary>
        /// Reading Options here builds the list on the first call, and then each option
        /// re-evaluates its checked state.
        /// </summary>
        public void UpdateOptions()
        {
            foreach (var option in Options)
            {
                option.IsCheckedChanged();
            }
        }

        public AwCheckOption Solution { get; set; }

        /// <summary>
        /// Solution must be set before calling. The log line tolerates a null Solution, but the
        /// final step calls a method on it.
        /// </summary>
        public void Solve(QlDataContext db)
        {
            // In planning mode the log shows only plan hours; otherwise it shows attendance and
            // absence hours. The secondary key appears only when the chosen option has one.
            Log.Info($"AW: Konflikt gelöst ({Solution?.Bezeichnung ?? "Keine Bez."}) TVID,{(ownAw ?? otherAw)?.TeilnahmeverlaufID.ToString() ?? "Keine AW?"}, Datum:{Datum ?? "Kein Datum"} Schlüssel:{Solution?.Key ?? "Kein Key,"}{Solution?.KeyID ?? "[keineKeyID]"}{(Solution != null && Solution.HatSekundär ? $" Sekundärschlüssel:{Solution?.Key2 ?? "Kein Key,"}{Solution?.Key2ID ?? "[keineKeyID]"}" : "")}{(IsInPlanningMode ? $" PlanAwStunden:{Solution?.PlanTime ?? "0:00"}" : $" AwStunden:{Solution?.AwTime ?? "0:00"} FehlStunden:{Solution?.FehlTime ?? "0:00"}")}");
            // Every option except the chosen one is removed before the chosen one is applied.
            foreach (var option in Options)
            {
                if (option != Solution)
                    option.Remove(db, AwEqual);
            }
            // The entry returned by the chosen option's Solve is what SetState receives.
            SetState(Solution.Solve(db, otherAw, AwEqual));
        }

        protected abstract void SetState(EntityEntry Entity);
        protected abstract void FillOptions();

        public List<AwCheckOption> Options
        {
            get
            {
                if (_Options == null)
                {
                    // The list is assigned before FillOptions runs, so a subclass that adds
                    // through Options gets this list instead of re-entering the initialisation.
                    _Options = new List<AwCheckOption>();
                    FillOptions();
                }
                return _Options;
            }
        }

        /// <summary>
        /// Returns null if either input is null. Participant progress ID and date come from AW1;
        /// the origin is marked as user, stamped with the current user and time.
        /// </summary>
        protected AnwesenheitTn MixAW(AnwesenheitTn AW1, AnwesenheitTn Aw2)
        {
            if (AW1 is null || Aw2 is null)
                return null;

            var newAW = new AnwesenheitTn()
            {
                TeilnahmeverlaufID = AW1.TeilnahmeverlaufID,
                Datum = AW1.Datum,
                Herkunft = (int)AwHerkunft.User,
                LetzteAenderungUser = MainModule.ActUser.UserId,
                LetzteAenderung = DateTime.Now
            };

            // The primary attendance key is AW1's if present. Otherwise it is Aw2's primary key
            // or, failing that, Aw2's secondary key, and it stays null if all three are missing.
            if (AW1.Anwesenheitsschluessel == null && Aw2.Anwesenheitsschluessel != null)
                newAW.Anwesenheitsschluessel = Aw2.Anwesenheitsschluessel;
            else if (AW1.Anwesenheitsschluessel == null && Aw2.AnwesenheitsschluesselSekundär != null)
                newAW.Anwesenheitsschluessel = Aw2.AnwesenheitsschluesselSekundär;
            else
                newAW.Anwesenheitsschluessel = AW1.Anwesenheitsschluessel;

            // A secondary key is set only when a primary exists. AW1's secondary wins; otherwise
            // Aw2's secondary or primary is taken, whichever first has an ID different from the
            // new primary, so the new record never gets the same key twice from Aw2.
            if (newAW.Anwesenheitsschluessel != null)
            {
                if (AW1.AnwesenheitsschluesselSekundär == null)
                {
                    if (Aw2.AnwesenheitsschluesselSekundär != null && Aw2.AnwesenheitsschluesselSekundär.ID != newAW.Anwesenheitsschluessel.ID)
                        newAW.AnwesenheitsschluesselSekundär = Aw2.AnwesenheitsschluesselSekundär;
                    else if (Aw2.Anwesenheitsschluessel != null && Aw2.Anwesenheitsschluessel.ID != newAW.Anwesenheitsschluessel.ID)
                        newAW.AnwesenheitsschluesselSekundär = Aw2.Anwesenheitsschluessel;
                }
                else
                    newAW.AnwesenheitsschluesselSekundär = AW1.AnwesenheitsschluesselSekundär;
            }

            // Planning keys follow the same precedence as attendance keys: AW1 first, then Aw2's
            // primary, then Aw2's secondary.
            if (AW1.Planungsschluessel == null && Aw2.Planungsschluessel != null)
                newAW.Planungsschluessel = Aw2.Planungsschluessel;
            else if (AW1.Planungsschluessel == null && Aw2.PlanungsschluesselSekundär != null)
                newAW.Planungsschluessel = Aw2.PlanungsschluesselSekundär;
            else
                newAW.Planungsschluessel = AW1.Planungsschluessel;

            // Same rule as the attendance secondary key, applied to the planning keys.
            if (newAW.Planungsschluessel != null)
            {
                if (AW1.PlanungsschluesselSekundär == null)
                {
                    if (Aw2.PlanungsschluesselSekundär != null && Aw2.PlanungsschluesselSekundär.ID != newAW.Planungsschluessel.ID)
                        newAW.PlanungsschluesselSekundär = Aw2.PlanungsschluesselSekundär;
                    else if (Aw2.Planungsschluessel != null && Aw2.Planungsschluessel.ID != newAW.Planungsschluessel.ID)
                        newAW.PlanungsschluesselSekundär = Aw2.Planungsschluessel;
                }
                else
                    newAW.PlanungsschluesselSekundär = AW1.PlanungsschluesselSekundär;
            }

            // Sums attendance minutes from the four slots (Aw2 secondary, Aw2 primary, AW1
            // secondary, AW1 primary) whose key ID matches the new primary and whose minutes are
            // positive. Only primary minutes are assigned; the new record's secondary minute
            // fields are not set here.
            if (newAW.Anwesenheitsschluessel != null)
            {
                // Starting from 0 matters because adding to a null nullable int would leave the
                // total null.
                newAW.AwMinuten = 0;
                if (Aw2.AnwesenheitsschluesselSekundär?.ID == newAW.Anwesenheitsschluessel.ID && Aw2.AwMinutenSekundär != null && Aw2.AwMinutenSekundär > 0)
                {
                    // When a sum would pass 900, the slot's own value replaces the total instead
                    // of being added. Example: Aw2 primary 600 then AW1 primary 400 on the same
                    // key gives 600, then 1000 > 900, so the total becomes 400.
                    if (newAW.AwMinuten + Aw2.AwMinutenSekundär <= 900)
                        newAW.AwMinuten += Aw2.AwMinutenSekundär;
                    else
                        newAW.AwMinuten = Aw2.AwMinutenSekundär;
                }
                if (Aw2.Anwesenheitsschluessel?.ID == newAW.Anwesenheitsschluessel.ID && Aw2.AwMinuten != null && Aw2.AwMinuten > 0)
                {
                    if (newAW.AwMinuten + Aw2.AwMinuten <= 900)
                        newAW.AwMinuten += Aw2.AwMinuten;
                    else
                        newAW.AwMinuten = Aw2.AwMinuten;
                }
                if (AW1.AnwesenheitsschluesselSekundär?.ID == newAW.Anwesenheitsschluessel.ID && AW1.AwMinutenSekundär != null && AW1.AwMinutenSekundär > 0)
                {
                    if (newAW.AwMinuten + AW1.AwMinutenSekundär <= 900)
                        newAW.AwMinuten += AW1.AwMinutenSekundär;
                    else
                        newAW.AwMinuten = AW1.AwMinutenSekundär;
                }
                if (AW1.Anwesenheitsschluessel?.ID == newAW.Anwesenheitsschluessel.ID && AW1.AwMinuten != null && AW1.AwMinuten > 0)
                {
                    if (newAW.AwMinuten + AW1.AwMinuten <= 900)
                        newAW.AwMinuten += AW1.AwMinuten;
                    else
                        newAW.AwMinuten = AW1.AwMinuten;
                }
            }

            // Absence minutes are collected with the same slot order, key match and 900 rule as
            // attendance minutes.
            if (newAW.Anwesenheitsschluessel != null)
            {
                newAW.FehlMinuten = 0;
                if (Aw2.AnwesenheitsschluesselSekundär?.ID == newAW.Anwesenheitsschluessel.ID && Aw2.FehlMinutenSekundär != null && Aw2.FehlMinutenSekundär > 0)
                {
                    if (newAW.FehlMinuten + Aw2.FehlMinutenSekundär <= 900)
                        newAW.FehlMinuten += Aw2.FehlMinutenSekundär;
                    else
                        newAW.FehlMinuten = Aw2.FehlMinutenSekundär;
                }
                if (Aw2.Anwesenheitsschluessel?.ID == newAW.Anwesenheitsschluessel.ID && Aw2.FehlMinuten != null && Aw2.FehlMinuten > 0)
                {
                    if (newAW.FehlMinuten + Aw2.FehlMinuten <= 900)
                        newAW.FehlMinuten += Aw2.FehlMinuten;
                    else
                        newAW.FehlMinuten = Aw2.FehlMinuten;
                }
                if (AW1.AnwesenheitsschluesselSekundär?.ID == newAW.Anwesenheitsschluessel.ID && AW1.FehlMinutenSekundär != null && AW1.FehlMinutenSekundär > 0)
                {
                    if (newAW.FehlMinuten + AW1.FehlMinutenSekundär <= 900)
                        newAW.FehlMinuten += AW1.FehlMinutenSekundär;
                    else
                        newAW.FehlMinuten = AW1.FehlMinutenSekundär;
                }
                if (AW1.Anwesenheitsschluessel?.ID == newAW.Anwesenheitsschluessel.ID && AW1.FehlMinuten != null && AW1.FehlMinuten > 0)
                {
                    if (newAW.FehlMinuten + AW1.FehlMinuten <= 900)
                        newAW.FehlMinuten += AW1.FehlMinuten;
                    else
                        newAW.FehlMinuten = AW1.FehlMinuten;
                }
            }

            // Plan minutes use the same slot order and 900 rule, but match against the new
            // planning key.
            if (newAW.Planungsschluessel != null)
            {
                newAW.PlanAwMinuten = 0;
                if (Aw2.PlanungsschluesselSekundär?.ID == newAW.Planungsschluessel.ID && Aw2.PlanAwMinutenSekundär != null && Aw2.PlanAwMinutenSekundär > 0)
                {
                    if (newAW.PlanAwMinuten + Aw2.PlanAwMinutenSekundär <= 900)
                        newAW.PlanAwMinuten += Aw2.PlanAwMinutenSekundär;
                    else
                        newAW.PlanAwMinuten = Aw2.PlanAwMinutenSekundär;
                }
                if (Aw2.Planungsschluessel?.ID == newAW.Planungsschluessel.ID && Aw2.PlanAwMinuten != null && Aw2.PlanAwMinuten > 0)
                {
                    if (newAW.PlanAwMinuten + Aw2.PlanAwMinuten <= 900)
                        newAW.PlanAwMinuten += Aw2.PlanAwMinuten;
                    else
                        newAW.PlanAwMinuten = Aw2.PlanAwMinuten;
                }
                if (AW1.PlanungsschluesselSekundär?.ID == newAW.Planungsschluessel.ID && AW1.PlanAwMinutenSekundär != null && AW1.PlanAwMinutenSekundär > 0)
                {
                    if (newAW.PlanAwMinuten + AW1.PlanAwMinutenSekundär <= 900)
                        newAW.PlanAwMinuten += AW1.PlanAwMinutenSekundär;
                    else
                        newAW.PlanAwMinuten = AW1.PlanAwMinutenSekundär;
                }
                if (AW1.Planungsschluessel?.ID == newAW.Planungsschluessel.ID && AW1.PlanAwMinuten != null && AW1.PlanAwMinuten > 0)
                {
                    if (newAW.PlanAwMinuten + AW1.PlanAwMinuten <= 900)
                        newAW.PlanAwMinuten += AW1.PlanAwMinuten;
                    else
                        newAW.PlanAwMinuten = AW1.PlanAwMinuten;
                }
            }

            // A total of 0 means no slot matched or all were empty, and it is stored as null.
            // Fields for a missing key are never assigned.
            if (newAW.AwMinuten == 0)
                newAW.AwMinuten = null;
            if (newAW.FehlMinuten == 0)
                newAW.FehlMinuten = null;
            if (newAW.PlanAwMinuten == 0)
                newAW.PlanAwMinuten = null;

            // Takes the first non-deleted remark from each record. AW1's remark wins, and Aw2's is
            // used only if AW1 has none. The copy keeps the source ID and the same TechDaten
            // object.
            var text1 = AW1.Texte.Where(x => !x.TechDaten.Geloescht && x.Art == (int)AnwesenheitTextArt.Bemerkung).FirstOrDefault();
            var text2 = Aw2.Texte.Where(x => !x.TechDaten.Geloescht && x.Art == (int)AnwesenheitTextArt.Bemerkung).FirstOrDefault();

            if (text1 == null && text2 != null)
                newAW.Texte.Add(new AnwesenheitTnTexte()
                {
                    ID = text2.ID,
                    Art = text2.Art,
                    Text = text2.Text,
                    TechDaten = text2.TechDaten
                });
            else if (text1 != null)
                newAW.Texte.Add(new AnwesenheitTnTexte()
                {
                    ID = text1.ID,
                    Art = text1.Art,
                    Text = text1.Text,
                    TechDaten = text1.TechDaten
                });

            // Hearing texts are chosen with the same precedence as remarks.
            text1 = AW1.Texte.Where(x => !x.TechDaten.Geloescht && x.Art == (int)AnwesenheitTextArt.Anhörung).FirstOrDefault();
            text2 = Aw2.Texte.Where(x => !x.TechDaten.Geloescht && x.Art == (int)AnwesenheitTextArt.Anhörung).FirstOrDefault();

            if (text1 == null && text2 != null)
                newAW.Texte.Add(new AnwesenheitTnTexte()
                {
                    ID = text2.ID,
                    Art = text2.Art,
                    Text = text2.Text,
                    TechDaten = text2.TechDaten
                });
            else if (text1 != null)
                newAW.Texte.Add(new AnwesenheitTnTexte()
                {
                    ID = text1.ID,
                    Art = text1.Art,
                    Text = text1.Text,
                    TechDaten = text1.TechDaten
                });

            // If the merge equals either input by AnwesenheitsGrid.EqualsNow, the four key
            // references are cleared on the discarded record and null is returned. Callers
            // therefore get null for both "nothing to merge" and "a missing input".
            if (AnwesenheitsGrid.EqualsNow(AW1, newAW) || AnwesenheitsGrid.EqualsNow(Aw2, newAW))
            {
                newAW.Anwesenheitsschluessel = null;
                newAW.AnwesenheitsschluesselSekundär = null;
                newAW.Planungsschluessel = null;
                newAW.PlanungsschluesselSekundär = null;
                return null;
            }

            // Returns a new record that this method never attaches to a context.
            return newAW;
        }
    }
}
