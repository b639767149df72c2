/*
 * Holds one report as it is built from a profile: the report record, an ordered list of module
 * groups, and global filters that several modules share. Group order lives in each group's
 * Reihenfolge, which Add, Insert, Move and Remove shift so the groups stay in sequence. The
 * Globalfilter getter rebuilds the shared filters from the modules' own filters on every read.
 * SerializedModules turns filters plus groups into one delimited string and back. Setting Profil
 * clears everything, loads the profile's stored string through that setter and makes sure at least
 * one group exists, and changes are announced through PropertyChanged.
 */
using Raldero.Components.Dialogs;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace Priletra.life
{    
    public class BerichtObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Held by both the getter and the setter of SerializedModules, so writing and reading the
        /// profile string never run at the same time on one object.
        /// </summary>
        private readonly Lock berichtLock = new();
        public QlDataContext db;
        /// <summary>
        /// A new object starts with today's date (time part removed), so Berichtsdatum has a usable
        /// value before any profile is loaded.
        /// </summary>
        public Berichte Bericht { get; set; } = new Berichte() { Datum = DateTime.Now.Date, Art = 3 };
        public Nullable<Raldero.Types.Enums.Auftragstyp> MassnahmeTyp;

        private Berichtsprofile _Profil;

        /// <summary>
        /// The setter resets the whole structure: Clear removes all groups and global filters, then
        /// the profile's KonfigDaten is parsed, if present, through the SerializedModules setter.
        /// </summary>
        public Berichtsprofile Profil
        {
            get
            {
                return _Profil;
            }

            set
            {
                _Profil = value;
                Clear();
                if (_Profil != null && !String.IsNullOrWhiteSpace(_Profil.KonfigDaten))
                {
                    SerializedModules = _Profil.KonfigDaten;
                }
                // Covers a profile with no config and a config that held no groups. Add sets
                // Reihenfolge to the new count, which is 1 here because Clear emptied the list.
                if (!Modulgruppen.Any())
                {
                    Add(new BerichtsmodulGruppe(this) { Reihenfolge = 1 });
                }
                Changed("Profil");
                // The filters are rebuilt from the newly loaded modules, so views bound to
                // Globalfilter have to read it again.
                Changed("Globalfilter");
            }
        }

        private Nullable<DateTime> _VorberichtDatum;

        public Nullable<DateTime> VorberichtDatum
        {
            get
            {
                return _VorberichtDatum;
            }

            set
            {
                _VorberichtDatum = value;
                Changed("VorberichtDatum");
                // Views bound to Globalfilter are told to read it again when this date changes, in
                // the same way as for Berichtsdatum.
                Changed("Globalfilter");
            }
        }

        /// <summary>
        /// Passes through to Bericht.Datum rather than keeping its own field, so the report record
        /// and this property cannot disagree.
        /// </summary>
        public DateTime Berichtsdatum
        {
            get
            {
                return Bericht.Datum;
            }

            set
            {
                Bericht.Datum = value;
                Changed("Berichtsdatum");
                Changed("Globalfilter");
            }
        }

        private readonly List<BerichtsmodulGruppe> _Modulgruppen = new();
        /// <summary>
        /// Returns a new list sorted by Reihenfolge on each read. Callers get a snapshot, and
        /// changing that list does not affect the stored groups.
        /// </summary>
        public IEnumerable<BerichtsmodulGruppe> Modulgruppen
        {
            get
            {
                return _Modulgruppen.OrderBy(c => c.Reihenfolge).ToList();
            }
        }
               

        /// <summary>
        /// Keyed first by filter type, then by the shared filter name. The same name can therefore
        /// exist once per type. Entries are reused across rebuilds, so a filter keeps its settings
        /// as long as some module still refers to it.
        /// </summary>
        public Dictionary<Type, Dictionary<string, GlobalModulFilter>> _Globalfilter = new();
        /// <summary>
        /// Reading this has side effects. Outside deserialization it rebuilds the links between
        /// modules and shared filters, and it drops any shared filter that no module refers to any
        /// more.
        /// </summary>
        public IEnumerable<GlobalModulFilter> Globalfilter
        {
            get
            {
                var all = new List<GlobalModulFilter>();
                // While SerializedModules is being set, the filters just read from the string are
                // returned unchanged. Otherwise a rebuild would prune them before any module that
                // refers to them has been loaded.
                if (SerializingModules)
                {
                    foreach (var gftyp in _Globalfilter.Values)
                    {
                        foreach (var gf in gftyp.Values)
                        {
                            all.Add(gf);
                        }
                    }
                    return all;
                }
                // The member lists are emptied first so that only modules found in this pass
                // count. A filter left with an empty list is removed at the end.
                foreach (var gftyp in _Globalfilter.Values)
                {
                    foreach (var gf in gftyp.Values)
                    {
                        gf.Filterlist.Clear();
                    }
                }
                foreach (BerichtsmodulGruppe gruppe in _Modulgruppen)
                {
                    foreach (Berichtsmodul modul in gruppe.Children)
                    {
                        // Sozialanalyse modules with their Globalfilter flag set share a marking
                        // filter by Globalfiltername, even though they have no Berichtsmodulfilter
                        // entry for it.
                        if (modul is BerichtSozialanalyseModule sanamodul)
                        {
                            if (sanamodul.Globalfilter)
                            {
                                if (!_Globalfilter.ContainsKey(typeof(GlobalModulMarkierungsFilter)))
                                {
                                    _Globalfilter.Add(typeof(GlobalModulMarkierungsFilter), new());
                                }

                                if (!_Globalfilter[typeof(GlobalModulMarkierungsFilter)].ContainsKey(sanamodul.Globalfiltername))
                                {
                                    _Globalfilter[typeof(GlobalModulMarkierungsFilter)].Add(sanamodul.Globalfiltername, new GlobalModulMarkierungsFilter() { Bezeichnung = sanamodul.Globalfiltername, _AvailableTags = sanamodul.AvailableTags });
                                }

                                // A single null entry stands in for these modules in Filterlist.
                                // Without it, the empty-list pruning below would remove the
                                // marking filter right away.
                                if (!_Globalfilter[typeof(GlobalModulMarkierungsFilter)][sanamodul.Globalfiltername].Filterlist.Contains(null))
                                {
                                    _Globalfilter[typeof(GlobalModulMarkierungsFilter)][sanamodul.Globalfiltername].Filterlist.Add(null);
                                }

                                sanamodul.GlobalfilterObject = (GlobalModulMarkierungsFilter)_Globalfilter[typeof(GlobalModulMarkierungsFilter)][sanamodul.Globalfiltername];

                                // all holds each shared filter once, in the order it is first met,
                                // even when many modules use it.
                                if (!all.Contains(_Globalfilter[typeof(GlobalModulMarkierungsFilter)][sanamodul.Globalfiltername]))
                                {
                                    all.Add(_Globalfilter[typeof(GlobalModulMarkierungsFilter)][sanamodul.Globalfiltername]);
                                }
                            }
                        }

                        foreach (Berichtsmodulfilter filter in modul.Filter)
                        {
                            // Only filters marked as shared and given a name join a global filter.
                            // All other module filters stay local.
                            if (filter.Gemeinsammerfilter && filter.GemeinsammerfilterBez != null)
                            {
                                if (!_Globalfilter.ContainsKey(filter.GlobalFilterType))
                                {
                                    _Globalfilter.Add(filter.GlobalFilterType, new());
                                }

                                if (!_Globalfilter[filter.GlobalFilterType].ContainsKey(filter.GemeinsammerfilterBez))
                                {
                                    // The first module filter with a given type and name supplies
                                    // the shared instance through GetGlobalFilter. Later filters
                                    // with the same key only join its Filterlist.
                                    _Globalfilter[filter.GlobalFilterType].Add(filter.GemeinsammerfilterBez, filter.GetGlobalFilter());
                                }

                                _Globalfilter[filter.GlobalFilterType][filter.GemeinsammerfilterBez].Filterlist.Add(filter);
                                // Back-link from the module filter to the shared instance it now
                                // belongs to.
                                filter.GlobalFilter = _Globalfilter[filter.GlobalFilterType][filter.GemeinsammerfilterBez];

                                if (!all.Contains(_Globalfilter[filter.GlobalFilterType][filter.GemeinsammerfilterBez]))
                                {
                                    all.Add(_Globalfilter[filter.GlobalFilterType][filter.GemeinsammerfilterBez]);
                                }
                            }

                        }
                    }
                }
                // Uses ToList copies so entries can be removed from the dictionaries while looping
                // over them.
                foreach (var gftyp in _Globalfilter.ToList())
                {
                    foreach (var gf in gftyp.Value.ToList())
                    {
                        if (!gf.Value.Filterlist.Any())
                        {
                            gftyp.Value.Remove(gf.Key);
                        }
                    }
                    if (!gftyp.Value.Any())
                    {
                        _Globalfilter.Remove(gftyp.Key);
                    }
                }

                return all;
            }
        }

        /// <summary>
        /// Appends at the end: Reihenfolge becomes the new count, so any value set on Gruppe
        /// beforehand is overwritten. Example: with three groups, the added group gets 4.
        /// </summary>
        public void Add(BerichtsmodulGruppe Gruppe)
        {
            _Modulgruppen.Add(Gruppe);
            Gruppe.Reihenfolge = _Modulgruppen.Count;
            OrderChanged();
        }

        /// <summary>
        /// Makes room first. Example: orders 1,2,3 with Position 2 become 1,3,4, and the new group
        /// takes 2.
        /// </summary>
        public void Insert(BerichtsmodulGruppe Gruppe, int Position)
        {
            foreach (BerichtsmodulGruppe gruppe in _Modulgruppen)
            {
                if (gruppe.Reihenfolge >= Position)
                {
                    gruppe.Reihenfolge += 1;
                }
            }
            Gruppe.Reihenfolge = Position;
            _Modulgruppen.Add(Gruppe);
            OrderChanged();

        }

        /// <summary>
        /// Gives Gruppe the target's position and shifts the groups in between by one step. posi is
        /// read before the loop because the loop changes TargetGruppe's own Reihenfolge. Equal
        /// orders do nothing and raise no notification.
        /// </summary>
        public void Move(BerichtsmodulGruppe Gruppe, BerichtsmodulGruppe TargetGruppe)
        {
            // Moving forward. Example: A1 B2 C3 D4 with D moved onto B gives B→3, C→4, D→2, so the
            // order is A D B C.
            if (Gruppe.Reihenfolge > TargetGruppe.Reihenfolge)
            {
                int posi = TargetGruppe.Reihenfolge;

                foreach (BerichtsmodulGruppe gruppe in _Modulgruppen)
                {
                    if (gruppe.Reihenfolge >= posi && gruppe.Reihenfolge < Gruppe.Reihenfolge)
                    {
                        gruppe.Reihenfolge += 1;
                    }
                }
                Gruppe.Reihenfolge = posi;
                OrderChanged();
            }
            else if (Gruppe.Reihenfolge < TargetGruppe.Reihenfolge)
            {
                // Moving back. Example: A1 B2 C3 with A moved onto C gives B→1, C→2, A→3.
                int posi = TargetGruppe.Reihenfolge;

                foreach (BerichtsmodulGruppe gruppe in _Modulgruppen)
                {
                    if (gruppe.Reihenfolge <= posi && gruppe.Reihenfolge > Gruppe.Reihenfolge)
                    {
                        gruppe.Reihenfolge -= 1;
                    }
                }
                Gruppe.Reihenfolge = posi;
                OrderChanged();
            }
        }

        /// <summary>
        /// Removes Gruppe and moves every later group down by one so no gap is left. Example:
        /// removing 2 from 1,2,3 leaves 1,2.
        /// </summary>
        public void Remove(BerichtsmodulGruppe Gruppe)
        {
            _Modulgruppen.Remove(Gruppe);

            foreach (BerichtsmodulGruppe gruppe in _Modulgruppen)
            {
                if (gruppe.Reihenfolge > Gruppe.Reihenfolge)
                {
                    gruppe.Reihenfolge -= 1;
                }
            }
            OrderChanged();
        }

        /// <summary>
        /// kein Undo!
        /// </summary>
        public void Clear()
        {
            // Only the module structure and the filters are reset. Bericht, the dates and Profil
            // stay as they were.
            _Globalfilter.Clear();
            _Modulgruppen.Clear();
            OrderChanged();
        }

        public void OrderChanged()
        {
            Changed("Modulgruppen");
        }

        /// <summary>
        /// A descriptor is always offered unless it is marked Singelton. A Singelton descriptor is
        /// offered only while no group has a child whose exact runtime type equals Modultype, so
        /// subclasses do not count.
        /// </summary>
        public IEnumerable<ModulDescriptor> GetPossibleModules
        {
            get
            {
                return _PossibleModules.
                    Where(p => 
                    !p.Singelton || 
                        !_Modulgruppen
                            .Where(g => g.Children.Where(m => 
                                m.GetType() == p.Modultype).Any()).Any()
                    ).ToList();
            }
        }

        /// <summary>
        /// Adds nothing itself. For a Singelton descriptor it tells every group to re-read
        /// GetPossibleModules, so that type drops out of their choices.
        /// </summary>
        public void ModulAdd(ModulDescriptor Descriptor)
        {
            if (Descriptor.Singelton)
            {
                foreach (BerichtsmodulGruppe gruppe in _Modulgruppen)
                {
                    gruppe.Changed("GetPossibleModules");
                }
            }
        }

        /// <summary>
        /// One entry of the module catalogue: display name, the class to create, and whether only
        /// one instance may exist in a report.
        /// </summary>
        public class ModulDescriptor
        {
            public int ModuleID;
            public String Bezeichnung { get; set; }
            public Type Modultype { get; set; }
            public bool Singelton { get; set; }
        }

        /// <summary>
        /// The catalogue that GetPossibleModules filters. The first entry, which has no ModuleID,
        /// creates a nested BerichtsmodulGruppe as a new section rather than a content module.
        /// </summary>
        internal static IEnumerable<ModulDescriptor> _PossibleModules = [new ModulDescriptor(){
        Bezeichnung="Neuer Gliederungsabschnitt",
        Modultype=typeof(BerichtsmodulGruppe),
        Singelton=false},
            
new ModulDescriptor(){
        ModuleID=11,
        Bezeichnung="Ablaufplanung",
        Modultype=typeof(BerichtMassnahmeplanungModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=23,
        Bezeichnung="Aktuelle Zielvereinbarung",
        Modultype=typeof(BerichtZielvereinbarungModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=16,
        Bezeichnung="Ausbildungsdokumentation",
        Modultype=typeof(BerichtAusbildungsdokuModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=3,
        Bezeichnung="Bausteine und Abschnitte",
        Modultype=typeof(BerichtBausteineModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=27,
        Bezeichnung="Durchgeführte Unterrichte",
        Modultype=typeof(BerichtUnterrichteModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=5,
        Bezeichnung="Feinziele",
        Modultype=typeof(BerichtFeinzieleModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=21,
        Bezeichnung="Freitext",
        Modultype=typeof(BerichtTextModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=28,
        Bezeichnung="Geplante Unterrichte",
        Modultype=typeof(BerichtGeplanteUnterrichteModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=17,
        Bezeichnung="Gesprächsnotizen",
        Modultype=typeof(BerichtGespraechsnotizenModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=8,
        Bezeichnung="Hauptschulabschluss",
        Modultype=typeof(BerichtHauptschulabschlussModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=24,
        Bezeichnung="Kompetenzfeststellung",
        Modultype=typeof(BerichtKompetenzfeststellungModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=9,
        Bezeichnung="Maßnahmeergebnis",
        Modultype=typeof(BerichtMassnahmeergebnisModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=2,
        Bezeichnung="Maßnahmestufen/-abschnitte",
        Modultype=typeof(BerichtMassnahmeabschnitteModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=18,
        Bezeichnung="Notizen",
        Modultype=typeof(BerichtNotizenModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=6,
        Bezeichnung="Praktische Tätigkeiten",
        Modultype=typeof(BerichtTaetigkeitenModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=25,
        Bezeichnung="Praktische Tätigkeit (aktuell)",
        Modultype=typeof(BerichtAktuelleTaetigkeitModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=13,
        Bezeichnung="Prüfungsergebnisse",
        Modultype=typeof(BerichtPruefungsergebnisseModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=19,
        Bezeichnung="Psychologische Betreuung",
        Modultype=typeof(BerichtPsychologischeEintraegeModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=7,
        Bezeichnung="Qualifizierungsziel",
        Modultype=typeof(BerichtMassnahmezielModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=4,
        Bezeichnung="Sozialanalyse",
        Modultype=typeof(BerichtSozialanalyseModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=15,
        Bezeichnung="Sozialpädagogische Betreuung",
        Modultype=typeof(BerichtSozPaedBetreuungModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=1,
        Bezeichnung="Teilnehmerstammdaten",
        Modultype=typeof(BerichtStammdatenModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=12,
        Bezeichnung="Testergebnisse",
        Modultype=typeof(BerichtTestergebnisseModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=20,
        Bezeichnung="Therapeutische Betreuung",
        Modultype=typeof(BerichtTherapeutischeEintraegeModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=22,
        Bezeichnung="Unterschriften",
        Modultype=typeof(BerichtUnterschriftModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=14,
        Bezeichnung="Verlaufs- und Erfolgskontrolle",
        Modultype=typeof(BerichtVerlaufskontrolleModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=10,
        Bezeichnung="Vermittlungsergebnis",
        Modultype=typeof(BerichtVermittlungsergebnisModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=26,
        Bezeichnung="Zeugnisse",
        Modultype=typeof(BerichtZeugnisseModule),
        Singelton=false},new ModulDescriptor(){
        ModuleID=29,
        Bezeichnung="Zielvereinbarungen",
        Modultype=typeof(BerichtZielvereinbarungenModule),
        Singelton=false}
        ];
        /// <summary>
        /// A filter's index in this list is the type code written into the serialized string.
        /// Appending keeps stored profiles readable, but reordering or inserting would map stored
        /// codes to the wrong types.
        /// </summary>
        internal static List<Type> _PossibleGlobalFilter = [
            typeof(GlobalModulAuswahlFilter),
            typeof(GlobalModulZeitraumFilter),
            typeof(GlobalModulMarkierungsFilter),
            typeof(GlobalModulTextFilter),
            typeof(GlobalModulTextAuswahlFilter)];

        /// <summary>
        /// Single raise point for PropertyChanged. Every notification in the class goes through
        /// here with the property name as a string.
        /// </summary>
        public void Changed(string Propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
        }

        /// <summary>
        /// Format: for each global filter, the type index, then 0x1F, then the filter's own data;
        /// then one 0x1E; then each group's serialized text in order. Example: one filter of type
        /// index 1 followed by two groups gives "1\x1F…\x1E" plus both groups' texts.
        /// </summary>
        public string SerializedModules
        {
            get
            {
                using var _ = berichtLock.EnterScope();
                var result = "";
                // Reading Globalfilter here rebuilds the filters first, so only filters that some
                // module still uses are written.
                foreach (var filter in Globalfilter)
                {
                    result += _PossibleGlobalFilter.IndexOf(filter.GetType()) + "\x1F" + filter.Serialize(this);
                }
                result += "\x1E";
                foreach (var gruppe in Modulgruppen.OrderBy(x => x.Reihenfolge))
                {
                    result += gruppe.SerializeGroup();
                }
                return result;
            }
            // Appends to the groups and filters already present and does not clear them first.
            // Profil calls Clear before it sets this. A value without 0x1E changes nothing.
            set
            {
                using var _ = berichtLock.EnterScope();
                try
                {
                    var pos = value.IndexOf('\x1E');
                    if (pos >= 0)
                    {
                        // Keeps Globalfilter reads from pruning or re-linking while filters and
                        // groups are half loaded. It is reset both after success and in the catch
                        // block.
                        SerializingModules = true;
                        var gf = value.Substring(0, pos);
                        value = value.Substring(pos + 1);
                        while (gf.Length > 0)
                        {
                            pos = gf.IndexOf('\x1F');
                            // The type code is the text before the next 0x1F. A non-numeric code
                            // throws, and the catch block reports the error.
                            var num = int.Parse(gf.Substring(0, pos));
                            gf = gf.Substring(pos + 1);
                            if (_PossibleGlobalFilter.Count > num)
                            {
                                var gftype = _PossibleGlobalFilter[num];
                                
                                // Every filter type is created through its parameterless
                                // constructor. The two types below need context from this object
                                // before DeSerialize runs.
                                var filter = (GlobalModulFilter)Activator.CreateInstance(gftype);
                                if (gftype == typeof(GlobalModulZeitraumFilter))
                                {
                                    ((GlobalModulZeitraumFilter)filter).Bericht = this;
                                }
                                else if (gftype == typeof(GlobalModulMarkierungsFilter))
                                {
                                    ((GlobalModulMarkierungsFilter)filter)._AvailableTags = AvailableTags;
                                }
                                // The filter reads its own data from the start of gf and returns
                                // the rest by ref. The loop then goes on with the next filter.
                                filter.DeSerialize(ref gf, this);
                                if (!_Globalfilter.ContainsKey(gftype))
                                {
                                    _Globalfilter.Add(gftype, new());
                                }
                                // When two stored filters have the same type and Bezeichnung, the
                                // first one is kept and the later one is dropped.
                                if (!_Globalfilter[gftype].ContainsKey(filter.Bezeichnung))
                                {
                                    _Globalfilter[gftype].Add(filter.Bezeichnung, filter);
                                }
                            }
                            else
                            {
                                Msg.Show("Berichtsprofil", "Falsche Version", "Das Profil benutzt einen" +
                                    " Gobalenfilter der von dieser Priletra-Version nicht unterstützt wird. " +
                                    "Der Filter wird ignoriert, Speichern sie keine Änderungen an dieses Profil!",
                                    MsgButtons.OK, MsgIcons.Error, MsgResult.None, null);
                                // An unknown type cannot parse its own data. The code skips to
                                // just after the second 0x1C, treating that as the end of the
                                // filter's data, so the next filter can still be read.
                                pos = gf.IndexOf('\x1C');
                                if (pos >= 0)
                                {
                                    pos = gf.IndexOf('\x1C', pos + 1);
                                    gf = gf.Substring(pos + 1);
                                }
                            }
                        }
                        // Each group removes its own text from value by ref until nothing is left.
                        // Add then sets Reihenfolge to the list count, so the counter here serves
                        // only as the starting value.
                        int reihenfolge = 1;
                        while (value.Length > 0)
                        {
                            BerichtsmodulGruppe gruppe = new(this) { Reihenfolge = reihenfolge };
                            reihenfolge++;
                            gruppe.DeSerializeGroup(ref value);
                            Add(gruppe);
                        }
                        SerializingModules = false;

                    }
                }
                catch (Exception ex)
                {
                    Msg.Show("Berichtsprofil", "Fehler beim öffnen des Profils",
                        "Fehler beim Laden des Profils. Beim Laden des gewählten Profils ist ein Fehler aufgetreten. Das Problem kann entstehen, wenn das Profil mit einer neueren Version von Priletra.life erstellt wurde. Entnehmen Sie detaillierte Angaben der Fehleranalyse.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
                    SerializingModules = false;
                }
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal int TvID;
        internal int[] TvIDs;

        /// <summary>
        /// True only while the SerializedModules setter is parsing. It switches Globalfilter into a
        /// plain read without rebuilding.
        /// </summary>
        private bool SerializingModules = false;
        public CategoryDisplayViewModel[] AvailableTags { get; set; }
        /// <summary>
        /// A new report starts with one empty group at order 1, so group operations always have a
        /// group to work on.
        /// </summary>
        public BerichtObject()
        {
            Add(new BerichtsmodulGruppe(this));
        }
    }
}
