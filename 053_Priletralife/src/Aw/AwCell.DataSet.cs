/*
 * Loads one participant cell from its attendance records and clears keys again, falling back to
 * automatically created values where those exist. DataSet takes the most recently changed record
 * to fill the plan and attendance key IDs, the minute counts and the newest remark and hearing
 * texts. It then flags which fields automatic records supplied, based on the keys of their
 * Herkunft attribute. The key ID setters resolve the key object from the panel's key list, raise
 * notifications for the dependent display properties, set PossibleChange and ask the panel to
 * redraw its statistics. DelAnwesenheit and DelPlanung clear a key and, where an automatic record
 * and its flags allow, restore the automatic values instead of zero.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Infrastructure;
using System;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Eine Zelle im AnwesenheitsPanel ist eine Teilnehmerinformation für einen TN je Datum und SchichtartGruppe
    /// Bei verschmolzenen Anrechnungen mehr als eine Schicht pro Tag
    /// </summary>
    public partial class AwCell : DataCell, INotifyPropertyChanged, IAnwesenheitsCell
    {
        /// <summary>
        /// Rebuilds the cell state from Anwesenheiten; PossibleChange is reset at the very end
        /// because every key setter called on the way sets it to true, so a freshly loaded cell
        /// counts as unchanged.
        /// </summary>
        public override void DataSet()
        {
            // Newest record by LetzteAenderung, e.g. of two records changed at 10:00 and 11:00 the
            // 11:00 one is used; null only when the cell has no records.
            var aw = Anwesenheiten.OrderByDescending(a => a.LetzteAenderung).FirstOrDefault();

            if (aw != null)
            {
                // Each of these four setters also looks up its key object, raises notifications
                // and triggers a statistics redraw, so loading redraws once per key.
                PlanungsschluesselID = aw.PlanungsschluesselID;
                Planungsschluessel2ID = aw.PlanungsschluesselSekundärID;
                AnwesenheitsschluesselID = aw.AnwesenheitsschluesselID;
                Anwesenheitsschluessel2ID = aw.AnwesenheitsschluesselSekundärID;
                // The minutes go straight into the backing fields instead of through the public
                // properties, so the Changed calls below are what informs the grid about them.
                _AwMinuten = aw.AwMinuten;
                _FehlMinuten = aw.FehlMinuten;
                _PlanAwMinuten = aw.PlanAwMinuten;

                UpdateLetzteÄnderung(aw.LetzteAenderungUser, aw.LetzteAenderung);
                Changed(nameof(AW));
                Changed(nameof(AwMinuten));
                Changed(nameof(AnwesendStunden));
                Changed(nameof(Fehl));
                Changed(nameof(FehlMinuten));
                Changed(nameof(FehlStunden));
                Changed(nameof(Plan));
                Changed(nameof(PlanAwMinuten));
                Changed(nameof(PlanStunden));

                // Bemerkungen und Anhörungen von der letzten gültigen Anwesenheit
                BemerkungSave = false;
                // Both save flags stay off while the stored texts are assigned and are switched on
                // again right after, so loading is kept apart from text edits that are to be
                // saved.
                AnhörungSave = false;
                // Takes the non-deleted text with the highest ID of Art 1 as remark; the next line
                // does the same with Art 2 for the hearing; either is null when no such text
                // exists.
                Bemerkungen = aw.Texte.WhereNotDeleted().Where(t => t.Art == 1).OrderByDescending(t => t.ID).Select(t => t.Text).FirstOrDefault();
                Anhörung = aw.Texte.WhereNotDeleted().Where(t => t.Art == 2).OrderByDescending(t => t.ID).Select(t => t.Text).FirstOrDefault();
                Changed(nameof(Bemerkungen));
                Changed(nameof(Anhörung));
                BemerkungSave = true;
                AnhörungSave = true;
            }

            // Autoaktionen
            AutoAw = this.Anwesenheiten.Where(a => a.TeilnahmeverlaufID == TeilnahmeverlaufID && a.Herkunft != 0).OrderByDescending(a => a.LetzteAenderung).FirstOrDefault();
            // AutoAw is the newest record for this cell's Teilnahmeverlauf with a non-zero
            // Herkunft; only when such a record exists are the Auto flags evaluated.
            if (AutoAw != null)
            {
                // Scans every record with a non-zero Herkunft, not only AutoAw; this method only
                // ever sets the flags to true, so one record listing a key is enough for its flag.
                foreach (var a in this.Anwesenheiten)
                {
                    if (a.Herkunft != 0)
                    {
                        // The attribute keys name the fields a Herkunft fills in, e.g. keys
                        // containing AWID and AWM set AutoAWID and AutoAWM and leave the other
                        // flags as they are.
                        var ak = Priletra.life.Aw.Anwesenheiten.GetHerkunftAttribute(a.Herkunft).Keys;
                        if (ak.Contains(AwAutoKeys.AWID))
                            AutoAWID = true;
                        if (ak.Contains(AwAutoKeys.AW2ID))
                            AutoAW2ID = true;
                        if (ak.Contains(AwAutoKeys.PLID))
                            AutoPLID = true;
                        if (ak.Contains(AwAutoKeys.PL2ID))
                            AutoPL2ID = true;
                        if (ak.Contains(AwAutoKeys.AWM))
                            AutoAWM = true;
                        if (ak.Contains(AwAutoKeys.FZM))
                            AutoFZM = true;
                        if (ak.Contains(AwAutoKeys.PLM))
                            AutoPLM = true;
                        if (ak.Contains(AwAutoKeys.BM))
                            AutoBM = true;
                        if (ak.Contains(AwAutoKeys.AH))
                            AutoAH = true;
                    }
                }
            }
            else if (aw == null)
            {
                // keine autom. Anwesenheit zum Teilnehmer vorhanden
                PlanungsschluesselID = null;
                // Reached only when the cell has no record at all; a cell with records but no
                // automatic one keeps the values loaded above.
                Planungsschluessel2ID = null;
                AnwesenheitsschluesselID = null;
                Anwesenheitsschluessel2ID = null;
                _AwMinuten = null;
                _FehlMinuten = null;
                _PlanAwMinuten = null;

                // alle Spalten aktualisieren
                Changed(nameof(AW));
                Changed(nameof(AwMinuten));
                Changed(nameof(AnwesendStunden));
                Changed(nameof(Fehl));
                Changed(nameof(FehlMinuten));
                Changed(nameof(FehlStunden));
                Changed(nameof(Plan));
                Changed(nameof(PlanAwMinuten));
                Changed(nameof(PlanStunden));

                // The texts are cleared with the save flags off, in the same way as they are
                // loaded above.
                BemerkungSave = false;
                AnhörungSave = false;
                Bemerkungen = null;
                Anhörung = null;
                BemerkungSave = true;
                AnhörungSave = true;
            }

            // Marks the loaded state as the unchanged baseline, overriding the true left behind by
            // the setters.
            PossibleChange = false;
        }

        /// <summary>
        /// Letzter Bearbeiter
        /// </summary>
        public string? LetzteAenderungUser { get; set; }

        /// <summary>
        /// Letzte Änderung
        /// </summary>
        public DateTime LetzteAenderung { get; set; }

        /// <summary>
        /// Anzeige der Zelle mit Info über LetzteÄderung,LetzteÄnderung und Bearbeiter (gewünscht)?
        /// </summary>
        public bool ShowLetzteAenderung
        {
            get
            {
                // Shown only if the client setting is on and a change time has been set;
                // default(DateTime) means no change was ever recorded, so cells without a record
                // show nothing.
                if (App.ClientDbSettings.EnableAwListeLastChangeInfo)
                    return LetzteAenderung > default(DateTime);

                return false;
            }
        }

        public int TeilnahmeverlaufID
        {
            get
            {
                // Rows of type TeilnehmerRow supply their TvID; any other row takes the ID of the
                // grid's Teilnehmer, which requires Grid to be a TeilnehmerDataTable or the cast
                // throws.
                if (Row is not TeilnehmerRow tnr)
                    return ((TeilnehmerDataTable)Grid).Teilnehmer.ID;

                return tnr.TvID;
            }
        }

        /// <summary>
        /// Planungsschlüssel
        /// </summary>
        public int? PlanungsschluesselID
        {
            get { return _PlanungsschluesselID; }
            set
            {
                // The key lookup runs when the IDs differ or either side is null, e.g. 5 to 5
                // skips it while null to null runs it and yields null; notifications,
                // PossibleChange and the redraw happen on every assignment.
                if (_PlanungsschluesselID == null || value == null || _PlanungsschluesselID != value)
                {
                    _PlanungsschluesselID = value;
                    // Without a panel there is no key list, so only the ID is stored here.
                    if (Grid.Panel != null)
                        _Planungsschluessel = Grid.Panel._Keys.Where(k => k.ID == _PlanungsschluesselID).FirstOrDefault();
                }
                Changed(nameof(Plan));
                Changed(nameof(PlanungsschluesselID));
                Changed(nameof(Planungsschluessel));
                Changed(nameof(PlanungsBezeichnung));
                PossibleChange = true;
                // The panel statistics are redrawn because they depend on the plan keys of the
                // cells.
                Grid.Panel?.Redraw(AnwesenheitsPanel.UpdateForm.StatisticUpdate);
            }
        }

        /// <summary>
        /// Planungsschlüssel 2
        /// </summary>
        public int? Planungsschluessel2ID
        {
            get { return _Planungsschluessel2ID; }
            set
            {
                // Works like the primary planning key setter but updates the second plan key and
                // its object.
                if (_Planungsschluessel2ID == null || value == null || _Planungsschluessel2ID != value)
                {
                    _Planungsschluessel2ID = value;
                    if (Grid.Panel != null)
                        _Planungsschluessel2 = Grid.Panel._Keys.Where(k => k.ID == _Planungsschluessel2ID).FirstOrDefault();
                }
                _Planungsschluessel2ID = value;
                Changed(nameof(Plan));
                Changed(nameof(Planungsschluessel2ID));
                Changed(nameof(Planungsschluessel2));
                Changed(nameof(PlanungsBezeichnung));
                PossibleChange = true;
                Grid.Panel?.Redraw(AnwesenheitsPanel.UpdateForm.StatisticUpdate);
            }
        }

        /// <summary>
        /// Anwesenheitsschlüssel
        /// </summary>
        public int? AnwesenheitsschluesselID
        {
            get { return _AnwesenheitsschluesselID; }
            set
            {
                // Attendance keys affect AW and Fehl rather than Plan, so those are notified here.
                if (_AnwesenheitsschluesselID == null || value == null || _AnwesenheitsschluesselID != value)
                {
                    _AnwesenheitsschluesselID = value;
                    if (Grid.Panel != null)
                        _Anwesenheitsschluessel = Grid.Panel._Keys.Where(k => k.ID == _AnwesenheitsschluesselID).FirstOrDefault();
                }
                Changed(nameof(AW));
                Changed(nameof(Fehl));
                Changed(nameof(AnwesenheitsschluesselID));
                Changed(nameof(Anwesenheitsschluessel));
                Changed(nameof(AnwesenheitsBezeichnung));
                PossibleChange = true;
                Grid.Panel?.Redraw(AnwesenheitsPanel.UpdateForm.StatisticUpdate);
            }
        }

        /// <summary>
        /// Anwesenheitsschlüssel 2
        /// </summary>
        public int? Anwesenheitsschluessel2ID
        {
            get { return _Anwesenheitsschluessel2ID; }
            set
            {
                // Same pattern as the primary attendance key, for the secondary key and
                // AnwesenheitsBezeichnung2.
                if (_Anwesenheitsschluessel2ID == null || value == null || _Anwesenheitsschluessel2ID != value)
                {
                    _Anwesenheitsschluessel2ID = value;
                    if (Grid.Panel != null)
                        _Anwesenheitsschluessel2 = Grid.Panel._Keys.Where(k => k.ID == _Anwesenheitsschluessel2ID).FirstOrDefault();
                }
                Changed(nameof(AW));
                Changed(nameof(Fehl));
                Changed(nameof(Anwesenheitsschluessel2ID));
                Changed(nameof(Anwesenheitsschluessel2));
                Changed(nameof(AnwesenheitsBezeichnung2));
                PossibleChange = true;
                Grid.Panel?.Redraw(AnwesenheitsPanel.UpdateForm.StatisticUpdate);
            }
        }

        /// <summary>
        /// Planungsschlüssel
        /// </summary>
        public Anwesenheitsschluessel? Planungsschluessel
        {
            get
            {
                // Resolves the key object lazily when an ID is set but no object is cached; this
                // path reads Grid.Panel without a null check, so a panel must exist by then.
                if (_Planungsschluessel == null && _PlanungsschluesselID.HasValue)
                    _Planungsschluessel = Grid.Panel._Keys.Where(k => k.ID == _PlanungsschluesselID).FirstOrDefault();
                return _Planungsschluessel;
            }
            set
            {
                // Goes through the ID setter so that notifications and the redraw follow the same
                // path; assigning null clears the key.
                PlanungsschluesselID = value?.ID;
            }
        }

        /// <summary>
        /// Planungsschlüssel 2
        /// </summary>
        public Anwesenheitsschluessel? Planungsschluessel2
        {
            get
            {
                // Same lazy lookup as the primary planning key, for the second one.
                if (_Planungsschluessel2 == null && _Planungsschluessel2ID.HasValue)
                    _Planungsschluessel2 = Grid.Panel._Keys.Where(k => k.ID == _Planungsschluessel2ID).FirstOrDefault();
                return _Planungsschluessel2;
            }
            set
            {
                Planungsschluessel2ID = value?.ID;
            }
        }

        /// <summary>
        /// Anwesenheitsschlüssel
        /// </summary>
        public Anwesenheitsschluessel? Anwesenheitsschluessel
        {
            get
            {
                // Same lazy lookup, for the attendance key.
                if (_Anwesenheitsschluessel == null && _AnwesenheitsschluesselID.HasValue)
                    _Anwesenheitsschluessel = Grid.Panel._Keys.Where(k => k.ID == _AnwesenheitsschluesselID).FirstOrDefault();
                return _Anwesenheitsschluessel;
            }
            set
            {
                AnwesenheitsschluesselID = value?.ID;
            }
        }

        /// <summary>
        /// Anwesenheitsschlüssel 2
        /// </summary>
        public Anwesenheitsschluessel? Anwesenheitsschluessel2
        {
            get
            {
                // Same lazy lookup, for the secondary attendance key.
                if (_Anwesenheitsschluessel2 == null && _Anwesenheitsschluessel2ID.HasValue)
                    _Anwesenheitsschluessel2 = Grid.Panel._Keys.Where(k => k.ID == _Anwesenheitsschluessel2ID).FirstOrDefault();
                return _Anwesenheitsschluessel2;
            }
            set
            {
                Anwesenheitsschluessel2ID = value?.ID;
            }
        }

        /// <summary>
        /// Removes the primary or secondary attendance key; with an automatic record present, the
        /// automatic values take the place of the manual ones rather than simply being emptied.
        /// </summary>
        public void DelAnwesenheit(bool primär)
        {
            if (AutoAw == null)
            {
                if (primär)
                    AnwesenheitsschluesselID = null;
                else
                    Anwesenheitsschluessel2ID = null;

                // The minutes depend only on the primary key: they are zeroed once it is empty,
                // even if a secondary key remains.
                if (AnwesenheitsschluesselID == null)
                {
                    AwMinuten = 0;
                    FehlMinuten = 0;
                }
            }
            else
            {
                // If removing this key would leave no attendance key at all, both keys fall back
                // to the automatic record; otherwise only the requested key is cleared.
                if ((primär && Anwesenheitsschluessel2ID == null) || (!primär && AnwesenheitsschluesselID == null))
                {
                    // E.g. with AutoAWID set and HerkunftID 3, the primary key becomes AutoAw's
                    // key; if AutoAWID is false or HerkunftID is 0 it becomes null.
                    AnwesenheitsschluesselID = !AutoAWID || AutoAw.HerkunftID == 0 ? null : AutoAw.AnwesenheitsschluesselID;
                    Anwesenheitsschluessel2ID = !AutoAW2ID || AutoAw.HerkunftID == 0 ? null : AutoAw.AnwesenheitsschluesselSekundärID;
                }
                else
                {
                    if (primär)
                        AnwesenheitsschluesselID = null;
                    else
                        Anwesenheitsschluessel2ID = null;
                }

                // Once no primary key is left, minutes and texts are restored from the automatic
                // record wherever its flags say it supplied them, and emptied otherwise.
                if (AnwesenheitsschluesselID == null)
                {
                    if (AutoAWM)
                    {
                        // Restored into the backing field with explicit notifications, so the
                        // value stays the automatic one instead of being set through AwMinuten.
                        _AwMinuten = AutoAw.AwMinuten;
                        Changed(nameof(AW));
                        Changed(nameof(AwMinuten));
                        Changed(nameof(AnwesendStunden));
                    }
                    else
                        AwMinuten = 0;

                    if (AutoFZM)
                    {
                        _FehlMinuten = AutoAw.FehlMinuten;
                        Changed(nameof(Fehl));
                        Changed(nameof(FehlMinuten));
                        Changed(nameof(FehlStunden));
                    }
                    else
                        FehlMinuten = 0;

                    // da BemerkungSave und Anhörungsave schon true sind wird kein removed bei Anwesenheit.Save
                    // mehr erzeugt also müssen hier die automatischen Anwesenheiten auf removed gesetzt werden.
                    AnhörungSave = false;
                    BemerkungSave = false;

                    // The newest automatic remark not marked as deleted is taken, chosen by the
                    // highest ID; the hearing text below uses Art 2 in the same way.
                    if (AutoBM)
                        Bemerkungen = AutoAw.Texte.Where(t => t.Art == 1 && !t.TechDaten.Geloescht).OrderByDescending(t => t.ID).Select(t => t.Text).FirstOrDefault();
                    else
                        Bemerkungen = null;

                    if (AutoAH)
                        Anhörung = AutoAw.Texte.Where(t => t.Art == 2 && !t.TechDaten.Geloescht).OrderByDescending(t => t.ID).Select(t => t.Text).FirstOrDefault();
                    else
                        Anhörung = null;

                    // The flags are switched back on only after both texts are set, so both
                    // assignments happen with them off.
                    BemerkungSave = true;
                    AnhörungSave = true;
                }
            }
            // The cell counts as possibly changed after any deletion, even when the automatic
            // values were restored.
            PossibleChange = true;
        }

        /// <summary>
        /// Removes a planning key; unlike DelAnwesenheit it never restores plan keys from the
        /// automatic record, only the plan minutes.
        /// </summary>
        public void DelPlanung(bool primär)
        {
            if (AutoAw == null)
            {
                if (primär)
                    PlanungsschluesselID = null;
                else
                    Planungsschluessel2ID = null;

                // Plan minutes are zeroed only when both plan keys are empty.
                if (PlanungsschluesselID == null && Planungsschluessel2ID == null)
                    PlanAwMinuten = 0;
            }
            else
            {
                if (primär)
                    PlanungsschluesselID = null;
                else
                    Planungsschluessel2ID = null;

                if (PlanungsschluesselID == null && Planungsschluessel2ID == null)
                {
                    // E.g. with AutoPLM set and both keys removed, the plan minutes go back to
                    // AutoAw's PlanAwMinuten; without the flag they become 0.
                    if (AutoPLM)
                    {
                        _PlanAwMinuten = AutoAw.PlanAwMinuten;
                        Changed(nameof(Plan));
                        Changed(nameof(PlanAwMinuten));
                        Changed(nameof(PlanStunden));
                    }
                    else
                        PlanAwMinuten = 0;
                }
            }
            // As with attendance, every plan deletion marks the cell as possibly changed.
            PossibleChange = true;
        }
    }
}
