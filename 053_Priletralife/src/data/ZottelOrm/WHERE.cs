/*
 * Class attribute, repeatable and inherited, holding a WHERE text and a Mode that says whether it
 * applies to loading, updating or both; Mode stays Load unless a constructor taking one sets it.
 */
using System;
using System.Linq;

namespace Priletra.life.data.ZottelOrm {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class WHERE : Attribute {
        public WHERE(string Where)
            : base() {
            this.Where = Where;
        }

        public WHERE(WhereMode Mode, string Where)
            : this(Where) {
            this.Mode = Mode;
        }

        /// <summary>
        /// Concatenates the pieces: an enum value becomes "[Name]." and anything else its ToString,
        /// so (SomeEnum.X, "ID", ISNULL) gives "[X].ID IS NULL ". A null piece throws, because
        /// GetType is called on it.
        /// </summary>
        public WHERE(params object[] Wheres)
            : this(string.Concat(from x in Wheres select x.GetType().IsEnum ? "[" + x.ToString() + "]." : x.ToString())) {
        }

        public WHERE(WhereMode Mode, params object[] Wheres)
            : this(Mode, string.Concat(from x in Wheres select x.GetType().IsEnum ? "[" + x.ToString() + "]." : x.ToString())) {
        }
        public enum WhereMode {
            Update = 1,
            Load = 2,
            /// <summary>
            /// Both is the bitwise union of the two flags, 1 | 2 = 3.
            /// </summary>
            Both = (Update | Load),
        }
        public string Where;
        public WhereMode Mode = WhereMode.Load;

        /// <summary>
        /// Each fragment carries surrounding spaces, so fragments can be concatenated directly
        /// without merging into neighbouring words.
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
        /// These markers are plain text, not SQL parameters.
        /// </summary>
        public const string REPLACE1 = " #REPLACE1# ";
        public const string REPLACE2 = " #REPLACE2# ";
        public const string REPLACE3 = " #REPLACE3# ";
        public const string REPLACE4 = " #REPLACE4# ";




    }
}
