/*
 * Turns text typed into a grid cell into a key ID plus a minute count. The Fehl and Plan setters
 * read a two-character symbol followed by either a duration or a from-to time span, and resolve
 * the symbol against the keys held by the grid panel. Both setters run the same steps in the same
 * order: narrow the keys to the cell's scope, clear or resolve the key, compute the minutes, log
 * when the page is editable, flag the overlay edit box as changed, and save the page at once if
 * configured. The helpers at the end maintain the Anwesenheiten list and treat the entry with the
 * latest LetzteAenderung as the user's.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Aw {
    /// <summary>
    /// stellt den Grid-Datencontainer einer Anwesenheitszelle dar.
    /// </summary>
    public partial class AwCell : DataCell, INotifyPropertyChanged, IAnwesenheitsCell {
        /// <summary>
        /// Zeigt die Fehlzeit an die im Textbox dargestellt und verändert wird. Die Eingabe erfolgt auf Teilnehmerebene
        /// </summary>
        public string Fehl {
            get {
                // A missing key shows as "__", which matches the two-character prefix that the
                // setter reads back.
                return (Anwesenheitsschluessel == null ? "__" : Anwesenheitsschluessel.Symbol) + " " + FehlStunden;
            }
            set {
                // Only keys in the cell's scope are candidates. Without an AuftragID these are the
                // AnwesenheitsschluesselMandanten entries; with one, only the
                // AnwesenheitsschluesselMassnahmen entries carrying that same AuftragID.
                var keys = Grid.Panel._Keys.Where(k => (!AuftragID.HasValue && k is AnwesenheitsschluesselMandanten) || (AuftragID.HasValue && k is AnwesenheitsschluesselMassnahmen && ((AnwesenheitsschluesselMassnahmen)k).AuftragID == AuftragID.Value)).ToArray();

                var vals = value;

                if(vals.StartsWith("__")) {
                    // If nothing is left after removing underscores, separators and zeros, the
                    // entry is empty and the key is cleared. For example, "__ 00:00" shrinks to "
                    // ". Any nonzero digit instead calls for a default key.
                    if(string.IsNullOrWhiteSpace(vals.Replace("_","").Replace(".","").Replace(":","").Replace(",","").Replace("0",""))) {
                        AnwesenheitsschluesselID = null;
                    } else {
                        // This picks the default key. OrderByDescending places emawName
                        // "Anwesenheit" ahead of null, and then the lowest Reihenfolge and ID win.
                        int? keyid = keys
                                .Where(k => k.emawName == null || k.emawName == "Anwesenheit")
                                .OrderByDescending(k => k.emawName)
                                .ThenBy(k => k.Reihenfolge)
                                .ThenBy(k => k.ID)
                                .Select(k => k.ID)
                                .Cast<int?>()
                                .FirstOrDefault();

                        if(!keyid.HasValue) {
                            // This fallback takes any scoped key when none is named "Anwesenheit"
                            // or left unnamed.
                            keyid = keys
                                .OrderBy(k => k.Reihenfolge)
                                .ThenBy(k => k.ID)
                                .Select(k => k.ID)
                                .Cast<int?>()
                                .FirstOrDefault();
                        }

                        if(!keyid.HasValue) {
                            // This is thrown only when the scope holds no keys at all. The key
                            // stays unchanged, and no minutes, logging or saving follow.
                            throw new Exception("Der Standard-Anwesenheitsschlüssel konnte nicht gefunden werden. Entweder sind keine verwendbaren Schlüssel konfiguriert oder es liegt ein anderer Fehler vor.");
                        }

                        AnwesenheitsschluesselID = keyid;
                    }
                } else if(!(Anwesenheitsschluessel != null && Anwesenheitsschluessel.Symbol.Replace("_", " ").Trim() == vals.Substring(0, 2).Replace("_", " ").Trim())) {
                    // This branch is reached only when the typed symbol differs from the current
                    // key after mapping underscores to spaces and trimming, so retyping the
                    // current symbol keeps the key without a lookup. The value needs at least two
                    // characters here.
                    var InputKey = vals.Substring(0, 2).Replace("_", " ");

                    // The lookup widens step by step: exact, then case-insensitive, then trimmed,
                    // then trimmed and case-insensitive. The first match in key order wins. For
                    // example, typed "k_" becomes "k " and matches symbol "K" only at the last
                    // step.
                    int? _keyid = keys
                            .Where(k => k.Symbol == InputKey)
                            .Select(k => k.ID)
                            .Cast<int?>()
                            .FirstOrDefault();

                    if(!_keyid.HasValue) {
                        _keyid = keys
                            .Where(k => k.Symbol.ToLower() == InputKey.ToLower())
                            .Select(k => k.ID)
                            .Cast<int?>()
                            .FirstOrDefault();

                        if(!_keyid.HasValue) {
                            _keyid = keys
                                .Where(k => k.Symbol.Trim() == InputKey.Replace("_", " ").Trim())
                                .Select(k => k.ID)
                                .Cast<int?>()
                                .FirstOrDefault();

                            if(!_keyid.HasValue) {
                                _keyid = keys
                                    .Where(k => k.Symbol.ToLower().Trim() == InputKey.Replace("_", " ").ToLower().Trim())
                                    .Select(k => k.ID)
                                    .Cast<int?>()
                                    .FirstOrDefault();
                            }
                        }
                    }

                    if(!_keyid.HasValue) {
                        // An unknown symbol aborts the setter before the minutes are computed,
                        // logged or saved.
                        throw new Exception("Der eingegebene Anwesenheitsschlüssel \"" + InputKey + "\" konnte nicht gefunden werden. Prüfen Sie, ob der Schlüssel wirklich existiert und wiederholen Sie Ihre Eingabe.");
                    }

                    AnwesenheitsschluesselID = _keyid;
                }

                // Input as long as the time-span mask is read as a from and a to time. Otherwise,
                // the last five characters are taken as a duration.
                if (vals.Length == AwTextBox.TimeSpanMask.Length) {
                    // v1 holds the five characters starting two before the first colon, which is
                    // the start time. v2 holds the last five characters, which is the end time.
                    // Blank hour or minute parts count as 0.
                    var v1 = vals.Substring(vals.IndexOf(":") - 2,5).Split(':');
                    var v2 = vals.Substring(vals.Length - 5,5).Split(':');

                    var hours = string.IsNullOrWhiteSpace(v1[0]) ? 0 : int.Parse(v1[0]);
                    var min = string.IsNullOrWhiteSpace(v1[1]) ? 0 : int.Parse(v1[1]);

                    // Hours of 24 or more clamp to 24:00, so each time is at most 1440 minutes.
                    if(hours >= 24) {
                        hours = 24;
                        min = 0;
                    }

                    var seVon = hours * 60 + min;

                    hours = string.IsNullOrWhiteSpace(v2[0]) ? 0 : int.Parse(v2[0]);
                    min = string.IsNullOrWhiteSpace(v2[1]) ? 0 : int.Parse(v2[1]);
                    
                    if(hours >= 24) {
                        hours = 24;
                        min = 0;
                    }

                    var se = hours * 60 + min;

                    // If the end is not after the start, the span wraps past midnight. For
                    // example, 22:00 to 02:00 gives 1320 and 120, so 1440 + 120 − 1320 = 240. By
                    // contrast, 08:00 to 12:30 gives 750 − 480 = 270, and equal times give 1440.
                    FehlMinuten = seVon < se ? se - seVon : 1440 + se - seVon;
                } else {
                    // The duration text goes to set__FehlStunden with false.
                    set__FehlStunden(false, vals.Substring(vals.Length - 5,5)); //Setzen ohne EIngabefeld Change
                }

                if (!page.IsReadOnly) {
                    // The logged ID is the row's TvID for a TeilnehmerRow; otherwise it is the
                    // Teilnehmer ID of the row's TeilnehmerDataTable.
                    var ID = Row is TeilnehmerRow ? ((TeilnehmerRow)Row).TvID.ToString() : ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID.ToString();

                    if(!AnwesenheitsschluesselID.HasValue) {
                        Log.Info("AW: Lösche Anwesenheit TVID," + ID + ", vom: " + Datum.ToShortDateString());
                    } else { 
                        Log.Info($"AW: Setze Anwesenheit TVID,{ID}, vom: {Datum.ToShortDateString()} Schlüssel:{Anwesenheitsschluessel.Symbol}({AnwesenheitsschluesselID}) AWMinuten:{AwMinuten} FehlMinuten:{FehlMinuten}");
                    }
                }

                // This runs only after the key and minutes have been set, so a thrown lookup error
                // never flags the edit box.
                EnsureEditBoxChanged();

                // With AWKeyboardFastSave enabled, the page is saved after every accepted entry.
                if (App.Settings.AWKeyboardFastSave) { page.SavePage(false); }
            }
        }

        /// <summary>
        /// Zeigt den Plan-Schlüssel zusammen mit den Minuten an die im Textbox dargestellt und verändert wird.
        /// </summary>
        public string Plan {
            get {
                return (Planungsschluessel == null ? "__" : Planungsschluessel.Symbol) + " " + PlanStunden;
            }
            set {
                var keys = Grid.Panel._Keys.Where(k => (!AuftragID.HasValue && k is AnwesenheitsschluesselMandanten) || (AuftragID.HasValue && k is AnwesenheitsschluesselMassnahmen && ((AnwesenheitsschluesselMassnahmen)k).AuftragID == AuftragID.Value)).ToArray();
                
                // The steps match Fehl, except that the default key must be IstPlanung and the
                // results go to PlanungsschluesselID and PlanAwMinuten.
                if(value.StartsWith("__")) {
                    if(string.IsNullOrWhiteSpace(value.Replace("_","").Replace(".","").Replace(":","").Replace(",","").Replace("0",""))) {
                        PlanungsschluesselID = null;
                    } else {
                        // Unlike Fehl, this fallback also stays within IstPlanung keys, so a scope
                        // without planning keys throws.
                        int? KeyID = keys
                            .Where(k => k.IstPlanung && (k.emawName == null || k.emawName == "Anwesenheit"))
                            .OrderByDescending(k => k.emawName)
                            .ThenBy(k => k.Reihenfolge)
                            .ThenBy(k => k.ID)
                            .Select(k => k.ID)
                            .Cast<int?>()
                            .FirstOrDefault();

                        if(!KeyID.HasValue) {
                            KeyID = keys
                                .Where(k => k.IstPlanung)
                                .OrderBy(k => k.Reihenfolge)
                                .ThenBy(k => k.ID)
                                .Select(k => k.ID)
                                .Cast<int?>()
                                .FirstOrDefault();
                        }

                        if(!KeyID.HasValue) {
                            throw new Exception("der eingegebene Planungsschlüssel konnte nicht aufgelöst werden.");
                        }

                        PlanungsschluesselID = KeyID;
                    }
                } else if(!(Planungsschluessel != null && Planungsschluessel.Symbol.Replace("_", " ").Trim() == value.Substring(0, 2).Replace("_", " ").Trim())) {
                    // Only this first, exact lookup requires IstPlanung and compares the raw two
                    // characters, underscores included. The three wider lookups accept any scoped
                    // key, and only the trimmed ones map underscores to spaces.
                    int? KeyID = keys
                        .Where(k => k.IstPlanung && k.Symbol == value.Substring(0, 2))
                        .Select(k => k.ID)
                        .Cast<int?>()
                        .FirstOrDefault();

                    if(!KeyID.HasValue) {
                        KeyID = keys
                            .Where(k => k.Symbol.ToLower() == value.Substring(0, 2).ToLower())
                            .Select(k => k.ID)
                            .Cast<int?>()
                            .FirstOrDefault();

                        if(!KeyID.HasValue) {
                            KeyID = keys
                                .Where(k => k.Symbol.Trim() == value.Substring(0, 2).Replace("_", " ").Trim())
                                .Select(k => k.ID)
                                .Cast<int?>()
                                .FirstOrDefault();

                            if(!KeyID.HasValue) {
                                KeyID = keys
                                    .Where(k => k.Symbol.ToLower().Trim() == value.Substring(0, 2).Replace("_", " ").ToLower().Trim())
                                    .Select(k => k.ID)
                                    .Cast<int?>()
                                    .FirstOrDefault();
                            }
                        }
                    }

                    if(!KeyID.HasValue) {
                        throw new Exception("der eingegebene Planungsschlüssel konnte nicht aufgelöst werden.");
                    }

                    PlanungsschluesselID = KeyID;
                }                
                
                
                // The span rule is the same as in Fehl: clamp at 24:00, and wrap past midnight
                // when the end is not after the start.
                if (value.Length == AwTextBox.TimeSpanMask.Length) {
                    var v1 = value.Substring(value.IndexOf(":") - 2,5).Split(':');
                    var v2 = value.Substring(value.Length - 5,5).Split(':');

                    var hours = string.IsNullOrWhiteSpace(v1[0]) ? 0 : int.Parse(v1[0]);
                    var min = string.IsNullOrWhiteSpace(v1[1]) ? 0 : int.Parse(v1[1]);

                    if(hours >= 24) {
                        hours = 24;
                        min = 0;
                    }

                    var seVon = hours * 60 + min;

                    hours = string.IsNullOrWhiteSpace(v2[0]) ? 0 : int.Parse(v2[0]);
                    min = string.IsNullOrWhiteSpace(v2[1]) ? 0 : int.Parse(v2[1]);
                    
                    if(hours >= 24) {
                        hours = 24;
                        min = 0;
                    }

                    var se = hours * 60 + min;

                    PlanAwMinuten = seVon < se ? se - seVon : 1440 + se - seVon;
                } else {
                    set__PlanStunden(false, value.Substring(value.Length - 5,5)); //Setzen ohne EIngabefeld Change
                }

                if (!page.IsReadOnly) {
                    var ID = Row is TeilnehmerRow ? ((TeilnehmerRow)Row).TvID.ToString() : ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID.ToString();

                    if(!PlanungsschluesselID.HasValue) {
                        Log.Info("AW: Lösche Planung TVID," + ID + ", vom: " + Datum.ToShortDateString());
                    } else { 
                        // Planungsschluessel.Symbol is read only when PlanungsschluesselID has a
                        // value.
                        Log.Info($"AW: Setze Planung TVID,{ID}, vom: {Datum.ToShortDateString()} Schlüssel:{Planungsschluessel.Symbol}({PlanungsschluesselID}) PlanAwMinuten:{PlanAwMinuten}");
                    }
                }

                EnsureEditBoxChanged();

                // The same immediate save as in Fehl applies to plan entries.
                if (App.Settings.AWKeyboardFastSave) { page.SavePage(false); }
            }
        }

        private void EnsureEditBoxChanged() {
            // EditBoxChange is set only when PossibleChange is true, a panel and overlay exist,
            // and EditBoxSet is true. Otherwise nothing happens.
            if(PossibleChange && Grid.Panel != null && Grid.Panel.Overlay != null) {
                if(Grid.Panel.Overlay.EditBoxSet) {
                    Grid.Panel.Overlay.EditBoxChange = true;
                }
            }
        }

        // Hilfsfunktionen
        public void ADDAnwesenheit(AnwesenheitTn aw) { Anwesenheiten.Add(aw); }
        /// <summary>
        /// This removes the entry with the latest LetzteAenderung; an empty list stays as it is.
        /// </summary>
        public void RemoveUserAnwesenheit() {
            var cas = Anwesenheiten.OrderByDescending(a => a.LetzteAenderung).FirstOrDefault();
            if (cas != null) Anwesenheiten.Remove(cas);
        }
        /// <summary>
        /// This swaps the newest entry for aw. If aw already is the newest entry, nothing changes,
        /// so it is never added twice; an empty list simply gains aw.
        /// </summary>
        public void ReplaceUserAnwesenheit(AnwesenheitTn aw) {
            var cas = Anwesenheiten.OrderByDescending(a => a.LetzteAenderung).FirstOrDefault();
            if (cas != null) {
                if(aw == cas) return;

                Anwesenheiten.Remove(cas);
            }
            Anwesenheiten.Add(aw);
        }        
    }
}
