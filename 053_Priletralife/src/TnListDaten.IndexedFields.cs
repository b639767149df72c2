/*
 * Stores and serves keyed side data for one TnListDaten entry, and declares a few report columns
 * whose values come from SQL. Most data lives in integer-keyed dictionaries, either one level deep
 * or two levels deep. Each dictionary is read through a get_ method and filled through an
 * obsolete-marked set_ method. The set_ methods add a missing key or overwrite an existing one.
 * Several dictionaries hold either a whole value or an object[3] whose slots are chosen by a part
 * number. The CustomData-annotated properties at the end combine loaded stage columns into display
 * values, with real dates taking precedence over planned ones.
 */
using Raldero.Types;
using System;
using System.Collections.Generic;
using Raldero.Infrastructure;
using DevExpress.Data;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    /// <summary>
    /// Ansicht der Tn-Daten innerhalb einer Tn-Liste
    /// </summary>
    public partial class TnListDaten : Raldero.Types.ITnListDaten, IDisposable
    {
        #region Felder

        #region Allgemein

        /// <summary>
        /// Zuständigkeiten
        /// </summary>
        public IndexProperty<string> Zuständigkeiten
        {
            get
            {
                // Each read builds a new IndexProperty wrapper over _Zuständigkeiten. Individual
                // entries are read and written through get_Zuständigkeiten and set_Zuständigkeiten
                // below.
                return new IndexProperty<string>(_Zuständigkeiten);
            }
            // The setter body is empty, so assigning to this property leaves _Zuständigkeiten
            // unchanged.
            set
            {

            }
        }

        /// <summary>
        /// Returns null for an unknown index rather than throwing. A stored null value is also
        /// returned as-is by the ContainsKey branch, but calling Replace on it would throw.
        /// </summary>
        public String get_Zuständigkeiten(int index)
        {
            if (_Zuständigkeiten.ContainsKey(index))
            {
                return _Zuständigkeiten[index].Replace(new String('\u001E', 1), Environment.NewLine);
            }
            return null;
        }
        /// <summary>
        /// Upserts an entry. An existing index is overwritten and a new one is added, so repeated
        /// calls with the same index keep only the last value. The value is stored verbatim,
        /// without any separator conversion.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_Zuständigkeiten(int index, String value)
        {
            if (_Zuständigkeiten.ContainsKey(index))
            {
                _Zuständigkeiten[index] = value;
            }
            else
            {
                _Zuständigkeiten.Add(index, value);
            }
        }

        /// <summary>
        /// Exposes _FilterFelder as a fresh IndexProperty wrapper on every read. As with the other
        /// wrapped properties in this file, the empty setter ignores assignments.
        /// </summary>
        public IndexProperty<object> FilterFelder
        {
            get
            {
                return new IndexProperty<object>(_FilterFelder);
            }
            set
            {

            }
        }
        /// <summary>
        /// Indexer für Merkmal nach ID
        /// </summary>
        /// <param name="index">Der Merkmal-Feld-Wert</param>
        /// <param name="part">(optional) 3=Wert, 2=Anzeigetext, 1=Wert oder 0 = Arraywert</param>
        public object get_FilterFelder(int index, int part = 0)
        {
            // An unknown index yields null whatever part is passed, because the part handling sits
            // inside this check.
            if (_FilterFelder.ContainsKey(index))
            {
                // Any part above 3 is folded to 1. For example, part 7 reads slot 0 of the array,
                // the same as part 1.
                if (part > 3) part = 1;

                // Parts 1 to 3 read slot part-1 of the stored value, so the stored value must be
                // an object[]. If the entry was stored with part 0 as a non-array, the cast throws
                // InvalidCastException. A part of 0 or below returns the whole stored value
                // unchanged.
                if (part > 0)
                    return ((object[])_FilterFelder[index])[part - 1];
                else
                    return _FilterFelder[index];
            }

            return null;
        }
        /// <summary>
        /// Writes either one slot of an entry's object[3] (part 1 to 3) or the whole entry (part 0
        /// or below). Parts above 3 are folded to 1, as in the getter.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_FilterFelder(int index, int part, object value)
        {
            // The fold happens before the key lookup, so both the update and the insert branches
            // see the normalised part.
            if (part > 3) part = 1;

            if (_FilterFelder.ContainsKey(index))
            {
                if (part > 0)
                    ((object[])_FilterFelder[index])[part - 1] = value;
                else
                    _FilterFelder[index] = value;
            }
            else
            {
                // For a new index with part > 0, a three-slot array is created. Only the addressed
                // slot gets the value and the other two stay null. For example, set(5, 2, "x")
                // stores [null, "x", null] under key 5.
                if (part > 0)
                {
                    object[] feld = new object[3];

                    feld[part - 1] = value;

                    _FilterFelder.Add(index, feld);
                }
                else
                    _FilterFelder.Add(index, value);

            }
        }
      
        
        
        
        /// <summary>
        /// Programmsteuerliste-Filterfelder
        /// </summary>
        public IndexProperty<object> PsFilterFelder
        {
            get
            {
                // Same wrapper pattern as FilterFelder, here over _PsFilterFelder.
                return new IndexProperty<object>(_PsFilterFelder);
            }
            set
            {

            }
        }
        /// <summary>
        /// Indexer für Merkmal nach ID
        /// </summary>
        /// <param name="index">Der Merkmal-Feld-Wert</param>
        /// <param name="part">(optional) 3=Wert, 2=Anzeigetext, 1=Wert oder 0 = Arraywert</param>
        public object get_PsFilterFelder(int index, int part = 0)
        {
            // Same lookup rules as get_FilterFelder: null for an unknown index, parts above 3
            // folded to 1, parts 1 to 3 index the stored object[], and part 0 returns the whole
            // value.
            if (_PsFilterFelder.ContainsKey(index))
            {
                if (part > 3) part = 1;

                if (part > 0)
                    return ((object[])_PsFilterFelder[index])[part - 1];
                else
                    return _PsFilterFelder[index];
            }

            return null;
        }
        /// <summary>
        /// Same upsert rules as set_FilterFelder, applied to _PsFilterFelder. A new key with part
        /// &gt; 0 gets a fresh object[3] with one slot filled.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_PsFilterFelder(int index, int part, object value)
        {
            if (part > 3) part = 1;

            if (_PsFilterFelder.ContainsKey(index))
            {
                if (part > 0)
                    ((object[])_PsFilterFelder[index])[part - 1] = value;
                else
                    _PsFilterFelder[index] = value;
            }
            else
            {
                if (part > 0)
                {
                    object[] feld = new object[3];

                    feld[part - 1] = value;

                    _PsFilterFelder.Add(index, feld);
                }
                else
                    _PsFilterFelder.Add(index, value);

            }
        }
      
        
        
        
        /// <summary>
        /// Maßnahmegruppe-Filterfelder
        /// </summary>
        public IndexProperty<object> MgFilterFelder
        {
            get
            {
                // Same wrapper pattern as FilterFelder, here over _MgFilterFelder.
                return new IndexProperty<object>(_MgFilterFelder);
            }
            set
            {

            }
        }
        /// <summary>
        /// Indexer für Merkmal nach ID
        /// </summary>
        /// <param name="index">Der Merkmal-Feld-Wert</param>
        /// <param name="part">(optional) 3=Wert, 2=Anzeigetext, 1=Wert oder 0 = Arraywert</param>
        public object get_MgFilterFelder(int index, int part = 0)
        {
            // Same lookup rules as get_FilterFelder, applied to _MgFilterFelder.
            if (_MgFilterFelder.ContainsKey(index))
            {
                if (part > 3) part = 1;

                if (part > 0)
                    return ((object[])_MgFilterFelder[index])[part - 1];
                else
                    return _MgFilterFelder[index];
            }

            return null;
        }
        /// <summary>
        /// Same upsert rules as set_FilterFelder, applied to _MgFilterFelder.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_MgFilterFelder(int index, int part, object value)
        {
            if (part > 3) part = 1;

            if (_MgFilterFelder.ContainsKey(index))
            {
                if (part > 0)
                    ((object[])_MgFilterFelder[index])[part - 1] = value;
                else
                    _MgFilterFelder[index] = value;
            }
            else
            {
                if (part > 0)
                {
                    object[] feld = new object[3];

                    feld[part - 1] = value;

                    _MgFilterFelder.Add(index, feld);
                }
                else
                    _MgFilterFelder.Add(index, value);

            }
        }

        /// <summary>
        /// Wraps _TnRefnummern in a new IndexProperty on each read. The setter ignores assignments.
        /// </summary>
        public IndexProperty<string> TnRefnummern
        {
            get
            {
                return new IndexProperty<string>(_TnRefnummern);
            }
            set
            {

            }
        }

        /// <summary>
        /// Returns the stored string unchanged, with no separator conversion unlike
        /// get_Zuständigkeiten. An unknown index yields null.
        /// </summary>
        public String get_TnRefnummern(int index)
        {
            if (_TnRefnummern.ContainsKey(index))
            {
                return _TnRefnummern[index];
            }
            return null;
        }
        /// <summary>
        /// Adds the index or overwrites its existing value.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_TnRefnummern(int index, String value)
        {
            if (_TnRefnummern.ContainsKey(index))
            {
                _TnRefnummern[index] = value;
            }
            else
            {
                _TnRefnummern.Add(index, value);
            }
        }

        /// <summary>
        /// Wraps _AuRefnummern in a new IndexProperty on each read. The setter ignores assignments.
        /// </summary>
        public IndexProperty<string> AuRefnummern
        {
            get
            {
                return new IndexProperty<string>(_AuRefnummern);
            }
            set
            {

            }
        }

        /// <summary>
        /// Plain lookup with a null fallback for an unknown index.
        /// </summary>
        public String get_AuRefnummern(int index)
        {
            if (_AuRefnummern.ContainsKey(index))
            {
                return _AuRefnummern[index];
            }
            return null;
        }
        /// <summary>
        /// Adds the index or overwrites its existing value.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_AuRefnummern(int index, String value)
        {
            if (_AuRefnummern.ContainsKey(index))
            {
                _AuRefnummern[index] = value;
            }
            else
            {
                _AuRefnummern.Add(index, value);
            }
        }

        /// <summary>
        /// Wraps _MdRefnummern in a new IndexProperty on each read. The setter ignores assignments.
        /// </summary>
        public IndexProperty<string> MdRefnummern
        {
            get
            {
                return new IndexProperty<string>(_MdRefnummern);
            }
            set
            {

            }
        }

        /// <summary>
        /// Plain lookup with a null fallback for an unknown index.
        /// </summary>
        public String get_MdRefnummern(int index)
        {
            if (_MdRefnummern.ContainsKey(index))
            {
                return _MdRefnummern[index];
            }
            return null;
        }
        /// <summary>
        /// Adds the index or overwrites its existing value.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_MdRefnummern(int index, String value)
        {
            if (_MdRefnummern.ContainsKey(index))
            {
                _MdRefnummern[index] = value;
            }
            else
            {
                _MdRefnummern.Add(index, value);
            }
        }

        #endregion

        #region Ressourcen

        /// <summary>
        /// Dictionary ID Ressourcenart - Dictionary Ressourcenart-Filterfeld bzw Part bzw Values
        /// </summary>
        public IndexProperty<Dictionary<int, object>> RessourcenFF
        {
            get
            {
                // The outer key selects an inner dictionary keyed by filter-field ID. Each inner
                // value is either a whole value or an object[3], following the same part scheme as
                // FilterFelder.
                return new IndexProperty<Dictionary<int, object>>(_RessourcenFF);
            }
            set
            {

            }
        }
        /// <summary>
        /// Both keys must exist, otherwise the result is null. With both present, the part handling
        /// matches get_FilterFelder.
        /// </summary>
        public object get_RessourcenFF(int RessourcenartID, int FilterFeldID, int part = 0)
        {
            if (_RessourcenFF.ContainsKey(RessourcenartID))
            {
                if (_RessourcenFF[RessourcenartID].ContainsKey(FilterFeldID))
                {
                    // The fold of parts above 3 to 1 only runs once both keys have been found.
                    if (part > 3) part = 1;

                    // This cast needs the inner value to have been stored as an object[]. A value
                    // written with part 0 cannot be read by slot.
                    if (part > 0)
                        return ((object[])_RessourcenFF[RessourcenartID][FilterFeldID])[part - 1];
                    else
                        return _RessourcenFF[RessourcenartID][FilterFeldID];
                }
                return null;
            }

            return null;
        }
        /// <summary>
        /// Both part and value are optional. A call with only the two IDs stores null as the whole
        /// value, which still creates the keys.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_RessourcenFF(int RessourcenartID, int FilterFeldID, int part = 0, object value = null)
        {
            // Folding parts above 3 to 1 first means all three branches below work with a
            // normalised part.
            if (part > 3) part = 1;

            if (_RessourcenFF.ContainsKey(RessourcenartID))
            {
                if (_RessourcenFF[RessourcenartID].ContainsKey(FilterFeldID))
                {
                    if (part > 0)
                        ((object[])_RessourcenFF[RessourcenartID][FilterFeldID])[part - 1] = value;
                    else
                        _RessourcenFF[RessourcenartID][FilterFeldID] = value;
                }
                else
                {
                    // Here the outer key already exists but the filter field is new, so the entry
                    // is either a fresh object[3] with one slot set or the bare value.
                    if (part > 0)
                    {
                        object[] feld = new object[3];

                        feld[part - 1] = value;

                        _RessourcenFF[RessourcenartID].Add(FilterFeldID, feld);
                    }
                    else
                        _RessourcenFF[RessourcenartID].Add(FilterFeldID, value);
                }
            }
            else
            {
                // A missing outer key gets an empty inner dictionary before the insert. This is
                // needed because the Add calls below index into _RessourcenFF[RessourcenartID] and
                // would otherwise throw KeyNotFoundException.
                _RessourcenFF.Add(RessourcenartID, new Dictionary<int, object>());

                if (part > 0)
                {
                    object[] feld = new object[3];

                    feld[part - 1] = value;

                    _RessourcenFF[RessourcenartID].Add(FilterFeldID, feld);
                }
                else
                    _RessourcenFF[RessourcenartID].Add(FilterFeldID, value);
            }
        }

        /// <summary>
        /// Dictionary ID Ressourcenart - Dictionary Ressourcenart-Property bzw. Values
        /// </summary>
        public IndexProperty<Dictionary<int, object>> Ressourcen
        {
            get
            {
                // Wraps the two-level _Ressourcen dictionary in a new IndexProperty on each read.
                // The setter ignores assignments.
                return new IndexProperty<Dictionary<int, object>>(_Ressourcen);
            }
            set
            {

            }
        }
        /// <summary>
        /// Returns null when either the resource-kind ID or the property ID is missing. There is no
        /// part scheme here, so values are returned exactly as stored.
        /// </summary>
        public object get_Ressourcen(int RessourcenartID, int PropertyID)
        {
            if (_Ressourcen.ContainsKey(RessourcenartID))
            {
                if (_Ressourcen[RessourcenartID].ContainsKey(PropertyID))
                {
                    return _Ressourcen[RessourcenartID][PropertyID];
                }
                return null;
            }
            return null;
        }
        /// <summary>
        /// Two-level upsert that creates the inner dictionary for an unknown RessourcenartID.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_Ressourcen(int RessourcenartID, int PropertyID, object value)
        {
            if (_Ressourcen.ContainsKey(RessourcenartID))
            {
                if (_Ressourcen[RessourcenartID].ContainsKey(PropertyID))
                {
                    _Ressourcen[RessourcenartID][PropertyID] = value;
                }
                else
                {
                    _Ressourcen[RessourcenartID].Add(PropertyID, value);
                }
            }
            else
            {
                // The inner dictionary must exist before the Add on the next line, which indexes
                // into it.
                _Ressourcen.Add(RessourcenartID, new Dictionary<int, object>());
                _Ressourcen[RessourcenartID].Add(PropertyID, value);
            }
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Dictionary ID Eigenschaft - Dictionary Eigenschaft-FeldIndex bzw. Values
        /// </summary>
        public IndexProperty<Dictionary<int, object>> CustomPage
        {
            get
            {
                // Wraps the two-level _CustomPage dictionary in a new IndexProperty on each read.
                // The outer key is a page index and the inner key is a field index.
                return new IndexProperty<Dictionary<int, object>>(_CustomPage);
            }
            set
            {

            }
        }
        /// <summary>
        /// Returns null when either the page index or the field index is absent. Otherwise it
        /// returns the stored value as-is.
        /// </summary>
        public object get_CustomPage(int CustomPageIndex, int FieldIndex)
        {
            if (_CustomPage.ContainsKey(CustomPageIndex))
            {
                if (_CustomPage[CustomPageIndex].ContainsKey(FieldIndex))
                {
                    return _CustomPage[CustomPageIndex][FieldIndex];
                }
                return null;
            }
            return null;
        }
        /// <summary>
        /// Two-level upsert with the same shape as set_Ressourcen.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_CustomPage(int CustomPageIndex, int FieldIndex, object value)
        {
            if (_CustomPage.ContainsKey(CustomPageIndex))
            {
                if (_CustomPage[CustomPageIndex].ContainsKey(FieldIndex))
                {
                    _CustomPage[CustomPageIndex][FieldIndex] = value;
                }
                else
                {
                    _CustomPage[CustomPageIndex].Add(FieldIndex, value);
                }
            }
            else
            {
                // A new page index gets its own empty inner dictionary first, so the following Add
                // can index into it.
                _CustomPage.Add(CustomPageIndex, new Dictionary<int, object>());
                _CustomPage[CustomPageIndex].Add(FieldIndex, value);
            }
        }

        #endregion

        #region Merkmal

        /// <summary>
        /// Helper: Indexer für Merkmal nach ID
        /// </summary>
        /// <param name="Merkmal">Merkmal-Feld</param>
        /// <param name="index">Der Merkmal-Feld-Wert</param>
        /// <param name="part">3=Wert, 2=Anzeigetext, 1=Wert oder 0 = Arraywert</param>
        private object GetMerkmal(Dictionary<int, object> Merkmal, int index, int part)
        {
            // Shared lookup behind all the get_…Merkmal wrappers. It has the same rules as
            // get_FilterFelder but works on whichever dictionary is passed in. A null dictionary
            // would throw here.
            if (Merkmal.ContainsKey(index))
            {
                if (part > 3) part = 1;

                if (part > 0)
                    return ((object[])Merkmal[index])[part - 1];
                else
                    return Merkmal[index];
            }

            return null;
        }

        private void SetMerkmal(Dictionary<int, object> Merkmal, int index, int part, object value)
        {
            // Shared upsert behind all the set_…Merkmal wrappers. The caller's dictionary is
            // modified in place. Parts above 3 fold to 1, parts 1 to 3 write one slot of an
            // object[3], and part 0 or below replaces the whole entry.
            if (part > 3) part = 1;

            if (Merkmal.ContainsKey(index))
            {
                // Writing a slot of an existing entry assumes that entry is an object[]. An entry
                // first stored with part 0 as a non-array makes this cast throw.
                if (part > 0)
                    ((object[])Merkmal[index])[part - 1] = value;
                else
                    Merkmal[index] = value;
            }
            else
            {
                if (part > 0)
                {
                    // For a new key, only slot part-1 is filled. For example, SetMerkmal(d, 9, 3,
                    // v) stores [null, null, v] under key 9.
                    object[] feld = new object[3];

                    feld[part - 1] = value;

                    Merkmal.Add(index, feld);
                }
                else
                    Merkmal.Add(index, value);

            }
        }

        #endregion

        #region KkHaMerkmal

        /// <summary>
        /// All the …Merkmal accessor pairs that follow have the same shape: each delegates to
        /// GetMerkmal or SetMerkmal with its own backing dictionary.
        /// </summary>
        public object get_KkHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_KkHaMerkmal, index, part);
        }
        /// <summary>
        /// Defaults of part 0 and value null mean a call with only an index stores null as the
        /// whole entry.
        /// </summary>
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_KkHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_KkHaMerkmal, index, part, value);
        }

        #endregion
        #region SdHaMerkmal

        /// <summary>
        /// Reads from _SdHaMerkmal through GetMerkmal.
        /// </summary>
        public object get_SdHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_SdHaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_SdHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_SdHaMerkmal, index, part, value);
        }

        #endregion
        #region SdKaMerkmal

        /// <summary>
        /// Reads from _SdKaMerkmal through GetMerkmal.
        /// </summary>
        public object get_SdKaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_SdKaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_SdKaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_SdKaMerkmal, index, part, value);
        }

        #endregion


        #region DFSMerkmal

        /// <summary>
        /// Reads from _DFSMerkmal through GetMerkmal.
        /// </summary>
        public object get_DFSMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_DFSMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_DFSMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_DFSMerkmal, index, part, value);
        }

        #endregion
        #region MASMerkmal

        /// <summary>
        /// Reads from _MASMerkmal through GetMerkmal.
        /// </summary>
        public object get_MASMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_MASMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_MASMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_MASMerkmal, index, part, value);
        }

        #endregion
        #region DebitorHaMerkmal

        /// <summary>
        /// Reads from _DebitorHaMerkmal through GetMerkmal.
        /// </summary>
        public object get_DebitorHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_DebitorHaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_DebitorHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_DebitorHaMerkmal, index, part, value);
        }

        #endregion
        #region DebitorApHaMerkmal

        /// <summary>
        /// Reads from _DebitorApHaMerkmal through GetMerkmal.
        /// </summary>
        public object get_DebitorApHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_DebitorApHaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_DebitorApHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_DebitorApHaMerkmal, index, part, value);
        }

        #endregion


        #region MasBetrHaMerkmal

        /// <summary>
        /// Reads from _MasBetrHaMerkmal through GetMerkmal.
        /// </summary>
        public object get_MasBetrHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_MasBetrHaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_MasBetrHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_MasBetrHaMerkmal, index, part, value);
        }

        #endregion
        #region MasBetrApHaMerkmal

        /// <summary>
        /// Reads from _MasBetrApHaMerkmal through GetMerkmal.
        /// </summary>
        public object get_MasBetrApHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_MasBetrApHaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_MasBetrApHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_MasBetrApHaMerkmal, index, part, value);
        }

        #endregion


        #region PraktikaHaMerkmal

        /// <summary>
        /// Reads from _PraktikaHaMerkmal through GetMerkmal.
        /// </summary>
        public object get_PraktikaHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_PraktikaHaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_PraktikaHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_PraktikaHaMerkmal, index, part, value);
        }

        #endregion
        #region PraktikaApHaMerkmal

        /// <summary>
        /// Reads from _PraktikaApHaMerkmal through GetMerkmal.
        /// </summary>
        public object get_PraktikaApHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_PraktikaApHaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_PraktikaApHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_PraktikaApHaMerkmal, index, part, value);
        }

        #endregion


        #region BetreuerKaMerkmal

        /// <summary>
        /// Reads from _BetreuerKaMerkmal through GetMerkmal.
        /// </summary>
        public object get_BetreuerKaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_BetreuerKaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_BetreuerKaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_BetreuerKaMerkmal, index, part, value);
        }

        #endregion

        #region AusbHaMerkmal

        /// <summary>
        /// Reads from _AusbHaMerkmal through GetMerkmal.
        /// </summary>
        public object get_AusbHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_AusbHaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_AusbHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_AusbHaMerkmal, index, part, value);
        }

        #endregion
        #region AusbApHaMerkmal

        /// <summary>
        /// Reads from _AusbApHaMerkmal through GetMerkmal.
        /// </summary>
        public object get_AusbApHaMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_AusbApHaMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_AusbApHaMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_AusbApHaMerkmal, index, part, value);
        }

        #endregion


        #region AktSchuleMerkmal

        /// <summary>
        /// Reads from _AktSchuleMerkmal through GetMerkmal.
        /// </summary>
        public object get_AktSchuleMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_AktSchuleMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_AktSchuleMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_AktSchuleMerkmal, index, part, value);
        }

        #endregion
        #region LastSchuleMerkmal

        /// <summary>
        /// Reads from _LastSchuleMerkmal through GetMerkmal.
        /// </summary>
        public object get_LastSchuleMerkmal(int index, int part = 0)
        {
            return GetMerkmal(_LastSchuleMerkmal, index, part);
        }
        [Obsolete("Bitte Nicht benutzten nur zum füllen innerhalb TeilnehmerListen.vb")]
        public void set_LastSchuleMerkmal(int index, int part = 0, object value = null)
        {
            SetMerkmal(_LastSchuleMerkmal, index, part, value);
        }

        #endregion

        #endregion

        #region Destruktoren

        /// <summary>
        /// Standard dispose pattern, guarded by disposedValue so that repeated calls do nothing
        /// after the first.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Only these five dictionaries are emptied, and only when disposing is true.
                    // The filter, resource, custom-page and Merkmal dictionaries keep their
                    // entries.
                    _Zuständigkeiten.Clear();
                    _FilterFelder.Clear();
                    _TnRefnummern.Clear();
                    _AuRefnummern.Clear();
                    _MdRefnummern.Clear();
                }

                // The _GruppenIntern reference is dropped whether or not disposing is true.
                _GruppenIntern = null;
            }
            // Set after the guarded block, so any later Dispose call skips all cleanup.
            disposedValue = true;
        }

        public void Dispose()
        {
            // Passes true so the dictionaries are cleared as well.
            Dispose(true);
        }
        #endregion

        #region Tn

        /// <summary>
        /// The attribute gives the column's display name, category, sort position and SQL
        /// expression. The JOIN array starts with "TV", followed by a LEFT OUTER JOIN to
        /// QBASE.Auftraege that excludes deleted and archived rows. Because the join is outer, a
        /// participation with no matching order still yields a row, with Auftrag null.
        /// </summary>
        [CustomData(Name = "Maßnahme", UseStichtag = true, Titel = "Maßnahme", Kategorie = "Maßnahmedaten", SQLField = "auf.Anzeigename", JOIN = new String[] { "TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 " }, SortOrder = 10)]
        public string Auftrag { get; set; }

        [CustomData(Name = "Maßnahmeabschnitt/-stufe", UseStichtag = true, Kategorie = "Maßnahmedaten", Combine = new String[] { "AuftragStufe", "GrundKS" }, SQLField = "ast.Bezeichnung as AuftragStufe,tst.GrundKeineStufe as GrundKS", JOIN = new String[] { "TV", "OUTER APPLY (\r\n    SELECT TOP(1) *\r\n    FROM (\r\n        SELECT *,\r\n            ROW_NUMBER() OVER (\r\n                ORDER BY\r\n                    -- 1. Zeitraum-Kategorisierung\r\n                    CASE\r\n                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n                            CASE\r\n                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n                                ELSE 1 -- abgelaufen\r\n                            END\r\n                        ELSE 2 -- zukünftig\r\n                    END,\r\n                    -- 2. zuletzt begonnene bevorzugen\r\n                    tvst.RealerZeitraumVon DESC,\r\n                    tvst.RealerZeitraumBis ASC,\r\n                    tvst.GeplanterZeitraumVon DESC,\r\n                    tvst.GeplanterZeitraumBis ASC\r\n            ) AS rn\r\n        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n          AND tvst.TechdatenGeloescht = 0\r\n    ) ranked\r\n    WHERE rn = 1\r\n) AS tst ", "LEFT OUTER JOIN QBASE.AuftraegeStufen as ast ON tst.AuftraegeStufenID = ast.ID AND ast.TechdatenGeloescht = 0 " }, SortOrder = 20)]
        public String Auftragsabschnitt
        {
            get
            {
                // A stage name that is empty or whitespace counts as missing, so GrundKS is used
                // instead. For example, AuftragStufe "  " with GrundKS "X" returns "X". If both
                // are missing, GrundKS is returned, which may be null.
                if (!String.IsNullOrWhiteSpace(AuftragStufe))
                {
                    return AuftragStufe;
                }
                else
                {
                    return GrundKS;
                }
            }
        }
        /// <summary>
        /// Filled from ast.Bezeichnung through the AuftragStufe alias declared in the attribute
        /// above. It is null when the stage join finds nothing.
        /// </summary>
        public string AuftragStufe { get; set; }
        /// <summary>
        /// Filled from tst.GrundKeineStufe through the GrundKS alias. It is used as the fallback
        /// text in Auftragsabschnitt.
        /// </summary>
        public string GrundKS { get; set; }

        /// <summary>
        /// Combine lists all four real and planned date columns that the composed start and end
        /// need. StringFormat "{0:d}" renders values as a short date.
        /// </summary>
        [CustomData(Name = "Maßnahmeabschnitt/-stufe Zeitraum", UseStichtag = true, Kategorie = "Maßnahmedaten", Combine = new String[] { "RealerZeitraumVon", "GeplanterZeitraumVon", "RealerZeitraumBis", "GeplanterZeitraumBis" }, SQLField = "tst.RealerZeitraumVon as RealerZeitraumVon,tst.GeplanterZeitraumVon as GeplanterZeitraumVon,tst.RealerZeitraumBis as RealerZeitraumBis,tst.GeplanterZeitraumBis as GeplanterZeitraumBis", JOIN = new String[] { "TV", "OUTER APPLY (\r\n    SELECT TOP(1) *\r\n    FROM (\r\n        SELECT *,\r\n            ROW_NUMBER() OVER (\r\n                ORDER BY\r\n                    -- 1. Zeitraum-Kategorisierung\r\n                    CASE\r\n                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n                            CASE\r\n                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n                                ELSE 1 -- abgelaufen\r\n                            END\r\n                        ELSE 2 -- zukünftig\r\n                    END,\r\n                    -- 2. zuletzt begonnene bevorzugen\r\n                    tvst.RealerZeitraumVon DESC,\r\n                    tvst.RealerZeitraumBis ASC,\r\n                    tvst.GeplanterZeitraumVon DESC,\r\n                    tvst.GeplanterZeitraumBis ASC\r\n            ) AS rn\r\n        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n          AND tvst.TechdatenGeloescht = 0\r\n    ) ranked\r\n    WHERE rn = 1\r\n) AS tst " }, StringFormat = "{0:d}", SortOrder = 30)]
        public data.ValueTypeClasses.ZeitraumType StufeZeitraum { get { 
                // Built from the composed start and end, so each bound independently prefers the
                // real date over the planned one.
                return new ZeitraumType(StufeZeitraumVon, StufeZeitraumBis);
            } }

        /// <summary>
        /// This start column loads both the real and the planned start, because the getter needs
        /// both for its fallback.
        /// </summary>
        [CustomData(Name = "Maßnahmeabschnitt/-stufe von", UseStichtag = true, Kategorie = "Maßnahmedaten", Combine = new String[] { "RealerZeitraumVon", "GeplanterZeitraumVon" }, SQLField = "tst.RealerZeitraumVon as RealerZeitraumVon,tst.GeplanterZeitraumVon as GeplanterZeitraumVon", JOIN = new String[] { "TV", "OUTER APPLY (\r\n    SELECT TOP(1) *\r\n    FROM (\r\n        SELECT *,\r\n            ROW_NUMBER() OVER (\r\n                ORDER BY\r\n                    -- 1. Zeitraum-Kategorisierung\r\n                    CASE\r\n                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n                            CASE\r\n                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n                                ELSE 1 -- abgelaufen\r\n                            END\r\n                        ELSE 2 -- zukünftig\r\n                    END,\r\n                    -- 2. zuletzt begonnene bevorzugen\r\n                    tvst.RealerZeitraumVon DESC,\r\n                    tvst.RealerZeitraumBis ASC,\r\n                    tvst.GeplanterZeitraumVon DESC,\r\n                    tvst.GeplanterZeitraumBis ASC\r\n            ) AS rn\r\n        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n          AND tvst.TechdatenGeloescht = 0\r\n    ) ranked\r\n    WHERE rn = 1\r\n) AS tst " }, StringFormat = "{0:d}", SortOrder = 40)]
        public DateTime? StufeZeitraumVon { get {
                // The real start wins when present. For example, real null and planned 01.03.
                // gives 01.03., while real 05.03. gives 05.03. whatever the planned date is.
                return RealerZeitraumVon ?? GeplanterZeitraumVon;
            } }

        /// <summary>
        /// Loads the real start of the stage chosen by the OUTER APPLY ranking, and also feeds
        /// StufeZeitraumVon.
        /// </summary>
        [CustomData(Name = "Maßnahmeabschnitt/-stufe von (real)", UseStichtag = true, Kategorie = "Maßnahmedaten", SQLField = "tst.RealerZeitraumVon", JOIN = new String[] { "TV", "OUTER APPLY (\r\n    SELECT TOP(1) *\r\n    FROM (\r\n        SELECT *,\r\n            ROW_NUMBER() OVER (\r\n                ORDER BY\r\n                    -- 1. Zeitraum-Kategorisierung\r\n                    CASE\r\n                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n                            CASE\r\n                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n                                ELSE 1 -- abgelaufen\r\n                            END\r\n                        ELSE 2 -- zukünftig\r\n                    END,\r\n                    -- 2. zuletzt begonnene bevorzugen\r\n                    tvst.RealerZeitraumVon DESC,\r\n                    tvst.RealerZeitraumBis ASC,\r\n                    tvst.GeplanterZeitraumVon DESC,\r\n                    tvst.GeplanterZeitraumBis ASC\r\n            ) AS rn\r\n        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n          AND tvst.TechdatenGeloescht = 0\r\n    ) ranked\r\n    WHERE rn = 1\r\n) AS tst " }, StringFormat = "{0:d}", SortOrder = 50)]
        public DateTime? RealerZeitraumVon { get; set; }

        /// <summary>
        /// Loads the planned start of the chosen stage. It is used when no real start exists.
        /// </summary>
        [CustomData(Name = "Maßnahmeabschnitt/-stufe von (geplant)", UseStichtag = true, Kategorie = "Maßnahmedaten", SQLField = "tst.GeplanterZeitraumVon", JOIN = new String[] { "TV", "OUTER APPLY (\r\n    SELECT TOP(1) *\r\n    FROM (\r\n        SELECT *,\r\n            ROW_NUMBER() OVER (\r\n                ORDER BY\r\n                    -- 1. Zeitraum-Kategorisierung\r\n                    CASE\r\n                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n                            CASE\r\n                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n                                ELSE 1 -- abgelaufen\r\n                            END\r\n                        ELSE 2 -- zukünftig\r\n                    END,\r\n                    -- 2. zuletzt begonnene bevorzugen\r\n                    tvst.RealerZeitraumVon DESC,\r\n                    tvst.RealerZeitraumBis ASC,\r\n                    tvst.GeplanterZeitraumVon DESC,\r\n                    tvst.GeplanterZeitraumBis ASC\r\n            ) AS rn\r\n        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n          AND tvst.TechdatenGeloescht = 0\r\n    ) ranked\r\n    WHERE rn = 1\r\n) AS tst " }, StringFormat = "{0:d}", SortOrder = 60)]
        public DateTime? GeplanterZeitraumVon { get; set; }

        /// <summary>
        /// Loads both end columns so the getter can fall back from the real end to the planned end.
        /// </summary>
        [CustomData(Name = "Maßnahmeabschnitt/-stufe bis", UseStichtag = true, Kategorie = "Maßnahmedaten", Combine = new String[] { "RealerZeitraumBis", "GeplanterZeitraumBis" }, SQLField = "tst.RealerZeitraumBis as RealerZeitraumBis,tst.GeplanterZeitraumBis as GeplanterZeitraumBis", JOIN = new String[] { "TV", "OUTER APPLY (\r\n    SELECT TOP(1) *\r\n    FROM (\r\n        SELECT *,\r\n            ROW_NUMBER() OVER (\r\n                ORDER BY\r\n                    -- 1. Zeitraum-Kategorisierung\r\n                    CASE\r\n                        WHEN tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= @Stichtag THEN\r\n                            CASE\r\n                                WHEN tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= @Stichtag THEN 0 -- gültig\r\n                                ELSE 1 -- abgelaufen\r\n                            END\r\n                        ELSE 2 -- zukünftig\r\n                    END,\r\n                    -- 2. zuletzt begonnene bevorzugen\r\n                    tvst.RealerZeitraumVon DESC,\r\n                    tvst.RealerZeitraumBis ASC,\r\n                    tvst.GeplanterZeitraumVon DESC,\r\n                    tvst.GeplanterZeitraumBis ASC\r\n            ) AS rn\r\n        FROM QBASE.TeilnahmeverlaufsStufen AS tvst\r\n        WHERE tvst.TeilnahmeverlaufID = tv.ID\r\n          AND tvst.TechdatenGeloescht = 0\r\n    ) ranked\r\n    WHERE rn = 1\r\n) AS tst " }, StringFormat = "{0:d}", SortOrder = 70)]
        public DateTime? StufeZeitraumBis { get {
                // The real end wins when present. When both ends are null, the result is null.
                return RealerZeitraumBis ?? GeplanterZeitraumBis;
            } }

        #endregion

    }
}
