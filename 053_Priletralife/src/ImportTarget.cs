/*
 * Holds one import target: an entity type picked by reflection from the data assembly, the source
 * columns that act as its primary key, and per-property mappings from source data. A delayed check
 * counts the source rows for the current key set and whether any key repeats. CreateObjects builds
 * one entity per source row, adds it to the matching DbSet and indexes it by key values.
 * FillRelations then links entities across targets through shared key columns, so CreateObjects
 * must have run on every target first. Save/ContinueSave and Load/ContinueLoad write and read this
 * setup as text split by characters 29 and 30.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Priletra.life.data;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life
{
    public class ImportTarget : ViewModelBase
    {
        /// <summary>
        /// Static and shared by all instances: for each "FullTypeName.Property" it records the
        /// longest string that SetProperties has assigned. Nothing in this class clears it, so it
        /// keeps growing across imports.
        /// </summary>
        public static Dictionary<string, int> strDict = new Dictionary<string, int>();
        /// <summary>
        /// Static set of every distinct DateTime value that SetProperties assigned from converted
        /// source data.
        /// </summary>
        public static HashSet<DateTime> dateDict = new HashSet<DateTime>();
        /// <summary>
        /// Starts as a fresh GUID string for each instance. Load replaces it with the saved value,
        /// and it is the first field written by Save.
        /// </summary>
        internal string internBezeichnung;
        /// <summary>
        /// alternativer Name für die Auswahl
        /// </summary>
        private string _Bezeichnung;
        public string Bezeichnung
        {
            get { return _Bezeichnung; }
            set
            {
                _Bezeichnung = value;
                Changed(nameof(Bezeichnung));
            }
        }
        public ObservableCollection<ImportTargetPrimarykey> PrimKeys { get; set; } = new ObservableCollection<ImportTargetPrimarykey>();

        /// <summary>
        /// Wires up the command and the delayed duplicate check. The check's work function returns
        /// the row count and a duplicate flag, or null when ReCheck is set. Its completion handler
        /// restarts the check with Start(0) whenever ReCheck is set, and otherwise copies the
        /// results into Count and HasDouble.
        /// </summary>
        internal ImportTarget(ImportViewModel parent)
        {
            AddPrimKey = new Raldero.Components.Commands.RelayCommand(AddPrimKeyExecute, AddPrimKeyCanExecute);
            CheckForDoubles = new Raldero.Components.Threading.DelayedDispatcherSubTask<Tuple<int, bool>>(() =>
            {
                // ReCheck is tested before the lock, inside it, and again after the possibly slow
                // count. This lets a pending re-check abort the work early. Every abort path falls
                // through to set ReCheck and return null.
                if (!ReCheck)
                {
                    using (ReCheckSync.EnterScope())
                    {
                        if (!ReCheck)
                        {
                            var Count = this.Parent.Source.GetCount(PrimKeys);
                            if (!ReCheck)
                            {
                                // HasDouble is only queried when rows exist. For example, a count
                                // of 0 yields (0, false) without calling Source.HasDouble.
                                var HasDouble = Count > 0 && this.Parent.Source.HasDouble(PrimKeys);
                                return new Tuple<int, bool>(Count, HasDouble);
                            }
                        }
                    }
                }
                this.ReCheck = true;
                return null;
            }, (x, ex) =>
            {
                // Runs under the same lock as the work function. A pending re-check leaves Count
                // and HasDouble untouched and starts again. A failed run (ex not null) also leaves
                // them unchanged.
                using (this.ReCheckSync.EnterScope())
                {
                    if (ReCheck)
                    {
                        CheckForDoubles.Start(0);
                        return;
                    }
                    if (ex == null)
                    {
                        Count = x.Item1;
                        HasDouble = x.Item2;
                    }
                }
            }, 250);
            Parent = parent;
            internBezeichnung = Guid.NewGuid().ToString();
        }
        internal ImportViewModel Parent;
        /// <summary>
        /// die Zieltabelle
        /// </summary>
        private Type _Typ;
        public Type Typ
        {
            get { return _Typ; }
            set
            {
                // Decides whether Bezeichnung was entered by hand rather than copied from the
                // current type's name. Example: Typ A, no SubTyp, Bezeichnung "A" gives false, so
                // switching to type B renames the target to "B". A Bezeichnung of "Custom" gives
                // true and is kept.
                var HasBezeichnungOwnValue = Typ == null ? !string.IsNullOrWhiteSpace(Bezeichnung) : SubTyp == null ? Typ.Name != Bezeichnung : SubTyp.Name != Bezeichnung;
                _Typ = value;
                // Changing the type drops the cached subtype list, the chosen subtype and the
                // cached property list, since all depend on the old type.
                _SubTypes = null;
                _TargetProperties = null;
                // This goes through the SubTyp setter, which reads the new _Typ. With a null value
                // that setter never renames, and it raises no change notification of its own.
                SubTyp = null;
                Changed(nameof(Typ));
                Changed(nameof(SubTypes));
                Changed(nameof(HasSubTypes));
                Changed(nameof(TargetProperties));
                // Uses the flag computed before _Typ changed. Clearing Typ (value null) therefore
                // never touches Bezeichnung.
                if (!HasBezeichnungOwnValue && value != null)
                {
                    Bezeichnung = Typ.Name;
                }
            }
        }
        /// <summary>
        /// Zieltabelle  (Unterklasse)
        /// </summary>
        private Type _SubTyp;
        public Type SubTyp
        {
            get { return _SubTyp; }
            set
            {
                // Same rule as in the Typ setter, compared against the subtype's name once one is
                // set. The cached TargetProperties is reset only by the Typ setter. So the list
                // built for the first chosen subtype stays until Typ changes.
                var HasBezeichnungOwnValue = Typ == null ? !string.IsNullOrWhiteSpace(Bezeichnung) : SubTyp == null ? Typ.Name != Bezeichnung : SubTyp.Name != Bezeichnung;
                _SubTyp = value;

                if (!HasBezeichnungOwnValue && value != null)
                {
                    Bezeichnung = SubTyp.Name;
                }
            }
        }

        public IEnumerable<Type> Types
        {
            get
            {
                // Only direct subclasses of CommonEntityBase in its assembly count. The assembly
                // is scanned again on every get.
                return typeof(CommonEntityBase).Assembly.GetTypes().Where(x => x.BaseType == typeof(CommonEntityBase));
            }
        }

        private IEnumerable<Type> _SubTypes;

        public IEnumerable<Type> SubTypes
        {
            get
            {
                if (_SubTypes == null)
                {
                    if (Typ == null)
                    {
                        _SubTypes = Array.Empty<Type>();
                    }
                    else
                    {
                        // GetTypes runs once here, but the Where filter is lazy and reads Typ each
                        // time the sequence is enumerated. The Typ setter drops this cache, so the
                        // two stay consistent.
                        _SubTypes = typeof(CommonEntityBase).Assembly.GetTypes().Where(x => x.BaseType == Typ);
                    }
                }
                return _SubTypes;
            }
        }

        public bool HasSubTypes { get { return SubTypes.Any(); } }

        public Raldero.Components.Commands.RelayCommand AddPrimKey { get; set; }
        private readonly System.Threading.Lock ReCheckSync = new System.Threading.Lock();
        /// <summary>
        /// The parameter is the source column chosen as a new key; AddPrimKeyCanExecute guarantees
        /// the cast. Every existing key is told that OtherKeys changed, because the set of other
        /// keys changed for all of them. Then Tables is refreshed and the row/duplicate check is
        /// started again.
        /// </summary>
        private void AddPrimKeyExecute(object parameter)
        {
            PrimKeys.Add(new ImportTargetPrimarykey(this, (ImportColumnViewModel)parameter));
            foreach (var item in PrimKeys)
            {
                item.Changed(nameof(ImportTargetPrimarykey.OtherKeys));
            }
            Changed(nameof(Tables));
            CheckDoubles();
        }

        private bool AddPrimKeyCanExecute(object parameter)
        {
            // Rejects null, anything that is not an ImportColumnViewModel, and a column already
            // used as a key. The same column therefore never appears twice in PrimKeys.
            return parameter != null && parameter is ImportColumnViewModel && !PrimKeys.Any(x => x.Column == parameter);
        }

        public IEnumerable<ImportTableViewModel> Tables
        {
            get
            {
                // Gives the distinct source tables that the key columns come from, as a fresh
                // array on each get.
                return PrimKeys.Select(x => x.Column.ParentTable).Distinct().ToArray();
            }
        }
        /// <summary>
        /// Lets other code request the count and duplicate check after key changes. Runs arriving
        /// in quick succession are handled by the delayed task.
        /// </summary>
        internal void CheckDoubles()
        {
            CheckForDoubles.Start();
        }

        /// <summary>
        /// Summe der Zeile zum Anzeigen auf der Oberfläche 
        /// </summary>
        private int _Count;
        public int Count
        {
            get { return _Count; }
            set
            {
                _Count = value;
                Changed(nameof(Count));
            }
        }

        /// <summary>
        /// Ist der Schlüssel Doppelt vevergeben
        /// </summary>
        private bool _HasDouble;
        public bool HasDouble
        {
            get { return _HasDouble; }
            set
            {
                _HasDouble = value;
                Changed(nameof(HasDouble));
            }
        }
        /// <summary>
        /// ob der Check wiederholt geprüft werden muss,
        /// da neue primkeys aber schon checks ausgelöst worden sind
        /// </summary>
        private bool ReCheck = false;
        /// <summary>
        /// Prüft bei Verändrung an den Primary Keys die Anzahl an Datensatz und ob verschiedene Datensätze denselben Primärschlüssel aufweisen.
        /// </summary>
        private readonly Raldero.Components.Threading.DelayedDispatcherSubTask<Tuple<int, bool>> CheckForDoubles;
        #region Daten

        /// <summary>
        /// The rows fetched by the last CreateObjects call, each mapping a source column to its
        /// value. When there are no keys, it holds a single null entry instead.
        /// </summary>
        private readonly List<Dictionary<ImportColumnViewModel, object>> Data = new List<Dictionary<ImportColumnViewModel, object>>();

        /// <summary>
        /// For each key column, maps the string form of a value to the entities created with that
        /// value. FillRelations on other targets reads this index.
        /// </summary>
        private readonly Dictionary<ImportColumnViewModel, Dictionary<string, List<CommonEntityBase>>> Objects = new Dictionary<ImportColumnViewModel, Dictionary<string, List<CommonEntityBase>>>();
        /// <summary>
        /// Each created entity together with its key values as strings. Unlike Objects, this keeps
        /// real nulls.
        /// </summary>
        private readonly List<DataObject> ObjectsList = new List<DataObject>();
        private class DataObject
        {
            public CommonEntityBase Eintity;
            public Dictionary<ImportColumnViewModel, string> columns = new Dictionary<ImportColumnViewModel, string>();
        }

        private IEnumerable<ImportTargetProperty> _TargetProperties;
        /// <summary>
        /// Reflects the public properties of typ and skips any named "ID" in any letter case. Value
        /// types and strings become simple properties, and only Nullable&lt;T&gt; is marked
        /// nullable. Subclasses of CommonValueTypeBase become groups whose Properties are collected
        /// recursively. Entity references become non-nullable properties, which FillRelations fills
        /// later. All other property types are left out.
        /// </summary>
        public IEnumerable<ImportTargetProperty> GetPropertys(Type typ, string group = null)
        {
            var Result = new List<ImportTargetProperty>();
            foreach (var prop in typ.GetProperties())
            {
                if (prop.Name.ToUpper() == "ID")
                {
                    continue;
                }
                if (prop.PropertyType.IsValueType || prop.PropertyType == typeof(string))
                {
                    Result.Add(new ImportTargetProperty(this, prop) { IsNullable = (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>)) });
                }
                else if (prop.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)))
                {
                    Result.Add(new ImportTargetPropertyGroup(this, prop) { Properties = GetPropertys(prop.PropertyType) });
                }
                else if (prop.PropertyType.IsSubclassOf(typeof(CommonEntityBase)))
                {
                    Result.Add(new ImportTargetProperty(this, prop) { IsNullable = false });
                }
            }
            return Result;
        }
        /// <summary>
        /// Fills Entry from one source row. A group gets a new instance of its value type, which is
        /// filled recursively from the same row and then assigned. A simple property uses only its
        /// first mapping, and a property without a mapping is skipped.
        /// </summary>
        private void SetProperties(object Entry, IEnumerable<ImportTargetProperty> Targets, Dictionary<ImportColumnViewModel, object> data)
        {
            foreach (var item in Targets)
            {
                if (item is ImportTargetPropertyGroup gr)
                {
                    var NewValue = (CommonValueTypeBase)Activator.CreateInstance(item.PropertyInfo.PropertyType);
                    SetProperties(NewValue, gr.Properties, data);
                    item.PropertyInfo.SetValue(Entry, NewValue);
                    continue;
                }
                var Zuordnung = item.Zuordnungen.FirstOrDefault();
                if (Zuordnung == null)
                {
                    continue;
                }
                var Value = Zuordnung.GetValue(data);
                // A list of strings is reduced to its first element, so an empty list becomes
                // null.
                if (Value is IEnumerable<string>)
                {
                    Value = ((IEnumerable<string>)Value).FirstOrDefault();
                }
                // With no value, DateTime properties get the current time, Teilnahmeverlauf.Status
                // gets 1, and every other property keeps its default.
                if (Value == null)
                {
                    if (item.PropertyInfo.PropertyType == typeof(DateTime))
                    {
                        item.PropertyInfo.SetValue(Entry, DateTime.Now);
                    }
                    else if ((((item.parent.SubTyp == null ? item.parent.Typ.FullName : item.parent.SubTyp.FullName) + "." + item.PropertyInfo.Name) == "Priletra.life.data.EntityClasses.Teilnahmeverlauf.Status"))
                    {
                        item.PropertyInfo.SetValue(Entry, 1);
                    }
                    continue;
                }
                // item.parent is the ImportTarget even for members of a group, so a group member
                // is recorded as "FullTypeName.Member" without a group prefix.
                var PropName = (item.parent.SubTyp == null ? item.parent.Typ.FullName : item.parent.SubTyp.FullName) + "." + item.PropertyInfo.Name;
                var Converted = Zuordnung.ConvertValue(Value);
                if (Converted is string)
                {
                    // Two specific string properties are shortened with TrimString, to limits of
                    // 20 and 200 characters.
                    if (PropName == "Priletra.life.data.EntityClasses.PersonenAdressen.Postfach" && Converted.ToString().Length > 20)
                    {
                        Converted = Converted?.ToString().TrimString(20);
                    }
                    else if (PropName == "Priletra.life.data.EntityClasses.BerufsdatenWerdegang.Tätigkeit" && Converted != null && Converted.ToString().Length > 200)
                    {
                        Converted = Converted.ToString().TrimString(200);
                    }
                    // Keeps the longest length seen. For example, "abc" and then "abcdef" for the
                    // same PropName leave 6 in strDict.
                    var length = Converted.ToString().Length;
                    if (!strDict.ContainsKey(PropName))
                    {
                        strDict.Add(PropName, length);
                    }
                    else if (strDict[PropName] < length)
                    {
                        strDict[PropName] = length;
                    }
                }
                else if (item.PropertyInfo.PropertyType == typeof(DateTime))
                {
                    // Reached only for DateTime properties whose converted value is not a string,
                    // so the cast reads the converted date.
                    if (!dateDict.Contains((DateTime)Converted))
                    {
                        dateDict.Add((DateTime)Converted);
                    }
                }
                item.PropertyInfo.SetValue(Entry, Converted);
            }
        }
        public IEnumerable<ImportTargetProperty> TargetProperties
        {
            get
            {
                // The list is built once, and only when a type is chosen and, if subtypes exist,
                // one of them is picked. Until then this returns null. A later change of Typ
                // resets the cache.
                if (_TargetProperties == null && Typ != null)
                {
                    if (!HasSubTypes || SubTyp != null)
                    {
                        if (SubTyp != null)
                        {
                            _TargetProperties = GetPropertys(SubTyp);
                        }
                        else
                        {
                            _TargetProperties = GetPropertys(Typ);
                        }
                    }
                }
                return _TargetProperties;
            }
        }
        /// <summary>
        /// This non-generic base lets CreateObjects pick a DbSet&lt;T&gt; at run time through
        /// MakeGenericType without knowing T at compile time.
        /// </summary>
        private abstract class CreateObjectSet
        {
            public abstract void AddToObjectSet(QlDataContext db, CommonEntityBase newobject);
        }
        private class CreateObjectSet<T> : CreateObjectSet where T : CommonEntityBase
        {
            public override void AddToObjectSet(QlDataContext db, CommonEntityBase newobject)
            {
                // Finds the single context property whose type is exactly DbSet<T>. Single throws
                // if there is none or more than one.
                var property = db.GetType().GetProperties().Single(x => x.PropertyType == typeof(DbSet<T>));
                var dbset = (DbSet<T>)property.GetValue(db);
                dbset.Add((T)newobject);
            }
        }
        /// <summary>
        /// Clears the previous run, fetches the source rows, and for each row creates an instance
        /// of SubTyp (or Typ when there is no subtype). It fills the instance, adds it to the
        /// context and indexes it by key values for FillRelations. TargetProperties must already be
        /// built.
        /// </summary>
        public void CreateObjects(Priletra.life.data.QlDataContext db)
        {
            var Target = this.Typ;
            if (SubTyp != null)
            {
                Target = SubTyp;
            }
            var PrimaryFields = PrimKeys.Select(x => x.Column).ToArray();
            // Source columns used by source-data mappings that are not key columns, distinct and
            // non-null. They are fetched together with the key columns.
            var OtherPrimary = this.TargetProperties.SelectMany(x => x.Zuordnungen).SelectMany(x => x.Zuordnungstypen).OfType<ImportZuordnungSourceDataTyp>().Select(x => x.Column).Distinct().Where(x => x != null && !PrimaryFields.Contains(x)).ToArray();
            Data.Clear();
            Objects.Clear();
            ObjectsList.Clear();

            // Without keys, the single null row yields exactly one entity. Mappings that need
            // source columns are refused there by the exception.
            if (PrimaryFields.Any())
            {
                Data.AddRange(this.Parent.Source.GetData(PrimKeys, OtherPrimary));
            }
            else
            {
                if (OtherPrimary.Any())
                {
                    throw new Exception("Dies sollte sobald der Bereich Fertig ist nicht mehr möglich sein.");
                }
                Data.Add(null);
            }

            foreach (var item in Data)
            {
                var newObject = (CommonEntityBase)Activator.CreateInstance(Target);
                SetProperties(newObject, this.TargetProperties, item);

                // The generic argument is Typ, not SubTyp, so a subtype instance is added to the
                // DbSet of its base type.
                var csoType = typeof(CreateObjectSet<>).MakeGenericType(this.Typ);
                var cso = (CreateObjectSet)Activator.CreateInstance(csoType);
                cso.AddToObjectSet(db, newObject);

                var dict = new Dictionary<ImportColumnViewModel, string>();
                foreach (var key in PrimaryFields)
                {

                    if (!Objects.ContainsKey(key))
                    {
                        Objects.Add(key, new Dictionary<string, List<CommonEntityBase>>());
                    }
                    // A null value is stored under a one-character string made of char 30 so it
                    // can serve as a dictionary key. FillRelations converts source values the same
                    // way before looking them up.
                    var val = item[key] == null ? ((char)30).ToString() : item[key].ToString();
                    if (!Objects[key].ContainsKey(val))
                    {
                        Objects[key].Add(val, new List<CommonEntityBase>());
                    }
                    Objects[key][val].Add(newObject);
                    if (item[key] == null)
                    {
                        dict.Add(key, null);
                    }
                    else
                    {
                        dict.Add(key, item[key].ToString());
                    }
                }
                ObjectsList.Add(new DataObject() { Eintity = newObject, columns = dict });

            }
        }
        /// <summary>
        /// For each mapping of import type, finds the matching entity of the related target and
        /// assigns it to the mapped reference property of this target's entities. CreateObjects
        /// must have run on both targets, because Objects and ObjectsList are read.
        /// </summary>
        public void FillRelations()
        {
            var Relations = this.TargetProperties.SelectMany(x => x.Zuordnungen).Select(x => x.Zuordnungstyp).OfType<ImportZuordnungImportTyp>();
            foreach (var relation in Relations)
            {
                CommonEntityBase equalTarget = null;
                // The keys of the related target whose source column is also a key column of the
                // target that owns the mapped property.
                var equalPrims = relation.Target.PrimKeys.Where(x => relation.Parent.TargetProperty.parent.PrimKeys.Any(y => y.Column == x.Column)).ToArray();
                // With no shared keys, a related target that has keys throws. A related target
                // without keys created one entity from its null row, and every source entity links
                // to that entity.
                if (!equalPrims.Any())
                {
                    if (relation.Target.PrimKeys.Any())
                    {
                        throw new Exception("keine gemeinsammen Primärschlüssel zwischen den Zielen: " + relation.Parent.TargetProperty.parent.Bezeichnung + " & " + relation.Target.Bezeichnung);
                    }
                    equalTarget = relation.Target.ObjectsList.Select(x => x.Eintity).FirstOrDefault();
                }
                foreach (var source in relation.Parent.TargetProperty.parent.ObjectsList)
                {
                    CommonEntityBase target = null;
                    if (equalTarget == null)
                    {
                        IEnumerable<CommonEntityBase> equaltargets = null;
                        // Intersects the entities that match each shared key. Example: keys A and
                        // B, and a source with A="1", B="x". If Objects[A]["1"] = {e1, e2} and
                        // Objects[B]["x"] = {e2, e3}, the result is {e2}. A missing value gives an
                        // empty set and stops the loop.
                        foreach (var key in equalPrims)
                        {
                            var val = source.columns[key.Column] == null ? ((char)30).ToString() : source.columns[key.Column].ToString();
                            if (relation.Target.Objects.ContainsKey(key.Column) && relation.Target.Objects[key.Column].ContainsKey(val))
                            {
                                if (equaltargets == null)
                                {
                                    equaltargets = relation.Target.Objects[key.Column][val].ToArray();
                                }
                                else
                                {
                                    equaltargets = relation.Target.Objects[key.Column][val].Where(x => equaltargets.Contains(x)).ToArray();
                                }
                            }
                            else
                            {
                                equaltargets = Array.Empty<CommonEntityBase>();
                            }
                            if (!equaltargets.Any())
                            {
                                break;
                            }
                        }
                        // Only exactly one match creates a link. With zero or several matches the
                        // reference stays unset.
                        if (equaltargets.Count() == 1)
                        {
                            target = equaltargets.Single();
                        }
                    }
                    else
                    {
                        target = equalTarget;
                    }
                    if (target != null)
                    {
                        ImportTargetProperty tpro = relation.Parent.TargetProperty;
                        List<ImportTargetProperty> path = new List<ImportTargetProperty>();
                        // Builds the path from the top-level property down to the mapped one. It
                        // searches the top-level groups of TargetProperties for the group that
                        // contains the current property.
                        do
                        {
                            path.Insert(0, tpro);
                            tpro = TargetProperties.OfType<ImportTargetPropertyGroup>().FirstOrDefault(x => x.Properties.Any(y => y == tpro));
                        } while (tpro != null);
                        // Walks through the group values that SetProperties placed on the entity
                        // and sets the reference on the innermost object.
                        object LastInPath = source.Eintity;
                        foreach (var item in path)
                        {
                            if (item == relation.Parent.TargetProperty)
                            {
                                item.PropertyInfo.SetValue(LastInPath, target);
                            }
                            else
                            {
                                LastInPath = item.PropertyInfo.GetValue(LastInPath);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Save/Load

        /// <summary>
        /// Writes each key as "1" or "0" (nullable), its Name, separator 30, the NeedsSameValue
        /// key's name or nothing, and separator 30. The final separator is dropped. Example: K1
        /// nullable with no partner, and K2 with partner K1, gives "1K1" sep sep "0K2" sep "K1".
        /// </summary>
        private string SaveKeys()
        {
            var Result = "";
            foreach (var item in PrimKeys)
            {
                Result = Result + (item.IsNullable ? "1" : "0") + item.Name + (char)30 + (item.NeedsSameValue == null ? "" : item.NeedsSameValue.Name) + (char)30;
            }
            if (!string.IsNullOrWhiteSpace(Result))
            {
                return Result.Substring(0, Result.Length - 1);
            }
            return "";
        }

        /// <summary>
        /// Writes pairs of "Prefix+Name" and the property's own Save() output, separated by char
        /// 29, and skips unmapped properties. A group recurses with a "Group." prefix and then adds
        /// one separator. A group with no mapped members therefore leaves an empty field, which
        /// LoadProperty skips.
        /// </summary>
        private string SavePropertys(IEnumerable<ImportTargetProperty> properties, string Prefix = "")
        {
            var Result = "";
            foreach (var item in properties)
            {
                if (item is ImportTargetPropertyGroup gr)
                {
                    Result = Result + this.SavePropertys(gr.Properties, Prefix + item.PropertyInfo.Name + ".") + (char)29;
                    continue;
                }
                if (!item.Zuordnungen.Any())
                {
                    continue;
                }
                Result = Result + Prefix + item.PropertyInfo.Name + (char)29;
                Result = Result + item.Save() + (char)29;
            }
            if (!string.IsNullOrWhiteSpace(Result))
            {
                return Result.Substring(0, Result.Length - 1);
            }
            return "";
        }
        /// <summary>
        /// Four fields separated by char 29: internal name, Bezeichnung, Typ full name and SubTyp
        /// full name, with an empty string for each null. Load reads them in this order.
        /// </summary>
        internal string Save()
        {
            return (internBezeichnung == null ? "" : internBezeichnung) + (char)29 + (Bezeichnung == null ? "" : Bezeichnung) + (char)29 + (Typ == null ? "" : Typ.FullName) + (char)29 + (SubTyp == null ? "" : SubTyp.FullName);
        }
        /// <summary>
        /// The key section uses only char 30, so the first char 29 separates keys from property
        /// mappings. TargetProperties must be non-null, which means a type, and a subtype where
        /// needed, has been chosen.
        /// </summary>
        internal string ContinueSave()
        {
            return this.SaveKeys() + (char)29 + SavePropertys(TargetProperties);
        }
        /// <summary>
        /// Consumes name/data pairs. A blank name, as left by a group, is skipped by one separator.
        /// A dotted name is resolved step by step through the groups, and an unknown name is
        /// ignored. The string then advances past both fields and their two separators.
        /// </summary>
        private void LoadProperty(string loadString)
        {
            while (!string.IsNullOrWhiteSpace(loadString))
            {
                var newData = loadString.Split((char)29);
                if (string.IsNullOrWhiteSpace(newData[0]))
                {
                    var pos = loadString.IndexOf((char)29);
                    if (pos < 0)
                    {
                        break;
                    }
                    loadString = loadString.Substring(pos + 1);
                    continue;
                }
                var PropNames = newData[0].Split('.');
                ImportTargetProperty targetPropertry = null;
                foreach (var PropName in PropNames)
                {
                    if (targetPropertry == null)
                    {
                        targetPropertry = TargetProperties.FirstOrDefault(x => x.PropertyInfo.Name == PropName);
                    }
                    else
                    {
                        targetPropertry = ((ImportTargetPropertyGroup)targetPropertry).Properties.FirstOrDefault(x => x.PropertyInfo.Name == PropName);
                    }
                    if (targetPropertry == null)
                    {
                        break;
                    }
                }
                if (targetPropertry != null && !(targetPropertry is ImportTargetPropertyGroup))
                {
                    targetPropertry.Load(newData[1]);
                }

                // Two or fewer fields mean the current pair was the last one.
                if (newData.Length <= 2)
                {
                    break;
                }
                loadString = loadString.Substring(newData[0].Length + newData[1].Length + 2);
            }
        }
        /// <summary>
        /// data must contain char 29, since a missing separator would make Substring fail. The key
        /// section is parsed first. Each saved name is split at '.' into a table and a column,
        /// which are matched by trimmed, case-insensitive name against Parent.Source. Keys whose
        /// column is no longer found are dropped.
        /// </summary>
        public void ContinueLoad(string data)
        {
            var pos = data.IndexOf((char)29);
            var PrimKeydata = data.Substring(0, pos);
            var SameValueList = new List<Tuple<ImportTargetPrimarykey, string>>();
            while (!string.IsNullOrWhiteSpace(PrimKeydata))
            {
                int SepPos = PrimKeydata.IndexOf((char)30);
                var nullable = PrimKeydata.StartsWith("1");
                // Tracing "1K1" sep sep "0K2" sep "K1": SepPos is 3 and gives key "K1", nullable.
                // The second separator sits at 4, so samekey is empty and parsing continues at
                // "0K2" sep "K1", which gives key "K2" with samekey "K1" and an empty rest.
                var key = PrimKeydata.Substring(1, SepPos - 1);
                SepPos++;
                int SepPos2 = PrimKeydata.IndexOf((char)30, SepPos);
                var samekey = SepPos >= PrimKeydata.Length ? "" : PrimKeydata.Substring(SepPos, SepPos2 < 0 ? PrimKeydata.Length - SepPos : SepPos2 - SepPos);

                var srcs = key.Split('.');
                var Column = Parent.Source.Tables.Where(x => x.TableName.ToLower().Trim() == srcs[0].ToLower().Trim()).SelectMany(x => x.Columns).FirstOrDefault(x => x.ColumnName.ToLower().Trim() == srcs[1].ToLower().Trim());
                if (Column != null)
                {
                    var Primkey = new ImportTargetPrimarykey(this, Column);
                    Primkey.IsNullable = nullable;
                    if (!string.IsNullOrWhiteSpace(samekey))
                    {
                        SameValueList.Add(new Tuple<ImportTargetPrimarykey, string>(Primkey, samekey));
                    }
                    this.PrimKeys.Add(Primkey);
                }
                PrimKeydata = SepPos2 < 0 ? "" : PrimKeydata.Substring(SepPos2 + 1);
            }
            // Partners are resolved only after all keys exist, because a key may name one that is
            // saved after it.
            foreach (var item in SameValueList)
            {
                item.Item1.NeedsSameValue = this.PrimKeys.FirstOrDefault(x => x.Name == item.Item2);
            }

            var propertys = data.Substring(pos + 1);
            this.LoadProperty(propertys);
        }
        /// <summary>
        /// Data needs at least four fields. Bezeichnung is set before Typ, so a non-blank saved
        /// name is kept, because the Typ setter sees it as entered by hand. A blank name is
        /// replaced by the type's name, and a name equal to Typ's name gives way to the subtype's
        /// name.
        /// </summary>
        internal static ImportTarget Load(string Data, ImportViewModel parent)
        {
            var Result = new ImportTarget(parent);
            var Split = Data.Split((char)29);
            Result.internBezeichnung = Split[0];
            Result.Bezeichnung = Split[1];
            if (!string.IsNullOrWhiteSpace(Split[2]))
            {
                Result.Typ = Result.Types.FirstOrDefault(x => x.FullName == Split[2]);
                if (Result.Typ != null&&!string.IsNullOrWhiteSpace(Split[3]))
                {
                    Result.SubTyp = Result.SubTypes.FirstOrDefault(x => x.FullName == Split[3]);
                }
            }
            return Result;
        }
        #endregion
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
