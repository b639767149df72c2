/*
 * Writes the cell's edited attendance values back into the data context when a change may have
 * happened. SaveData takes the newest attendance record of the cell's participation course. It
 * then creates a user record, leaves the record alone, folds the edit into the automatic record
 * AutoAw, updates the user record or removes it. Flags such as AutoAWID mark the fields the
 * automatic record controls: AutoAwPasst compares only those fields, and ÜbernehmeInAutoAw copies
 * only the others. Texts are separate child entries per kind, and the cell list Anwesenheiten and
 * db.AnwesenheitTn are always added to or removed from together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm.Native;
using Priletra.life.data.EntityClasses;
using Tn_Text_Typ = Raldero.Types.Enums.AnwesenheitTextArt;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Element eines Anwesenheitsraste
    /// </summary>
    public partial class AwCell : DataCell, INotifyPropertyChanged, IAnwesenheitsCell
    {
        /// <summary>
        /// Änderungen am Raster werden in die DB geschrieben
        /// </summary>
        public override void SaveData()
        {
            // PossibleChange is cleared at the end, but the early return after merging into AutoAw
            // leaves it set.
            if (PossibleChange)
            {
                // If several records exist for this participation course, the one with the latest
                // LetzteAenderung is taken, so user and automatic records compete by timestamp.
                var curAw = this.Anwesenheiten.Where(a => a.TeilnahmeverlaufID == this.TeilnahmeverlaufID).OrderByDescending(a => a.LetzteAenderung).FirstOrDefault();
                if (curAw == null)
                {
                    // A record is created only if some key, minute value or text is non-null, so a
                    // cell left fully empty writes nothing. An empty-string remark passes this
                    // check but adds no text entry below.
                    if (AnwesenheitsschluesselID.HasValue || Anwesenheitsschluessel2ID.HasValue || PlanungsschluesselID.HasValue || Planungsschluessel2ID.HasValue || _AwMinuten.HasValue || _FehlMinuten.HasValue || _PlanAwMinuten.HasValue || Bemerkungen != null || Anhörung != null)
                    {
                        //neu anlegen
                        curAw = new AnwesenheitTn
                        {
                            Herkunft = (int)AwHerkunft.User,
                            TeilnahmeverlaufID = this.TeilnahmeverlaufID,
                            Datum = this.Datum,
                            AnwesenheitsschluesselID = this.AnwesenheitsschluesselID,
                            AnwesenheitsschluesselSekundärID = this.Anwesenheitsschluessel2ID,
                            PlanungsschluesselID = this.PlanungsschluesselID,
                            PlanungsschluesselSekundärID = this.Planungsschluessel2ID,
                            AwMinuten = this._AwMinuten,
                            FehlMinuten = this._FehlMinuten,
                            PlanAwMinuten = this._PlanAwMinuten,
                            LetzteAenderungUser = MainModule.ActUser.UserId,
                            LetzteAenderung = DateTime.Now,
                        };
                        // Texts are child entries whose kind is stored in Art, so an empty text
                        // simply gets no entry.
                        if (!string.IsNullOrEmpty(this.Bemerkungen))
                            curAw.Texte.Add(new AnwesenheitTnTexte { Art = (int)Tn_Text_Typ.Bemerkung, Text = this.Bemerkungen });
                        if (!string.IsNullOrEmpty(this.Anhörung))
                            curAw.Texte.Add(new AnwesenheitTnTexte { Art = (int)Tn_Text_Typ.Anhörung, Text = this.Anhörung });
                        // Adding to the cell list as well lets a later save on this cell find the
                        // record as curAw.
                        this.Anwesenheiten.Add(curAw);
                        db.AnwesenheitTn.Add(curAw);
                    }
                }
                else
                {
                    // Änderungsprüfung auf vorhandenen Daten
                    var curBemerkung = curAw.Texte.Where(t => t.Art == (int)Tn_Text_Typ.Bemerkung && !t.TechDaten.Geloescht).OrderByDescending(t => t.ID).Select(t => t.Text).FirstOrDefault();
                    // Only the newest undeleted entry of a kind counts as the current text, the
                    // same rule AktuellerText and SetzeText use.
                    var curHörungBemerkung = curAw.Texte.Where(t => t.Art == (int)Tn_Text_Typ.Anhörung && !t.TechDaten.Geloescht).OrderByDescending(t => t.ID).Select(t => t.Text).FirstOrDefault();
                    // The save is skipped only if all seven values and both texts match. Two nulls
                    // compare as equal here.
                    if (curAw.AnwesenheitsschluesselID == AnwesenheitsschluesselID && curAw.AnwesenheitsschluesselSekundärID == Anwesenheitsschluessel2ID && curAw.PlanungsschluesselID == PlanungsschluesselID && curAw.PlanungsschluesselSekundärID == Planungsschluessel2ID &&
                      curAw.AwMinuten == _AwMinuten && curAw.FehlMinuten == _FehlMinuten && curAw.PlanAwMinuten == _PlanAwMinuten && curBemerkung == Bemerkungen && curHörungBemerkung == Anhörung)
                    {
                        //keine Änderung, redundant loading z.B. aus dem Command OnLostFocus bei Textänderung Memo-Eingabefeld
                    }
                    else
                    {
                        // A user record that now matches AutoAw on every field the automatic
                        // record controls is redundant, so it is dropped and the edit moves into
                        // AutoAw.
                        if (AutoAw != null && curAw.Herkunft == (int)AwHerkunft.User)
                        {
                            var autoBemerkung = AktuellerText(AutoAw, Tn_Text_Typ.Bemerkung);
                            var autoAnhörung = AktuellerText(AutoAw, Tn_Text_Typ.Anhörung);
                            if (AutoAwPasst(autoBemerkung, autoAnhörung))
                            {
                                // manuelle Anwesenheit entspricht der automatischen, daher entfernen
                                if (curAw.TeilnahmeverlaufID == this.TeilnahmeverlaufID)
                                    EntferneAnwesenheit(curAw);
                                // The fields the automatic record does not control still take the
                                // cell's values. For example, with only AutoAWID set, AutoAw keeps
                                // its own key but receives the cell's minutes and texts.
                                ÜbernehmeInAutoAw(autoBemerkung, autoAnhörung);
                                AutoAw.LetzteAenderungUser = MainModule.ActUser.UserId;
                                // The user id is always stamped, but LetzteAenderung is stamped
                                // only when Herkunft has no bit of the 0x60000000 mask set.
                                if ((AutoAw.Herkunft & 0x60000000) == 0)
                                    AutoAw.LetzteAenderung = DateTime.Now;
                                return;
                            }
                        }

                        // Past the merge check, a user record differs from the automatic one, or
                        // there is no automatic record.
                        if (curAw.Herkunft == (int)AwHerkunft.User)
                        {
                            // The user record is removed only when there is no automatic record
                            // and every value and text is null. Otherwise it is overwritten.
                            if (AutoAw == null && Bemerkungen == null && Anhörung == null && !AnwesenheitsschluesselID.HasValue && !Anwesenheitsschluessel2ID.HasValue && !PlanungsschluesselID.HasValue && !Planungsschluessel2ID.HasValue && !_AwMinuten.HasValue && !_FehlMinuten.HasValue && !_PlanAwMinuten.HasValue)
                            {
                                // alles geleert
                                EntferneAnwesenheit(curAw);
                            }
                            else
                            {
                                ÜbernehmeWerte(curAw, curBemerkung, curHörungBemerkung);
                                curAw.LetzteAenderungUser = MainModule.ActUser.UserId;
                                curAw.LetzteAenderung = DateTime.Now;
                            }
                        }
                        else
                        {
                            // curAw did not come from the user. If the edit matches AutoAw on its
                            // controlled fields, only the remaining fields are copied into AutoAw.
                            var autoBemerkung = AktuellerText(AutoAw, Tn_Text_Typ.Bemerkung);
                            var autoAnhörung = AktuellerText(AutoAw, Tn_Text_Typ.Anhörung);
                            if (AutoAwPasst(autoBemerkung, autoAnhörung))
                            {
                                ÜbernehmeInAutoAw(autoBemerkung, autoAnhörung);
                            }
                            else
                            {
                                // Otherwise the deviation needs a user record: an existing one of
                                // this course is reused, or a new one is created.
                                curAw = this.Anwesenheiten.Where(a => a.TeilnahmeverlaufID == this.TeilnahmeverlaufID && a.Herkunft == (int)AwHerkunft.User).FirstOrDefault();
                                if (curAw == null)
                                {
                                    curAw = new AnwesenheitTn
                                    {
                                        Herkunft = (int)AwHerkunft.User,
                                        TeilnahmeverlaufID = this.TeilnahmeverlaufID,
                                        Datum = this.Datum,
                                    };
                                    this.Anwesenheiten.Add(curAw);
                                    db.AnwesenheitTn.Add(curAw);
                                    // A fresh record has no texts, so SetzeText must see null as
                                    // the old text and add new entries.
                                    curHörungBemerkung = null;
                                    curBemerkung = null;
                                }
                                else
                                {
                                    curBemerkung = AktuellerText(curAw, Tn_Text_Typ.Bemerkung);
                                    curHörungBemerkung = AktuellerText(curAw, Tn_Text_Typ.Anhörung);
                                }
                                ÜbernehmeWerte(curAw, curBemerkung, curHörungBemerkung);
                            }
                            curAw.LetzteAenderungUser = MainModule.ActUser.UserId;
                            // This uses the same timestamp rule as for AutoAw above.
                            if ((curAw.Herkunft & 0x60000000) == 0)
                                curAw.LetzteAenderung = DateTime.Now;
                        }
                    }
                }
                PossibleChange = false;
                // curAw is null only when a new cell stayed empty. Otherwise the displayed last
                // change is taken from curAw, even if that record was just removed.
                if (curAw != null)
                    UpdateLetzteÄnderung(curAw.LetzteAenderungUser, curAw.LetzteAenderung);
            }
        }

        private static string AktuellerText(AnwesenheitTn aw, Tn_Text_Typ art)
        {
            // The current text of a kind is the undeleted entry with the highest ID, or null if
            // there is none.
            return aw.Texte.Where(t => t.Art == (int)art && !t.TechDaten.Geloescht).OrderByDescending(t => t.ID).Select(t => t.Text).FirstOrDefault();
        }

        private bool AutoAwPasst(string autoBemerkung, string autoAnhörung)
        {
            // A field passes if its flag is off or the cell value equals AutoAw's, and AutoAw is
            // read only for flags that are set. For example, with only AutoAWID and AutoAWM set,
            // the cell matches when its primary key and minutes equal AutoAw's, whatever the other
            // fields hold.
            return (!AutoAWID || AnwesenheitsschluesselID == AutoAw.AnwesenheitsschluesselID)
                && (!AutoAW2ID || Anwesenheitsschluessel2ID == AutoAw.AnwesenheitsschluesselSekundärID)
                && (!AutoPLID || PlanungsschluesselID == AutoAw.PlanungsschluesselID)
                && (!AutoPL2ID || Planungsschluessel2ID == AutoAw.PlanungsschluesselSekundärID)
                && (!AutoAWM || _AwMinuten == AutoAw.AwMinuten)
                && (!AutoFZM || _FehlMinuten == AutoAw.FehlMinuten)
                && (!AutoPLM || _PlanAwMinuten == AutoAw.PlanAwMinuten)
                && (!AutoBM || Bemerkungen == autoBemerkung)
                && (!AutoAH || Anhörung == autoAnhörung);
        }

        private void ÜbernehmeInAutoAw(string autoBemerkung, string autoAnhörung)
        {
            // This is the inverse of AutoAwPasst: only fields whose flag is off are written, so
            // fields the automatic record controls are left as they are.
            if (!AutoAWID)
                AutoAw.AnwesenheitsschluesselID = AnwesenheitsschluesselID;
            if (!AutoAW2ID)
                AutoAw.AnwesenheitsschluesselSekundärID = Anwesenheitsschluessel2ID;
            if (!AutoPLID)
                AutoAw.PlanungsschluesselID = PlanungsschluesselID;
            if (!AutoPL2ID)
                AutoAw.PlanungsschluesselSekundärID = Planungsschluessel2ID;
            if (!AutoAWM)
                AutoAw.AwMinuten = _AwMinuten;
            if (!AutoFZM)
                AutoAw.FehlMinuten = _FehlMinuten;
            if (!AutoPLM)
                AutoAw.PlanAwMinuten = _PlanAwMinuten;
            if (!AutoBM)
                SetzeText(AutoAw, Tn_Text_Typ.Bemerkung, autoBemerkung, Bemerkungen);
            if (!AutoAH)
                SetzeText(AutoAw, Tn_Text_Typ.Anhörung, autoAnhörung, Anhörung);
        }

        private void ÜbernehmeWerte(AnwesenheitTn aw, string altBemerkung, string altAnhörung)
        {
            // Every value is overwritten unconditionally. The old texts are passed in so SetzeText
            // can tell add, change and delete apart.
            aw.AnwesenheitsschluesselID = AnwesenheitsschluesselID;
            aw.AnwesenheitsschluesselSekundärID = Anwesenheitsschluessel2ID;
            aw.PlanungsschluesselID = PlanungsschluesselID;
            aw.PlanungsschluesselSekundärID = Planungsschluessel2ID;
            aw.AwMinuten = _AwMinuten;
            aw.FehlMinuten = _FehlMinuten;
            aw.PlanAwMinuten = _PlanAwMinuten;
            SetzeText(aw, Tn_Text_Typ.Bemerkung, altBemerkung, Bemerkungen);
            SetzeText(aw, Tn_Text_Typ.Anhörung, altAnhörung, Anhörung);
        }

        private static void SetzeText(AnwesenheitTn aw, Tn_Text_Typ art, string altText, string neuText)
        {
            // An unchanged text, including null on both sides, does nothing.
            if (altText == neuText)
                return;
            if (altText == null)
            {
                // With no current entry, a new one is added, even when neuText is an empty string.
                aw.Texte.Add(new AnwesenheitTnTexte { Art = (int)art, Text = neuText });
                return;
            }
            // This picks the same entry that produced altText, so the change lands on the current
            // text.
            var text = aw.Texte.Where(t => t.Art == (int)art && !t.TechDaten.Geloescht).OrderByDescending(t => t.ID).FirstOrDefault();
            var techDaten = text.TechDaten;
            // Emptying a text only marks the entry as deleted in TechDaten. The row stays, and
            // AktuellerText skips it from then on.
            if (string.IsNullOrEmpty(neuText))
            {
                techDaten.Geloescht = true;
                techDaten.GeloeschtDatum = DateTime.Now;
                techDaten.GeloeschtUser = MainModule.ActUser.Acronym;
            }
            else
            {
                // The entry is changed in place and stamped with the user's Acronym, not the
                // UserId used on the record.
                text.Text = neuText;
                techDaten.GeaendertUser = MainModule.ActUser.Acronym;
                techDaten.GeaendertDatum = DateTime.Now;
            }
        }

        private void EntferneAnwesenheit(AnwesenheitTn aw)
        {
            // The child texts are cleared before the record leaves the context and the cell list.
            if (aw.Texte.Any())
                aw.Texte.RemoveAll(x => true);
            db.AnwesenheitTn.Remove(aw);
            this.Anwesenheiten.Remove(aw);
        }
    }
}
