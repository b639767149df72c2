namespace Priletra.life
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.Enumerations;
    using Priletra.life.Identity;

    /// <summary>
    /// Chooses a kind of target data and one entry of it. The entry lists are cached per kind for
    /// the life of the object.
    /// </summary>
    public class ImportZuordnungTargetDataTyp : ImportZuordnungTyp
    {
        public override string Bezeichnung { get; set; } = "Eintrag aus Ziel";

        /// <summary>
        /// Filled lazily by the Entries getter, one list per kind. A list is never reloaded once
        /// added.
        /// </summary>
        private readonly Dictionary<TargetDataTypes, IEnumerable<ImportZuordnungTargetData>> TargetDict = new();

        public class ImportZuordnungTargetData
        {
            public string Bezeichnung { get; set; }
            public long ID {get;set;}
        }

        /// <summary>
        /// Save writes these values as integers (0, 1, 2), so their numbering must stay stable for
        /// saved mappings to load.
        /// </summary>
        public enum TargetDataTypes
        {
            [Description("Aktueller Mandant")]
            AktMandant = 0,

            [Description("Adressbuch wählen")]
            Adressbuch,

            [Description("Referenznummerart wählen")]
            Referenznummer
        }

        private TargetDataTypes _TargetDataTyp = TargetDataTypes.AktMandant;
        public TargetDataTypes TargetDataTyp
        {
            get => _TargetDataTyp;
            // Entries and DisplayText depend on the kind, so their change is raised here as well.
            set
            {
                _TargetDataTyp = value;
                Changed(nameof(TargetDataTyp));
                Changed(nameof(Entries));
                Changed(nameof(DisplayText));
            } 
        }

        private ImportZuordnungTargetData _Entry;

        /// <summary>
        /// For AktMandant a new single entry is built on every read and returned early, so it is
        /// never cached. The other kinds load their list once into TargetDict and then check the
        /// current Entry against it.
        /// </summary>
        public IEnumerable<ImportZuordnungTargetData> Entries
        {
            get
            {
                switch (TargetDataTyp)
                {
                    case TargetDataTypes.AktMandant:
                        // The getter has a side effect: each read replaces Entry and so raises
                        // Entry and DisplayText changes.
                        Entry = new()
                        {
                          Bezeichnung = "Aktueller Mandant",
                          ID = IdentityManager.ClientId
                        };
                        return [Entry];

                    case TargetDataTypes.Adressbuch:
                        if (!TargetDict.ContainsKey(TargetDataTypes.Adressbuch))
                        {
                            // The context is disposed at the end of this block. The [..] spread
                            // runs the query into a list before that happens.
                            using var db = ConnectionManager.NewDataContext(nameof(Entries), null);

                            // Keeps address books that are not deleted and that belong either to
                            // no client or to the current client.
                            TargetDict.Add(TargetDataTypes.Adressbuch, [.. from x in db.Kontaktefilter
                                                                           where x.TechDaten.Geloescht == false && (x.MandantID == null || x.MandantID.Value == IdentityManager.ClientId)
                                                                           select new ImportZuordnungTargetData()
                                                                           {
                                                                               Bezeichnung = x.Bezeichnung,
                                                                               ID = x.ID
                                                                           }]);
                        }

                        break;

                    case TargetDataTypes.Referenznummer:
                        if (!TargetDict.ContainsKey(TargetDataTypes.Referenznummer))
                        {
                            TargetDict.Add(TargetDataTypes.Referenznummer, [.. from x in Listings.ReferenzNrArten
                                                                               select new ImportZuordnungTargetData()
                                                                               {
                                                                                   // If Bezeichnung is "X" and IstAuftrag and IstPerson
                                                                                   // are set, this gives "X (Auftrag, Person)". TrimEnd
                                                                                   // strips trailing ',' and ' ' characters. With no
                                                                                   // flags set, the result is "X ()".
                                                                                   Bezeichnung = $"{x.Bezeichnung} ({(
                                                                                                    (x.IstAuftrag ? "Auftrag, " : "") +
                                                                                                    (x.IstFirma ? "Firma, " : "") +
                                                                                                    (x.IstPerson ? "Person, " : "") +
                                                                                                    (x.IstLehrplan ? "Lehrplan, " : "")).TrimEnd(", ".ToArray())})",
                                                                                   ID = x.ID
                                                                               }]);
                        }

                        break;

                }

                // ImportZuordnungTargetData does not override Equals, so Contains compares
                // references. An entry from another kind, or one built elsewhere, is cleared.
                if (Entry != null && !TargetDict[TargetDataTyp].Contains(Entry))
                {
                    Entry = null;
                }

                return TargetDict[TargetDataTyp];
            }
        }
        
        public ImportZuordnungTargetData Entry
        {
            get => _Entry;
            set
            {
                _Entry = value;
                Changed(nameof(Entry));
                Changed(nameof(DisplayText));
            }
        }

        public ImportZuordnungTargetDataTyp(ImportZuordnung parent) : base(parent)
        {
        }

        public string DisplayText
        {
            get
            {
                switch (TargetDataTyp)
                {
                    case TargetDataTypes.AktMandant:
                        return "Aktueller Mandant";
                    case TargetDataTypes.Adressbuch:
                        return "Adressbuch: " + (Entry == null ? "- Bitte auswählen -" : Entry.Bezeichnung);
                    case TargetDataTypes.Referenznummer:
                        return "Referenznummerart: " + (Entry == null ? "- Bitte auswählen -" : Entry.Bezeichnung);


                }

                // Reached only for integers cast to TargetDataTypes that have no named member.
                return "";
            }
        }

        public override void Load(string Loadstring)
        {
            var subarr = Loadstring.Split('\u001F');

            // Must run before Entries is read, since Entries answers for the current kind.
            TargetDataTyp = (TargetDataTypes)int.Parse(subarr[0]);

            if (string.IsNullOrWhiteSpace(subarr[1]))
            {
                // An empty id selects the first entry, or null if the list is empty. For
                // AktMandant, that is the entry the getter itself just assigned.
                Entry = Entries.FirstOrDefault();
            }
            else
            {
                // Parsed as int and compared with the long ID.
                var ID = int.Parse(subarr[1]);
                Entry = Entries.FirstOrDefault(x => x.ID == ID);
            }
        }

        public override string Save()
        {
            return $"T{(int)TargetDataTyp}\u001F{(Entry == null ? "" : Entry.ID.ToString())}";
        }
    }

    public abstract class ImportZuordnungTyp : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// The owning mapping. Subclasses reach the import's tables and targets through
        /// Parent.TargetProperty.
        /// </summary>
        public ImportZuordnung Parent;

        public abstract string Bezeichnung {get;set;}

        public abstract void Load(string Loadstring);

        public abstract string Save();

        public ImportZuordnungTyp(ImportZuordnung parent)
        {
            Parent = parent;
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    /// <summary>
    /// Non-generic base, so callers can read a fixed value as object without knowing T.
    /// </summary>
    public abstract class ImportZuordnungValueTyp : ImportZuordnungTyp
    {
        public abstract object GetValue();

        public ImportZuordnungValueTyp(ImportZuordnung parent) : base(parent)
        {
        }
    }

    public class ImportZuordnungValueTyp<T> : ImportZuordnungValueTyp
    {
        public override string Bezeichnung { get; set; } = "Fester Wert";
        public override object GetValue()
        {
            return Value;
        }

        private T _Value;
        public T Value
        {
            get => _Value;
            set
            {
                _Value = value;
                Changed(nameof(Value));
            }
        }
        /// <summary>
        /// A lone U+001F marks a null value saved by Save. Any other text is converted by
        /// Parent.ConvertValue and then cast to T, and the cast throws if the result is not a T.
        /// </summary>
        public override void Load(string Loadstring)
        {
            if (Loadstring == '\u001F'.ToString())
            {
                Value = default;
            }
            else
            {
                Value = (T)Parent.ConvertValue(Loadstring);
            }
        }

        public override string Save()
        {
            return $"V{(Value == null ? '\u001F'.ToString() : Value.ToString())}";
        }

        /// <summary>
        /// Unwraps Nullable&lt;&gt;: for int? it returns int, and any other T is returned as is.
        /// </summary>
        public Type Typ
        {
            get
            {
                if (typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    return typeof(T).GetGenericArguments()[0];
                }
                else
                {
                    return typeof(T);
                }
            } 
        }


        public ImportZuordnungValueTyp(ImportZuordnung parent) : base(parent)
        {
        }
    }

    public abstract class ImportZuordnungImportTyp : ImportZuordnungTyp
    {
        public override string Bezeichnung { get; set; } = "Anderes Importziel";
        private ImportTarget _Target;
        public ImportTarget Target
        {
            get => _Target;
            set
            {
                _Target = value;
                Changed(nameof(Target));
            }
        }

        public ImportZuordnungImportTyp(ImportZuordnung parent) : base(parent)
        {
        }
    }

    public class ImportZuordnungImportTyp<T>: ImportZuordnungImportTyp
    {

        /// <summary>
        /// Takes the import targets whose SubTyp or Typ is exactly T. A new list is built on every
        /// read.
        /// </summary>
        public IEnumerable<ImportTarget> Targets => [.. Parent.TargetProperty.parent.Parent.Targets.Where(x => x.SubTyp == typeof(T) || x.Typ == typeof(T))];

        public override void Load(string Loadstring)
        {
            // Matches internBezeichnung exactly. An unknown or empty name leaves Target null.
            Target = Targets.FirstOrDefault(x => x.internBezeichnung == Loadstring);
        }

        public override string Save()
        {
            return $"I{(Target == null ? "" : Target.internBezeichnung)}";
        }

        public ImportZuordnungImportTyp(ImportZuordnung parent) : base(parent)
        {
        }
    }

    public class ImportZuordnungSourceDataTyp : ImportZuordnungTyp
    {
        public override string Bezeichnung { get; set; } = "Aus Quelle";
        public IEnumerable<ImportTableViewModel> Tables => Parent.TargetProperty.parent.Tables;

        private ImportTableViewModel _Table;
        public ImportTableViewModel Table
        {
            get => _Table;
            set
            {
                _Table = value;
                // A column that does not belong to the new table is dropped, so Column never
                // points outside Table. Setting Table to null also clears Column.
                if (value == null || (Column != null && !value.Columns.Contains(Column)))
                {
                    Column = null;
                }

                Changed(nameof(Table));
                Changed(nameof(Tables));
            }
        }

        private ImportColumnViewModel _Column;
        public ImportColumnViewModel Column
        {
            get => _Column;
            set
            {
                _Column = value;
                Changed(nameof(Column));
            }
        }

        public override void Load(string Loadstring)
        {
            // Expects "table" or "table.column" without the leading 'S'. Names are compared
            // trimmed and lowercased, matching what Save writes. Only the first two parts of the
            // split are used.
            var strings = Loadstring.Split('.');
            Table = Tables.FirstOrDefault(x => x.TableName.Trim().ToLower() == strings[0]);

            if (strings.Length > 1 && Table != null)
            {
                // The column is looked up only when the table was found, so an unknown table
                // leaves Column unchanged.
                Column = Table.Columns.FirstOrDefault(x => x.ColumnName.Trim().ToLower() == strings[1]);
            }
        }

        public override string Save()
        {
            // For table "Kunden" and column "Name" this gives "Skunden.name". Without a table it
            // gives "S".
            return $"S{(Table == null ? "" : Table.TableName.Trim().ToLower() + (Column == null ? "" : "."+Column.ColumnName.Trim().ToLower()))}";
        }

        public ImportZuordnungSourceDataTyp(ImportZuordnung parent) : base(parent)
        {
            // Defaults to the table of the first primary key column, or null if there is none.
            // This runs through the Table setter while Column is still null.
            Table = parent.TargetProperty.parent.PrimKeys.Select(x => x.Column.ParentTable).FirstOrDefault();
        }
    }
}
