/*
 * Declares attributes that describe an SQL query on a class: FROM and JOIN name its sources,
 * WITHSUB adds named subqueries, and WHERE, GROUPBY, TOP and DISTINCT shape the result, while
 * UNION on an interface merges several query types. A table given as an object is rendered as
 * "[TypeName].[Value]". A table given as a Type becomes subquery text built from
 * LoadClassBase.GetStdQuery. JOIN.GetJoins takes a class's JOIN attributes and the FROM attributes
 * passed to it, and returns the joins in an order where each join refers only to tables introduced
 * before it. The WHERE string constants carry their own spaces, so they can be concatenated
 * directly.
 */
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Priletra.life.data
{
    /// <summary>
    /// Names one query source. GetJoins recognises the source by As, or, when As is null, by the
    /// last dot-separated part of Table with its brackets removed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class FROM : Attribute
    {
        public string As;
        /// <summary>
        /// Full source text: a table name, a bracketed name built from an object, or a subquery in
        /// parentheses.
        /// </summary>
        internal string Table;
        public bool AllowInsert = false;

        public FROM(string Table, string As)
        {
            this.As = As;
            this.Table = Table;
        }

        /// <summary>
        /// Renders an object such as an enum value as "[TypeName].[Value]": value Personen of enum
        /// Tbl gives "[Tbl].[Personen]". Trim removes bracket characters only at the ends of the
        /// type name.
        /// </summary>
        public FROM(object Table, string As)
            : this("[" + Table.GetType().Name.Trim("[]".ToCharArray()) + "].[" + Table.ToString() + "]", As)
        { }

        /// <summary>
        /// Without an alias, GetJoins falls back to the value part, so "[Tbl].[Personen]" is known
        /// as "personen".
        /// </summary>
        public FROM(object Table)
            : this(Table, null)
        {
        }

        /// <summary>
        /// The Type becomes subquery text. Without an alias, GetJoins would take its name from the
        /// last dot-separated part of that text.
        /// </summary>
        public FROM(Type SubTable, string As)
            : this(GetSubTableQuery(SubTable), As)
        {
        }

        /// <summary>
        /// For a class, wraps the GetStdQuery text in parentheses. For an interface carrying UNION,
        /// selects the interface's property names from each listed type and joins those selects
        /// with UNION. An interface without UNION, or a UNION with no types, yields an empty
        /// string. Each line break is followed by six extra spaces.
        /// </summary>
        private static string GetSubTableQuery(Type SubTable)
        {
            if (SubTable.IsInterface)
            {
                var union = SubTable.GetCustomAttributes(typeof(UNION), true).OfType<UNION>().FirstOrDefault();
                if (union != null)
                {
                    // Comma-separated property names: properties ID and Name give "ID, Name". The
                    // same list is selected from every union member, so every member must supply
                    // these columns.
                    var columns = SubTable.GetProperties().Aggregate(new StringBuilder(), (sb, x) => sb.Append((sb.Length > 0 ? ", " : "") + x.Name), (sb) => sb.ToString());
                    var ret = new StringBuilder();
                    foreach (var subQry in union.SubQueries)
                    {
                        // The first select opens the parenthesis and each later one is preceded by
                        // UNION, so two types give "(SELECT … AS U", then "UNION", then "SELECT …
                        // AS U", then ")".
                        if (ret.Length == 0)
                            ret.Append("(");
                        else
                            ret.Append("UNION\r\n");
                        ret.Append("SELECT " + columns + "\r\nFROM (" + LoadClassBase.GetStdQuery(subQry).Replace("\r\n", "\r\n      ") + ") AS U\r\n");
                    }
                    if (ret.Length > 0)
                        ret.Append(")");
                    // Re-indents the whole union once more, so lines inside each member end up
                    // indented twice.
                    return ret.ToString().Replace("\r\n", "\r\n      ");
                }
                else
                    return "";
            }
            else
                return "(" + LoadClassBase.GetStdQuery(SubTable).Replace("\r\n", "\r\n      ") + ")";
        }
    }

    /// <summary>
    /// Describes one joined source. BaseTables are the tables the condition refers to, JoinTable is
    /// the joined source text, As is its alias and On is the condition. Every constructor ends in
    /// the first one after normalising its arguments.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class JOIN : Attribute
    {
        public enum Jointype { Join, LeftOuter, RightOuter, FullOuter }

        /// <summary>
        /// Short aliases, so a usage can pass JOIN.LEFT instead of Jointype.LeftOuter.
        /// </summary>
        public const Jointype LEFT = Jointype.LeftOuter;
        public const Jointype RIGHT = Jointype.RightOuter;
        public const Jointype BOTH = Jointype.FullOuter;

        public string On;
        public Jointype Type;
        public string As;
        public string[] BaseTables;
        public string JoinTable;

        /// <summary>
        /// Standard join conditions keyed by STDJOIN. Constructors taking an Int32 On cast it to
        /// STDJOIN and look it up here, so a number with no entry makes the constructor throw
        /// KeyNotFoundException.
        /// </summary>
        protected static Dictionary<STDJOIN, string> STDJOINS = new Dictionary<STDJOIN, string>
        {
                { STDJOIN.PersonenBase_Teilnehmer                 , "PersonenBase.ID = Teilnehmer.ID" },
                { STDJOIN.PersonenBase_Fälle                      , "PersonenBase.ID = Fälle.ID" },
                { STDJOIN.PersonenBase_Mitglieder                 , "PersonenBase.ID = Mitglieder.ID" },
                { STDJOIN.PersonenBase_MandantenMitarbeiter       , "PersonenBase.ID = MandantenMitarbeiter.ID" },
                { STDJOIN.PersonenBase_Teilnahmeverlauf           , "PersonenBase.ID = Teilnahmeverlauf.TeilnehmerID" },
                { STDJOIN.PersonenBase_PersonenInfos              , "PersonenBase.ID = PersonenInfos.PersonID" },
                { STDJOIN.Teilnehmer_TeilnehmerInfos              , "Teilnehmer.ID = TeilnehmerInfos.TeilnehmerID" },
                { STDJOIN.Teilnahmeverlauf_Auftraege              , "Teilnahmeverlauf.AuftragID = Auftraege.ID" },
                { STDJOIN.Auftraege_AuftraegeTypen                , "Auftraege.TypID = AuftraegeTypen.ID" },
                { STDJOIN.Auftraege_AuftraegeKonfig               , "Auftraege.ID = AuftraegeKonfig.AuftragID" },
                { STDJOIN.ZustaendigkeitenBase_PersonenBase       , "ZustaendigkeitenBase.MitarbeiterID = PersonenBase.ID" },
                { STDJOIN.TeilnehmerZustaendigkeiten_ZustaendigkeitenBase, "TeilnehmerZustaendigkeiten.ID = ZustaendigkeitenBase.ID" },
                { STDJOIN.ZustaendigkeitenBase_Zustaendigkeiten   , "ZustaendigkeitenBase.ZustaendigkeitID = Zustaendigkeiten.ID" },
                { STDJOIN.Teilnahmeverlauf_AuftraegeDebitoren     , "Teilnahmeverlauf.DebitorID = AuftraegeDebitoren.ID" },
                { STDJOIN.AuftraegeDebitoren_FirmenBase           , "AuftraegeDebitoren.DebitorID = FirmenBase.ID" },
                { STDJOIN.FilterCategoriesBase_Teilnehmerfilter    , "FilterCategoriesBase.ID = Teilnehmerfilter.ID" },
                { STDJOIN.FilterCategoriesBase_TeilnehmerFilterzuordnung, "FilterCategoriesBase.ID = TeilnehmerFilterzuordnung.TeilnehmerfilterID" },
            };

        /// <summary>
        /// Target of all other constructors; no argument is checked here. BaseTables may list
        /// several tables when the condition spans more than one earlier source.
        /// </summary>
        public JOIN(string[] Tables, string JoinTable, string As, string On, Jointype Type)
        {
            this.As = As;
            this.BaseTables = Tables;
            this.JoinTable = JoinTable;
            this.On = On;
            this.Type = Type;
        }

        public JOIN(string[] Tables, string JoinTable, string As, string On) : this(Tables, JoinTable, As, On, Jointype.Join) { }

        public JOIN(string[] Tables, Type SubTable, string As, string On, Jointype Type)
            : this(Tables, GetSubTableQuery(SubTable, Type), As, On, Type)
        {
        }

        public JOIN(string[] Tables, Type SubTable, string As, string On) : this(Tables, SubTable, As, On, Jointype.Join) { }

        /// <summary>
        /// Each element is rendered on its own: strings pass through unchanged and other objects
        /// become "[TypeName].[Value]". So { "PersonenBase", Tbl.Teilnehmer } gives {
        /// "PersonenBase", "[Tbl].[Teilnehmer]" }.
        /// </summary>
        public JOIN(object[] Tables, string JoinTable, string As, string On, Jointype Type)
            : this(Tables.
                        Select(x => x is string ?
                                        (string)x :
                                         "[" + x.GetType().Name.Trim("[]".ToCharArray()) + "].[" + x.ToString() + "]").
                        OfType<string>().ToArray(), JoinTable, As, On, Type)
        { }

        public JOIN(object[] Tables, string JoinTable, string On, Jointype Type) : this(Tables, JoinTable, null, On, Type) { }

        public JOIN(object[] Tables, string JoinTable, string As, string On) : this(Tables, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object[] Tables, string JoinTable, string On) : this(Tables, JoinTable, On, Jointype.Join) { }

        /// <summary>
        /// Same rendering of Tables, but On is taken from STDJOINS. An On equal to
        /// STDJOIN.PersonenBase_Teilnehmer becomes "PersonenBase.ID = Teilnehmer.ID".
        /// </summary>
        public JOIN(object[] Tables, string JoinTable, string As, Int32 On, Jointype Type)
            : this(Tables.
                            Select(x => x is string ?
                                            (string)x :
                                             "[" + x.GetType().Name.Trim("[]".ToCharArray()) + "].[" + x.ToString() + "]").
                            OfType<string>().ToArray(), JoinTable, As, STDJOINS[(STDJOIN)On], Type)
        { }

        public JOIN(object[] Tables, string JoinTable, Int32 On, Jointype Type) : this(Tables, JoinTable, null, On, Type) { }

        public JOIN(object[] Tables, string JoinTable, string As, Int32 On) : this(Tables, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object[] Tables, string JoinTable, Int32 On) : this(Tables, JoinTable, On, Jointype.Join) { }

        /// <summary>
        /// The joined object is rendered as "[TypeName].[Value]", which GetJoins reduces to the
        /// value in lower case when As is null.
        /// </summary>
        public JOIN(string[] Tables, object JoinTable, string As, string On, Jointype Type) :
            this(Tables, "[" + JoinTable.GetType().Name.Trim("[]".ToCharArray()) + "].[" + JoinTable.ToString() + "]", As, On, Type)
        { }

        public JOIN(string[] Tables, object JoinTable, string As, string On) : this(Tables, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object[] Tables, Type SubTable, string As, string On, Jointype Type)
            : this(Tables, GetSubTableQuery(SubTable, Type), As, On, Type)
        {
        }

        public JOIN(object[] Tables, Type SubTable, string As, string On) : this(Tables, SubTable, As, On, Jointype.Join) { }

        public JOIN(object[] Tables, object JoinTable, string As, string On, Jointype Type)
            : this(Tables.
                        Select(x => x is string ?
                                        (string)x :
                                         "[" + x.GetType().Name.Trim("[]".ToCharArray()) + "].[" + x.ToString() + "]").
                        OfType<string>().ToArray(), JoinTable, As, On, Type)
        { }

        public JOIN(object[] Tables, object JoinTable, string On, Jointype Type) : this(Tables, JoinTable, null, On, Type) { }

        public JOIN(object[] Tables, object JoinTable, string As, string On) : this(Tables, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object[] Tables, object JoinTable, string On) : this(Tables, JoinTable, On, Jointype.Join) { }

        public JOIN(object[] Tables, object JoinTable, string As, Int32 On, Jointype Type)
            : this(Tables.
                            Select(x => x is string ?
                                            (string)x :
                                             "[" + x.GetType().Name.Trim("[]".ToCharArray()) + "].[" + x.ToString() + "]").
                            OfType<string>().ToArray(), JoinTable, As, STDJOINS[(STDJOIN)On], Type)
        { }

        public JOIN(object[] Tables, object JoinTable, Int32 On, Jointype Type) : this(Tables, JoinTable, null, On, Type) { }

        public JOIN(object[] Tables, object JoinTable, string As, Int32 On) : this(Tables, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object[] Tables, object JoinTable, Int32 On) : this(Tables, JoinTable, On, Jointype.Join) { }

        /// <summary>
        /// A single base table is wrapped in a one-element array, so GetJoins can treat it as a
        /// join that depends only on a FROM table.
        /// </summary>
        public JOIN(string Table, string JoinTable, string As, string On, Jointype Type) : this(new[] { Table }, JoinTable, As, On, Type) { }

        public JOIN(string Table, string JoinTable, string As, string On) : this(Table, JoinTable, As, On, Jointype.Join) { }

        public JOIN(string Table, Type SubTable, string As, string On, Jointype Type)
            : this(Table, GetSubTableQuery(SubTable, Type), As, On, Type)
        {
        }

        public JOIN(string Table, Type SubTable, string As, string On) : this(Table, SubTable, As, On, Jointype.Join) { }

        public JOIN(object Table, string JoinTable, string As, string On, Jointype Type) :
            this("[" + Table.GetType().Name.Trim("[]".ToCharArray()) + "].[" + Table.ToString() + "]", JoinTable, As, On, Type)
        { }

        public JOIN(object Table, string JoinTable, string On, Jointype Type) : this(Table, JoinTable, null, On, Type) { }

        public JOIN(object Table, string JoinTable, string As, string On) : this(Table, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object Table, string JoinTable, string On) : this(Table, JoinTable, On, Jointype.Join) { }

        public JOIN(object Table, string JoinTable, string As, Int32 On, Jointype Type) :
            this("[" + Table.GetType().Name.Trim("[]".ToCharArray()) + "].[" + Table.ToString() + "]", JoinTable, As, STDJOINS[(STDJOIN)On], Type)
        { }

        public JOIN(object Table, string JoinTable, Int32 On, Jointype Type) : this(Table, JoinTable, null, On, Type) { }

        public JOIN(object Table, string JoinTable, string As, Int32 On) : this(Table, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object Table, string JoinTable, Int32 On) : this(Table, JoinTable, On, Jointype.Join) { }

        public JOIN(string Table, object JoinTable, string As, string On, Jointype Type) :
            this(Table, "[" + JoinTable.GetType().Name.Trim("[]".ToCharArray()) + "].[" + JoinTable.ToString() + "]", As, On, Type)
        { }

        public JOIN(string Table, object JoinTable, string As, string On) : this(Table, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object Table, Type SubTable, string As, string On, Jointype Type)
            : this(Table, GetSubTableQuery(SubTable, Type), As, On, Type)
        {
        }

        public JOIN(object Table, Type SubTable, string As, string On) : this(Table, SubTable, As, On, Jointype.Join) { }

        public JOIN(object Table, object JoinTable, string As, string On, Jointype Type) :
            this("[" + Table.GetType().Name.Trim("[]".ToCharArray()) + "].[" + Table.ToString() + "]", JoinTable, As, On, Type)
        { }

        public JOIN(object Table, object JoinTable, string On, Jointype Type) : this(Table, JoinTable, null, On, Type) { }

        public JOIN(object Table, object JoinTable, string As, string On) : this(Table, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object Table, object JoinTable, string On) : this(Table, JoinTable, On, Jointype.Join) { }

        /// <summary>
        /// Unlike the other object overloads, renders Table without brackets, as "Tbl.Personen".
        /// GetJoins still reduces this to "personen".
        /// </summary>
        public JOIN(object Table, object JoinTable, string As, Int32 On, Jointype Type) :
            this(Table.GetType().Name.Trim("[]".ToCharArray()) + "." + Table.ToString(), JoinTable, As, STDJOINS[(STDJOIN)On], Type)
        { }

        public JOIN(object Table, object JoinTable, Int32 On, Jointype Type) : this(Table, JoinTable, null, On, Type) { }

        public JOIN(object Table, object JoinTable, string As, Int32 On) : this(Table, JoinTable, As, On, Jointype.Join) { }

        public JOIN(object Table, object JoinTable, Int32 On) : this(Table, JoinTable, On, Jointype.Join) { }

        /// <summary>
        /// Builds the same subquery text as FROM's helper. The final re-indentation of line breaks
        /// depends on the join type, and for a class the GetStdQuery text is indented only in this
        /// final step.
        /// </summary>
        private static string GetSubTableQuery(Type SubTable, Jointype Type)
        {
            string qry;
            if (SubTable.IsInterface)
            {
                var union = SubTable.GetCustomAttributes(typeof(UNION), true).OfType<UNION>().FirstOrDefault();
                if (union != null)
                {
                    var columns = SubTable.GetProperties().Aggregate(new StringBuilder(), (sb, x) => sb.Append((sb.Length > 0 ? ", " : "") + x.Name), (sb) => sb.ToString());
                    var ret = new StringBuilder();
                    foreach (var subQry in union.SubQueries)
                    {
                        if (ret.Length == 0)
                            ret.Append("(");
                        else
                            ret.Append("UNION\r\n");
                        ret.Append("SELECT " + columns + "\r\nFROM (" + LoadClassBase.GetStdQuery(subQry).Replace("\r\n", "\r\n      ") + ") AS U\r\n");
                    }
                    if (ret.Length > 0)
                        ret.Append(")");
                    qry = ret.ToString();
                }
                else
                    qry = "";
            }
            else
                qry = "(" + LoadClassBase.GetStdQuery(SubTable) + ")";
            // Extra spaces after each line break: six for an inner join, 17 for left and full
            // outer joins, and 18 for a right outer join.
            switch (Type)
            {
                case Jointype.Join:
                    return qry.Replace("\r\n", "\r\n      ");
                case Jointype.LeftOuter:
                case Jointype.FullOuter:
                    return qry.Replace("\r\n", "\r\n                 ");
                case Jointype.RightOuter:
                    return qry.Replace("\r\n", "\r\n                  ");
                // Reached only for a value outside the four defined members; the text is returned
                // without re-indentation.
                default:
                    return qry;
            }
        }

        /// <summary>
        /// Orders the JOIN attributes of typ, including inherited ones, so that each join comes
        /// after every table it refers to. Names are compared case-insensitively, using only the
        /// last dot-separated part with its brackets removed.
        /// </summary>
        internal static JOIN[] GetJoins(Type typ, FROM[] froms)
        {
            // A FROM attribute is known by its alias, or by its table: "[dbo].[PersonenBase]" with
            // no alias gives "personenbase".
            var FromTableNames = froms.Select(from => (from.As ?? from.Table.Split('.').Last().Trim("[]".ToCharArray())).ToLower()).ToArray();
            var ret = new List<JOIN>();
            var joins = typ.GetCustomAttributes(typeof(JOIN), true).
                                OfType<JOIN>().
                                Select(x =>
                                {
                                    // Blank names are dropped. A join whose BaseTables are all
                                    // blank therefore has no dependencies and can be placed at any
                                    // point.
                                    var BaseTableNames = x.BaseTables.
                                                            Select(y => y.Split('.').Last().Trim("[]".ToCharArray()).ToLower()).
                                                            Where(y => !String.IsNullOrWhiteSpace(y)).
                                                            ToArray();
                                    // isFromTable marks a join hanging on exactly one FROM table;
                                    // such a join never waits for another join.
                                    return new { BaseTableNames, Join = x, isFromTable = BaseTableNames.Length == 1 && FromTableNames.Contains(BaseTableNames.Single()) };
                                }).
                                ToList();
            // Each pass moves one join into ret. A join is ready when each of its base tables is a
            // FROM table or the alias or table name of a join already placed. When several are
            // ready, attribute enumeration order decides. If none is ready, First throws
            // InvalidOperationException.
            while (joins.Any())
            {
                // Example: with FROM "personenbase", a join on { "Teilnehmer" } waits until a join
                // aliased or named "teilnehmer" has been placed, then becomes ready.
                var jnToDo = joins.First(x => x.isFromTable || !x.BaseTableNames.Any(z => !FromTableNames.Contains(z) && !ret.Any(y => (y.As ?? y.JoinTable.Split('.').Last().Trim("[]".ToCharArray())).ToLower() == z)));
                ret.Add(jnToDo.Join);
                joins.Remove(jnToDo);
            }
            return ret.ToArray();
        }
    }

    /// <summary>
    /// Holds one condition text and the mode it applies to; Mode defaults to Load. Numerically,
    /// Both (3) equals Update (1) plus Load (2).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class WHERE : Attribute
    {
        /// <summary>
        /// Each constant is padded with spaces, so pieces concatenated without separators still
        /// leave SQL tokens apart.
        /// </summary>
        public const string ISNULL = " IS NULL ";
        public const string ISNOTNULL = " IS NOT NULL ";
        public const string ISTRUE = " = 1 ";
        public const string ISFALSE = " = 0 ";
        public const string NOT = " NOT ";
        public const string AND = " AND ";
        public const string OR = " OR ";
        public const string PARAM0 = " @p0 ";
        public const string PARAM1 = " @p1 ";
        public const string PARAM2 = " @p2 ";
        public const string PARAM3 = " @p3 ";
        public const string PARAM4 = " @p4 ";
        public const string PARAM5 = " @p5 ";
        public const string PARAM6 = " @p6 ";
        public const string PARAM7 = " @p7 ";
        public const string PARAM8 = " @p8 ";
        public const string PARAM9 = " @p9 ";
        public const string IDLIST1 = " (SELECT ID FROM @IDList1) ";
        public const string IDLIST2 = " (SELECT ID FROM @IDList2) ";
        public const string IDLIST3 = " (SELECT ID FROM @IDList3) ";
        public const string IDLIST4 = " (SELECT ID FROM @IDList4) ";
        /// <summary>
        /// Marker text with surrounding spaces rather than SQL.
        /// </summary>
        public const string REPLACE1 = " #REPLACE1# ";
        public const string REPLACE2 = " #REPLACE2# ";
        public const string REPLACE3 = " #REPLACE3# ";
        public const string REPLACE4 = " #REPLACE4# ";

        public enum WhereMode { Update = 1, Load = 2, Both = 3 };

        public WhereMode Mode = WhereMode.Load;
        public string Where;

        public WHERE(string Where)
        {
            this.Where = Where;
        }

        public WHERE(WhereMode Mode, string Where)
            : this(Where)
        {
            this.Mode = Mode;
        }

        /// <summary>
        /// Enum values become "[Value]." and other values use ToString, all joined with no
        /// separator. So (Tbl.PersonenBase, "ID", WHERE.ISNULL) gives "[PersonenBase].ID IS NULL ".
        /// A null element throws when GetType or ToString is called on it.
        /// </summary>
        public WHERE(params object[] Wheres)
            :
            this(Wheres.
                    Select(x => x.GetType().IsEnum ? "[" + x.ToString() + "]." : x.ToString()).
                    Aggregate(new StringBuilder(),
                                    (sb, s) => sb.Append(s),
                                    (sb) => sb.ToString()))
        {
        }

        /// <summary>
        /// Same concatenation as the previous constructor, with an explicit Mode.
        /// </summary>
        public WHERE(WhereMode Mode, params object[] Wheres)
            :
            this(Mode, Wheres.
                            Select(x => x.GetType().IsEnum ? "[" + x.ToString() + "]." : x.ToString()).
                            Aggregate(new StringBuilder(),
                                            (sb, s) => sb.Append(s),
                                            (sb) => sb.ToString()))
        {
        }
    }

    /// <summary>
    /// Allowed only on interfaces. When FROM or JOIN receives an interface Type, they select that
    /// interface's property names from each type listed here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
    [CLSCompliant(false)]
    public class UNION : Attribute
    {
        public Type[] SubQueries;

        public UNION(params Type[] SubQueries)
        {
            this.SubQueries = SubQueries;
        }
    }

    /// <summary>
    /// Only one of SubQuery and SubQueryString is set, depending on the constructor; the other
    /// stays null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class WITHSUB : Attribute
    {
        public string As;
        public Type SubQuery;
        public string SubQueryString;

        public WITHSUB(Type SubQuery, string As)
        {
            this.SubQuery = SubQuery;
            this.As = As;
        }

        public WITHSUB(string SubQuery, string As)
        {
            this.SubQueryString = SubQuery;
            this.As = As;
        }
    }

    /// <summary>
    /// AllowMultiple is false, so reading attributes with inheritance returns only the most derived
    /// GROUPBY.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class GROUPBY : Attribute
    {
        public string GroupBy;

        public GROUPBY(string GroupBy)
        {
            this.GroupBy = GroupBy;
        }
    }

    /// <summary>
    /// allows display of the top records of a query
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class TOP : Attribute
    {
        /// <summary>
        /// Only one of the two is set: an unset Count stays 0 and an unset Param stays null.
        /// </summary>
        public Int32 Count;
        public string Param;

        public TOP(Int32 Count)
        {
            this.Count = Count;
        }

        public TOP(string Param)
        {
            this.Param = Param;
        }
    }

    /// <summary>
    /// allows display of distinct records of a query
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class DISTINCT : Attribute
    {
        /// <summary>
        /// Marker attribute with no data; its presence alone asks for distinct rows.
        /// </summary>
        public DISTINCT() { }
    }
}
