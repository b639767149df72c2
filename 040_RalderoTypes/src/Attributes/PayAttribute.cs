/*
 * Classifies members of the InterneBibliotheksarten enum by the PayAttribute placed on their
 * fields and turns that classification into cached integer lists and SQL text. Each static
 * property reads the enum's fields through reflection once, then keeps its result in a static
 * field for every later call. All six properties share one lock, so only one computation runs at a
 * time. WHEREString decides the bucket: null, text containing "BezID", text containing "LinkArt",
 * or any other text. The two SQL properties emit one SELECT over RestIDs, BezIDs or LinkArts per
 * bucket or per distinct WHEREString, joined with UNION.
 */
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Raldero.Types.Attributes
{
    /// <summary>
    /// Applied to enum member fields. The instance carries only WHEREString, and the statics read
    /// those instances back from InterneBibliotheksarten.
    /// </summary>
    public class PayAttribute : Attribute
    {
        /// <summary>
        /// Guards the lazy filling of all six cache fields below. One getter computing its value
        /// blocks callers of every other getter until it finishes.
        /// </summary>
        private static readonly Lock _LibrariesSync = new Lock();
        /// <summary>
        /// A null field means the value has not been computed yet. Once a getter sets it, the field
        /// never changes, so the reflection runs at most once per process for each property.
        /// </summary>
        private static IEnumerable<int> _Libraries;
        private static IEnumerable<int> _BezLibs;
        private static IEnumerable<int> _LinkArtLibs;
        private static IEnumerable<int> _RestLibs;
        /// <summary>
        /// Cached SQL text for members that carry a PayAttribute. _AllLibrariesSQLConditions holds
        /// the same query shape with unmarked members added to the RestIDs branch.
        /// </summary>
        private static string _LibrariesSQLConditions;
        private static string _AllLibrariesSQLConditions;

        /// <summary>
        /// Integer values of every enum member whose field carries a PayAttribute, whatever its
        /// WHEREString. The result is the union of BezLibs, LinkArtLibs and RestLibs.
        /// </summary>
        public static IEnumerable<int> Libraries
        {
            get
            {
                using (_LibrariesSync.EnterScope())
                {
                    if (_Libraries == null)
                    {
                        // GetField looks the member up by the name ToString returns and yields
                        // null when no public field has that name. The null check keeps such
                        // values out instead of letting IsDefined throw. Convert.ToInt32 takes the
                        // member's underlying numeric value.
                        _Libraries = typeof(InterneBibliotheksarten).GetEnumValues().OfType<InterneBibliotheksarten>()
                            .Select(x => new { x, Field = typeof(InterneBibliotheksarten).GetField(x.ToString()) })
                            .Where(x => x.Field != null && Attribute.IsDefined(x.Field, typeof(PayAttribute)))
                            .Select(x => Convert.ToInt32(x.x))
                            .ToArray();
                    }

                    return _Libraries;
                }
            }
        }

        /// <summary>
        /// Members whose WHEREString contains "BezID". In LibSQLConditions these are the members
        /// queried from BezIDs.
        /// </summary>
        public static IEnumerable<int> BezLibs
        {
            get
            {
                using (_LibrariesSync.EnterScope())
                {
                    if (_BezLibs == null)
                    {
                        // Only the first PayAttribute on a field is read. A member with no
                        // attribute gets a null Pay, and the null-conditional check drops it here.
                        _BezLibs = typeof(InterneBibliotheksarten).GetEnumValues().OfType<InterneBibliotheksarten>()
                            .Select(x => new { x, Field = typeof(InterneBibliotheksarten).GetField(x.ToString()) })
                            .Where(x => x.Field != null)
                            .Select(x => new { Value = Convert.ToInt32(x.x), Pay = x.Field.GetCustomAttributes(typeof(PayAttribute)).OfType<PayAttribute>().FirstOrDefault() })
                            .Where(x => x.Pay?.WHEREString != null && x.Pay.WHEREString.Contains("BezID"))
                            .Select(x => x.Value)
                            .ToArray();
                    }

                    return _BezLibs;
                }
            }
        }

        /// <summary>
        /// Members whose WHEREString contains "LinkArt". A string that also contains "BezID" places
        /// the member in BezLibs as well.
        /// </summary>
        public static IEnumerable<int> LinkArtLibs
        {
            get
            {
                using (_LibrariesSync.EnterScope())
                {
                    if (_LinkArtLibs == null)
                    {
                        _LinkArtLibs = typeof(InterneBibliotheksarten).GetEnumValues().OfType<InterneBibliotheksarten>()
                            .Select(x => new { x, Field = typeof(InterneBibliotheksarten).GetField(x.ToString()) })
                            .Where(x => x.Field != null)
                            .Select(x => new { Value = Convert.ToInt32(x.x), Pay = x.Field.GetCustomAttributes(typeof(PayAttribute)).OfType<PayAttribute>().FirstOrDefault() })
                            .Where(x => x.Pay?.WHEREString != null && x.Pay.WHEREString.Contains("LinkArt"))
                            .Select(x => x.Value)
                            .ToArray();
                    }

                    return _LinkArtLibs;
                }
            }
        }

        /// <summary>
        /// Marked members that are neither Bez nor LinkArt: either they have no WHEREString, or
        /// their string contains neither keyword. Unlike the two properties above, this one
        /// requires a PayAttribute to be present, because Pay != null is tested explicitly.
        /// </summary>
        public static IEnumerable<int> RestLibs
        {
            get
            {
                using (_LibrariesSync.EnterScope())
                {
                    if (_RestLibs == null)
                    {
                        _RestLibs = typeof(InterneBibliotheksarten).GetEnumValues().OfType<InterneBibliotheksarten>()
                            .Select(x => new { x, Field = typeof(InterneBibliotheksarten).GetField(x.ToString()) })
                            .Where(x => x.Field != null)
                            .Select(x => new { Value = Convert.ToInt32(x.x), Pay = x.Field.GetCustomAttributes(typeof(PayAttribute)).OfType<PayAttribute>().FirstOrDefault() })
                            .Where(x => x.Pay != null && (x.Pay.WHEREString == null || (!x.Pay.WHEREString.Contains("BezID") && !x.Pay.WHEREString.Contains("LinkArt"))))
                            .Select(x => x.Value)
                            .ToArray();
                    }

                    return _RestLibs;
                }
            }
        }

        /// <summary>
        /// Returns one parenthesised SQL expression of UNIONed SELECT Groesse, MetaID statements
        /// covering every member with a PayAttribute. For example, members valued 3 and 5 with no
        /// WHERE text and member 7 with WHERE "BezID = 2" give "(SELECT Groesse, MetaID FROM
        /// RestIDs WHERE KategorieArt IN (3,5) UNION", then a newline and "SELECT Groesse, MetaID
        /// FROM BezIDs WHERE KategorieArt = 7 AND BezID = 2)". The second SELECT is preceded by
        /// twelve spaces.
        /// </summary>
        public static string LibSQLConditions
        {
            get
            {
                using (_LibrariesSync.EnterScope())
                {
                    if (_LibrariesSQLConditions == null)
                    {
                        StringBuilder Command = new StringBuilder();
                        // Members without a PayAttribute are dropped here. AllLibSQLConditions
                        // keeps them, and that is the only difference between the two properties.
                        var Items = typeof(InterneBibliotheksarten).GetEnumValues().OfType<InterneBibliotheksarten>()
                            .Select(x => new { x, Field = typeof(InterneBibliotheksarten).GetField(x.ToString()) })
                            .Where(x => x.Field != null)
                            .Select(x => new { Value = Convert.ToInt32(x.x), Pay = x.Field.GetCustomAttributes(typeof(PayAttribute)).OfType<PayAttribute>().FirstOrDefault() })
                            .Where(x => x.Pay != null).ToArray();

                        // Members with no WHEREString share a single SELECT whose only filter is
                        // their KategorieArt values.
                        var RestItems = Items.Where(x => x.Pay.WHEREString == null).ToArray();
                        // Grouping by the exact WHEREString gives one SELECT per distinct
                        // condition text. Members with identical text share an IN list, while text
                        // that differs only in spacing produces separate SELECTs.
                        var BezItems = Items.Where(x => x.Pay.WHEREString != null && x.Pay.WHEREString.Contains("BezID")).GroupBy(x => x.Pay.WHEREString).ToArray();
                        var LinkItems = Items.Where(x => x.Pay.WHEREString != null && x.Pay.WHEREString.Contains("LinkArt")).GroupBy(x => x.Pay.WHEREString).ToArray();
                        // The catch-all bucket, still read from RestIDs but with each group's own
                        // condition appended.
                        var WHERE = Items.Where(x => x.Pay.WHEREString != null && !x.Pay.WHEREString.Contains("BezID") && !x.Pay.WHEREString.Contains("LinkArt")).GroupBy(x => x.Pay.WHEREString).ToArray();

                        // The plain RestIDs SELECT always comes first when present, so it is the
                        // only part written without a leading UNION or indentation.
                        if (RestItems.Any())
                        {
                            Command.Append("SELECT Groesse, MetaID FROM RestIDs WHERE KategorieArt ");
                            // A single value is written as "= v" and several as "IN (a,b,...)".
                            // Values appear in the order GetEnumValues returned the members.
                            if (RestItems.Count() > 1)
                            {
                                Command.Append("IN (");
                                Command.Append(RestItems.First().Value);
                                foreach (var x in RestItems.Skip(1))
                                {
                                    Command.Append(",");
                                    Command.Append(x.Value);
                                }
                                Command.Append(")");
                            }
                            else
                            {
                                Command.Append("= ");
                                Command.Append(RestItems.First().Value);
                            }
                        }

                        // The order of the SELECTs is: plain RestIDs, conditioned RestIDs, BezIDs,
                        // LinkArts. Within each bucket, groups follow the first appearance of each
                        // WHEREString.
                        foreach (var item in WHERE)
                        {
                            // UNION goes only between parts. The first part emitted, whichever
                            // bucket it comes from, gets no leading UNION.
                            if (Command.Length > 0)
                            {
                                Command.AppendLine(" UNION");
                            }
                            Command.Append("            SELECT Groesse, MetaID FROM RestIDs WHERE KategorieArt ");
                            if (item.Count() > 1)
                            {
                                Command.Append("IN (");
                                Command.Append(item.First().Value);
                                foreach (var x in item.Skip(1))
                                {
                                    Command.Append(",");
                                    Command.Append(x.Value);
                                }
                                Command.Append(")");
                            }
                            else
                            {
                                Command.Append("= ");
                                Command.Append(item.First().Value);
                            }
                            // The group key is the WHEREString, copied verbatim after AND. It must
                            // therefore be a complete SQL predicate on columns of the selected
                            // table.
                            Command.Append(" AND ");
                            Command.Append(item.Key);
                        }
                        // A WHEREString containing both "BezID" and "LinkArt" falls into both this
                        // loop and the LinkArts loop. It yields a SELECT against each table.
                        foreach (var item in BezItems)
                        {
                            if (Command.Length > 0)
                            {
                                Command.AppendLine(" UNION");
                            }
                            Command.Append("            SELECT Groesse, MetaID FROM BezIDs WHERE KategorieArt ");
                            if (item.Count() > 1)
                            {
                                Command.Append("IN (");
                                Command.Append(item.First().Value);
                                foreach (var x in item.Skip(1))
                                {
                                    Command.Append(",");
                                    Command.Append(x.Value);
                                }
                                Command.Append(")");
                            }
                            else
                            {
                                Command.Append("= ");
                                Command.Append(item.First().Value);
                            }
                            Command.Append(" AND ");
                            Command.Append(item.Key);
                        }
                        // Same construction as above, against the LinkArts table.
                        foreach (var item in LinkItems)
                        {
                            if (Command.Length > 0)
                            {
                                Command.AppendLine(" UNION");
                            }
                            Command.Append("            SELECT Groesse, MetaID FROM LinkArts WHERE KategorieArt ");
                            if (item.Count() > 1)
                            {
                                Command.Append("IN (");
                                Command.Append(item.First().Value);
                                foreach (var x in item.Skip(1))
                                {
                                    Command.Append(",");
                                    Command.Append(x.Value);
                                }
                                Command.Append(")");
                            }
                            else
                            {
                                Command.Append("= ");
                                Command.Append(item.First().Value);
                            }
                            Command.Append(" AND ");
                            Command.Append(item.Key);
                        }

                        // When no member qualifies, the builder is empty and the cached value is
                        // "()". Because that value is not null, it is never rebuilt.
                        _LibrariesSQLConditions = $"({Command})";
                    }
                }

                // Read after the lock scope ends. The field was written inside the lock and does
                // not change after that.
                return _LibrariesSQLConditions;
            }

        }

        /// <summary>
        /// Same UNION query as LibSQLConditions, except that enum members with no PayAttribute are
        /// included in the plain RestIDs SELECT. For example, unmarked member 9 plus the members 3,
        /// 5 and 7 from the earlier example gives "KategorieArt IN (3,5,9)" or another order,
        /// following GetEnumValues. The BezIDs part is unchanged.
        /// </summary>
        public static string AllLibSQLConditions
        {
            get
            {
                using (_LibrariesSync.EnterScope())
                {
                    if (_AllLibrariesSQLConditions == null)
                    {
                        StringBuilder Command = new StringBuilder();
                        // No Pay != null filter here, so every member with a resolvable field is
                        // kept, and Pay may be null.
                        var Items = typeof(InterneBibliotheksarten).GetEnumValues().OfType<InterneBibliotheksarten>()
                            .Select(x => new { x, Field = typeof(InterneBibliotheksarten).GetField(x.ToString()) })
                            .Where(x => x.Field != null)
                            .Select(x => new { Value = Convert.ToInt32(x.x), Pay = x.Field.GetCustomAttributes(typeof(PayAttribute)).OfType<PayAttribute>().FirstOrDefault() })
                            .ToArray();

                        // Pay?.WHEREString is null both when the attribute is missing and when it
                        // has no condition. Either way the member joins the plain RestIDs list.
                        var RestItems = Items.Where(x => x.Pay?.WHEREString == null).ToArray();
                        // GroupBy can dereference Pay directly because the filter has already
                        // ensured that Pay and WHEREString are non-null.
                        var BezItems = Items.Where(x => x.Pay?.WHEREString != null && x.Pay.WHEREString.Contains("BezID")).GroupBy(x => x.Pay.WHEREString).ToArray();
                        var LinkItems = Items.Where(x => x.Pay?.WHEREString != null && x.Pay.WHEREString.Contains("LinkArt")).GroupBy(x => x.Pay.WHEREString).ToArray();
                        var WHERE = Items.Where(x => x.Pay?.WHEREString != null && !x.Pay.WHEREString.Contains("BezID") && !x.Pay.WHEREString.Contains("LinkArt")).GroupBy(x => x.Pay.WHEREString).ToArray();

                        // From here on, the text is built exactly as in LibSQLConditions,
                        // including the same UNION placement and the "()" result when there are no
                        // items.
                        if (RestItems.Any())
                        {
                            Command.Append("SELECT Groesse, MetaID FROM RestIDs WHERE KategorieArt ");
                            if (RestItems.Count() > 1)
                            {
                                Command.Append("IN (");
                                Command.Append(RestItems.First().Value);
                                foreach (var x in RestItems.Skip(1))
                                {
                                    Command.Append(",");
                                    Command.Append(x.Value);
                                }
                                Command.Append(")");
                            }
                            else
                            {
                                Command.Append("= ");
                                Command.Append(RestItems.First().Value);
                            }
                        }

                        foreach (var item in WHERE)
                        {
                            if (Command.Length > 0)
                            {
                                Command.AppendLine(" UNION");
                            }
                            Command.Append("            SELECT Groesse, MetaID FROM RestIDs WHERE KategorieArt ");
                            if (item.Count() > 1)
                            {
                                Command.Append("IN (");
                                Command.Append(item.First().Value);
                                foreach (var x in item.Skip(1))
                                {
                                    Command.Append(",");
                                    Command.Append(x.Value);
                                }
                                Command.Append(")");
                            }
                            else
                            {
                                Command.Append("= ");
                                Command.Append(item.First().Value);
                            }
                            Command.Append(" AND ");
                            Command.Append(item.Key);
                        }
                        foreach (var item in BezItems)
                        {
                            if (Command.Length > 0)
                            {
                                Command.AppendLine(" UNION");
                            }
                            Command.Append("            SELECT Groesse, MetaID FROM BezIDs WHERE KategorieArt ");
                            if (item.Count() > 1)
                            {
                                Command.Append("IN (");
                                Command.Append(item.First().Value);
                                foreach (var x in item.Skip(1))
                                {
                                    Command.Append(",");
                                    Command.Append(x.Value);
                                }
                                Command.Append(")");
                            }
                            else
                            {
                                Command.Append("= ");
                                Command.Append(item.First().Value);
                            }
                            Command.Append(" AND ");
                            Command.Append(item.Key);
                        }
                        foreach (var item in LinkItems)
                        {
                            if (Command.Length > 0)
                            {
                                Command.AppendLine(" UNION");
                            }
                            Command.Append("            SELECT Groesse, MetaID FROM LinkArts WHERE KategorieArt ");
                            if (item.Count() > 1)
                            {
                                Command.Append("IN (");
                                Command.Append(item.First().Value);
                                foreach (var x in item.Skip(1))
                                {
                                    Command.Append(",");
                                    Command.Append(x.Value);
                                }
                                Command.Append(")");
                            }
                            else
                            {
                                Command.Append("= ");
                                Command.Append(item.First().Value);
                            }
                            Command.Append(" AND ");
                            Command.Append(item.Key);
                        }

                        // Cached permanently, like _LibrariesSQLConditions. Changes to the enum or
                        // its attributes take effect only in a new process.
                        _AllLibrariesSQLConditions = $"({Command})";
                    }
                }

                return _AllLibrariesSQLConditions;
            }
        }

        /// <summary>
        /// Null leaves the member in the plain Rest bucket. Text containing "BezID" or "LinkArt"
        /// moves it to the BezIDs or LinkArts query. Any other text becomes an extra AND condition
        /// on RestIDs.
        /// </summary>
        public string WHEREString;

        /// <summary>
        /// Marks a member as Pay with no extra condition, equivalent to WHEREString null.
        /// </summary>
        public PayAttribute() { }
        /// <summary>
        /// The argument is stored unchanged. It is later tested with case-sensitive Contains for
        /// the two keywords and pasted into the SQL text.
        /// </summary>
        public PayAttribute(string WHERE) => WHEREString = WHERE;
    }
}
