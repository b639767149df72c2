/*
 * Describes how one target property gets its value during import. A mapping picks one kind: a
 * constant value, a source column, an existing target record, or the import of a related entity.
 * The non-generic base holds the chosen kind, evaluates it in GetValue, and stores or restores it
 * through Save and Load. The generic subclass, built by CreateZuordnung for the property's CLR
 * type, decides which kinds are offered and which one is preselected. Its ConvertValue turns
 * strings and other values into T, with lenient rules for booleans, enums and Int32. When no rule
 * applies or a conversion fails, the input comes back unchanged.
 */
namespace Priletra.life
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using seltania.controlsWPF;
    using Raldero.Components.UI;
    using Raldero.Infrastructure.Extensions;
    using Priletra.life.data.EntityClasses;

    public abstract class ImportZuordnung : ViewModelBase
    {
        /// <summary>
        /// The property this mapping belongs to; the generic constructor reads its PropertyInfo and
        /// its parent's primary keys.
        /// </summary>
        public ImportTargetProperty TargetProperty;

        public static ImportZuordnung CreateZuordnung(Type typ, ImportTargetProperty TargetProp)
        {
            // Builds ImportZuordnung<T> for the given runtime type, so a property of type int?
            // yields an ImportZuordnung<int?> that receives TargetProp.
            return (ImportZuordnung)Activator.CreateInstance(typeof(ImportZuordnung<>).MakeGenericType(typ), TargetProp);
        }

        private ImportZuordnungTyp _Zuordnungstyp;
        public ImportZuordnungTyp Zuordnungstyp
        {
            get
            {
                return this._Zuordnungstyp;
            }
            set
            {
                this._Zuordnungstyp = value;
                this.Changed("Zuordnungstyp");
            }
        }

        /// <summary>
        /// Returns the raw value for the chosen kind without converting it; ConvertValue is
        /// separate. With no kind chosen the result is null.
        /// </summary>
        public object GetValue(Dictionary<ImportColumnViewModel, object> data = null)
        {
            if (this.Zuordnungstyp != null)
            {
                if (this.Zuordnungstyp is ImportZuordnungValueTyp)
                {
                    return ((ImportZuordnungValueTyp)this.Zuordnungstyp).GetValue();
                }
                else if (this.Zuordnungstyp is ImportZuordnungTargetDataTyp)
                {
                    // A target-record mapping yields the ID of the selected entry, or null when no
                    // entry is selected.
                    if (((ImportZuordnungTargetDataTyp)this.Zuordnungstyp).Entry != null)
                    {
                        return ((ImportZuordnungTargetDataTyp)this.Zuordnungstyp).Entry.ID;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if(this.Zuordnungstyp is ImportZuordnungSourceDataTyp)
                {
                    // A source-column mapping needs the current row. The row is keyed by column,
                    // and the Dictionary indexer throws KeyNotFoundException when the column is
                    // missing.
                    if(data == null)
                    {
                        throw new ArgumentNullException("data fehlt");
                    }
                    return data[((ImportZuordnungSourceDataTyp)this.Zuordnungstyp).Column];
                }
                else if(this.Zuordnungstyp is ImportZuordnungImportTyp)
                {
                    // Related-entity import mappings give no value here.
                    return null;
                }
                else
                {
                    // Any other kind of mapping is rejected with an exception.
                    throw new InvalidCastException(this.Zuordnungstyp.GetType().Name + " wird nicht unterstützt.");
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Implemented by ImportZuordnung&lt;T&gt; to turn a raw value into T.
        /// </summary>
        public abstract object ConvertValue(object Value);

        private IEnumerable<ImportZuordnungTyp> _Zuordnungstypen;
        /// <summary>
        /// Set once by the generic constructor; which kinds are listed depends on T.
        /// </summary>
        public IEnumerable<ImportZuordnungTyp> Zuordnungstypen
        {
            get
            {
                return this._Zuordnungstypen;
            }

            protected set
            {
                this._Zuordnungstypen = value;
            }
        }

        protected ImportZuordnung(ImportTargetProperty TargetProp)
        {
            this.TargetProperty = TargetProp;
        }

        public void Load(string loadString)
        {
            if (!string.IsNullOrWhiteSpace(loadString))
            {
                // The first character picks the kind, and the rest is that kind's own saved state.
                // 'U' or any unknown letter keeps the current kind, which still receives the rest
                // of the string.
                switch (loadString[0])
                {
                    case 'V':
                        this.Zuordnungstyp = this.Zuordnungstypen.OfType<ImportZuordnungValueTyp>().FirstOrDefault();
                        break;
                    case 'T':
                        this.Zuordnungstyp = this.Zuordnungstypen.OfType<ImportZuordnungTargetDataTyp>().FirstOrDefault();
                        break;
                    case 'S':
                        this.Zuordnungstyp = this.Zuordnungstypen.OfType<ImportZuordnungSourceDataTyp>().FirstOrDefault();
                        break;
                    case 'I':
                        this.Zuordnungstyp = this.Zuordnungstypen.OfType<ImportZuordnungImportTyp>().FirstOrDefault();
                        break;
                    case 'U':
                        //unsupported
                        break;
                }
                // When the letter names a kind that T does not offer, FirstOrDefault gives null
                // and the rest of the string is ignored.
                if (this.Zuordnungstyp != null)
                {
                    this.Zuordnungstyp.Load(loadString.Substring(1));
                }
            }
        }

        public string Save()
        {
            // A mapping without a kind saves as "", and Load then has nothing to restore.
            if (this.Zuordnungstyp != null)
            {
                return this.Zuordnungstyp.Save();
            }
            return "";
        }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }


    }

    public class ImportZuordnung<T> : ImportZuordnung
    {
        public ImportZuordnung(ImportTargetProperty TargetProp) : base(TargetProp)
        {
            // int and long offer a constant value, a source column and a target record. A property
            // named MandantID or MandantenID, in any letter case, is preset to a target record and
            // returns before the default choice below.
            if (new Type[] { typeof(int), typeof(long) }.Contains(typeof(T)))
            {
                this.Zuordnungstypen = new ImportZuordnungTyp[] { new ImportZuordnungValueTyp<T>(this), new ImportZuordnungSourceDataTyp(this), new ImportZuordnungTargetDataTyp(this) };
                if (TargetProp.PropertyInfo.Name.ToLower() == "mandantid" || TargetProp.PropertyInfo.Name.ToLower() == "mandantenid")
                {
                    this.Zuordnungstyp = this.Zuordnungstypen.OfType<ImportZuordnungTargetDataTyp>().FirstOrDefault();
                    return;
                }

            }
            else if (new Type[] { typeof(int?), typeof(long?) }.Contains(typeof(T)))
            {
                // Nullable int and long offer the same three kinds but get no name-based preset.
                this.Zuordnungstypen = new ImportZuordnungTyp[] { new ImportZuordnungValueTyp<T>(this), new ImportZuordnungSourceDataTyp(this), new ImportZuordnungTargetDataTyp(this) };
            }
            else if (typeof(T).IsSubclassOf(typeof(CommonEntityBase)))
            {
                // Entity-typed properties offer only the related-entity import. Neither default
                // below finds a matching kind in that list, so Zuordnungstyp stays null for them.
                this.Zuordnungstypen = new ImportZuordnungTyp[] { new ImportZuordnungImportTyp<T>(this) };
            }
            else
            {
                // All other types offer only a constant value and a source column.
                this.Zuordnungstypen = new ImportZuordnungTyp[] { new ImportZuordnungValueTyp<T>(this), new ImportZuordnungSourceDataTyp(this) };
            }

            // A target with primary keys defaults to a source column, any other target to a
            // constant value. For example, a string property of a target with one key starts as a
            // source-column mapping.
            if (TargetProp.parent.PrimKeys.Any())
            {
                this.Zuordnungstyp = this.Zuordnungstypen.OfType<ImportZuordnungSourceDataTyp>().FirstOrDefault();
            }
            else
            {
                this.Zuordnungstyp = this.Zuordnungstypen.OfType<ImportZuordnungValueTyp>().FirstOrDefault();
            }
        }

        /// <summary>
        /// An exact case-insensitive match on the member name, its Description or its XmlEnum name
        /// returns that member at once. Otherwise the member with the smallest Levenshtein distance
        /// across those texts is returned.
        /// </summary>
        private object GetEnumFromString(string Text, Type EnumType)
        {
            // Only distances below 100 count, and a later member must beat the best so far rather
            // than tie it, so on a tie the earlier member stays. If no distance is below 100, the
            // result is null.
            double score = 100;
            object SelVal = null;
            foreach (var x in EnumType.GetEnumValues())
            {
                string sName = System.Enum.GetName(EnumType, x).ToLower();
                string sDescription = null;
                string sXmlName = null;
                if (System.Enum.GetName(EnumType, x).ToLower() == Text.ToLower()) return x;
                var enumType = EnumType.GetField(x.ToString());
                if (enumType != null)
                {
                    System.ComponentModel.DescriptionAttribute DescAttri = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(enumType, typeof(System.ComponentModel.DescriptionAttribute));
                    if (DescAttri != null)
                    {
                        if (!string.IsNullOrEmpty(DescAttri.Description))
                        {
                            sDescription = DescAttri.Description.ToLower();
                            if (sDescription == Text.ToLower()) return x;
                        }
                    }

                    System.Xml.Serialization.XmlEnumAttribute xml = (System.Xml.Serialization.XmlEnumAttribute)Attribute.GetCustomAttribute(enumType, typeof(System.Xml.Serialization.XmlEnumAttribute));
                    if (xml != null)
                    {
                        if (!string.IsNullOrEmpty(xml.Name))
                        {
                            sXmlName = xml.Name.ToLower();
                            if (sXmlName == Text.ToLower()) return x;
                        }
                    }
                }
                // The lower-cased name is compared with Text as passed in.
                double scoringVal = Levenshtein.Default.ComputeDbl(sName, Text);
                if (scoringVal < score)
                {
                    score = scoringVal;
                    SelVal = x;
                }
                if (sDescription != null)
                {
                    scoringVal = Levenshtein.Default.ComputeDbl(sDescription, Text);
                    if (scoringVal < score)
                    {
                        score = scoringVal;
                        SelVal = x;
                    }
                }
                if (sXmlName != null)
                {
                    scoringVal = Levenshtein.Default.ComputeDbl(sXmlName, Text);
                    if (scoringVal < score)
                    {
                        score = scoringVal;
                        SelVal = x;
                    }
                }
            }
			return SelVal;
        }

        public override object ConvertValue(object Value)
        {
            try
            {
                Type z = typeof(T);

                // A value already assignable to T is returned unchanged.
                if (z.IsAssignableFrom(Value.GetType()))
                {
                    return Value;
                }
                if(z.IsEnum)
                {
                    if (Value.GetType() == typeof(string))
                    {
                        // Enum targets take text through GetEnumFromString and pass int values
                        // through unchanged.
                        return this.GetEnumFromString((string)Value, z);
                    }
                    else if(Value.GetType() == typeof(int))
                    {
                        return Value;
                    }
                }
                if (Value.GetType() == typeof(string))
                {
                    string str = ((string)Value);
                    if (z == typeof(bool?))
                    {
                        // For bool?, blank text becomes null.
                        if (string.IsNullOrWhiteSpace(str)) return null;
                        string s = str.ToLower();
                        // The result is true when the text contains x, j or t, or contains w but
                        // not "wr". For example, "ja", "x" and "wahr" give true, while "nein"
                        // gives false.
                        return s.Contains("x") || s.Contains("j") || s.Contains("t") || (s.Contains("w") && !s.Contains("wr"));
                    }
                    if (z == typeof(bool))
                    {
                        string s = str.ToLower();
                        // These checks must come before the letter test, because both words
                        // contain t and would otherwise both give true. For example, "Inaktiv "
                        // trims and lowers to "inaktiv" and gives true, while "aktiv" gives false.
                        if(s.Trim() == "inaktiv")
                        {
                            return true;
                        }

                        if(s.Trim() == "aktiv")
                        {
                            return false;
                        }

                        return s.Contains("x") || s.Contains("j") || s.Contains("t") || (s.Contains("w") && !s.Contains("wr"));
                    }
                    // These Parse calls throw on bad text, and the outer catch then returns the
                    // original string.
                    if (z == typeof(byte) || z == typeof(byte?)) return byte.Parse(str);
                    if (z == typeof(char) || z == typeof(char?)) return char.Parse(str);
                    if (z == typeof(sbyte) || z == typeof(sbyte?)) return sbyte.Parse(str);
                    if (z == typeof(Int16) || z == typeof(Int16?)) return Int16.Parse(str);
                    if (z == typeof(Int32) || z == typeof(Int32?))
                    {
                        // Blank text gives null for int? and 0 for int.
                        if (string.IsNullOrWhiteSpace(str))
                        {
                            if (typeof(T) == typeof(Int32?))
                            {
                                return null;
                            }
                            else
                            {
                                return 0;
                            }
                        }

                        if (Int32.TryParse(str, out var intValue)) return intValue;

                        // Text that parses as a date gives 3 when the date is before now, and 1
                        // otherwise.
                        if (DateTime.TryParse(str, out var date))
                        {
                            if (date < DateTime.Now) return 3;
                            else return 1;
                        }


                        // The single letters m, w and n map to Anrede.Herr, Frau and Unternehmen
                        // as int; any other text gives null.
                        if (str == "m") return (int)Anrede.Herr;
                        if (str == "w") return (int)Anrede.Frau;
                        if (str == "n") return (int)Anrede.Unternehmen;

                        return null;
                    }

                    if (z == typeof(Int64) || z == typeof(Int64?)) return Int64.Parse(str);
                    if (z == typeof(UInt16) || z == typeof(UInt16?)) return UInt16.Parse(str);
                    if (z == typeof(UInt32) || z == typeof(UInt32?)) return UInt32.Parse(str);
                    if (z == typeof(UInt64) || z == typeof(UInt64?)) return UInt64.Parse(str);
                    // The comma is replaced by a dot before invariant parsing, so "1,5" reads as
                    // 1.5.
                    if (z == typeof(Single) || z == typeof(Single?)) return Single.Parse(str.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                    if (z == typeof(Double) || z == typeof(Double?)) return str.ToDoubleInvariant();
                    if (z == typeof(Decimal) || z == typeof(Decimal?)) return str.ToDecimalInvariant();
                    if (z == typeof(DateTime) || z == typeof(DateTime?) || z == typeof(DateTime) || z == typeof(DateTime?))
                    {
                        // This all-zero timestamp becomes today's date at midnight instead of
                        // being parsed.
                        if (str == @"0000-00-00 00:00:00")
                        {
                            return DateTime.Now.Date;
                        }
                        else
                        {
                            return DateTime.Parse(str);
                        }
                    }
                    if (z == typeof(string)) return str;
                }
                else
                {
                    // Non-string values go through Convert, which throws on input it cannot
                    // convert. For example, a double 2.6 for an int property gives 3, because
                    // Convert.ToInt32 rounds.
                    Type y = z;
                    if (y == typeof(bool) || z == typeof(bool?))
                    {
                        return Convert.ToBoolean(Value);
                    }
                    if (y == typeof(byte) || z == typeof(byte?))
                    {
                        return Convert.ToByte(Value);
                    }
                    if (y == typeof(char) || z == typeof(char?))
                    {
                        return Convert.ToChar(Value);
                    }
                    if (y == typeof(sbyte) || z == typeof(sbyte?))
                    {
                        return Convert.ToSByte(Value);
                    }
                    if (y == typeof(Int16) || z == typeof(Int16?))
                    {
                        return Convert.ToInt16(Value);
                    }
                    if (y == typeof(Int32) || z == typeof(Int32?))
                    {
                        return Convert.ToInt32(Value);
                    }
                    if (y == typeof(Int64) || z == typeof(Int64?))
                    {
                        return Convert.ToInt64(Value);
                    }
                    if (y == typeof(UInt16) || z == typeof(UInt16?))
                    {
                        return Convert.ToUInt16(Value);
                    }
                    if (y == typeof(UInt32) || z == typeof(UInt32?))
                    {
                        return Convert.ToUInt32(Value);
                    }
                    if (y == typeof(UInt64) || z == typeof(UInt64?))
                    {
                        return Convert.ToUInt64(Value);
                    }
                    if (y == typeof(Single) || z == typeof(Single?))
                    {
                        return Convert.ToSingle(Value);
                    }
                    if (y == typeof(Double) || z == typeof(Double?))
                    {
                        return Convert.ToDouble(Value);
                    }
                    if (y == typeof(Decimal) || z == typeof(Decimal?))
                    {
                        return Convert.ToDecimal(Value);
                    }
                    if (y == typeof(DateTime) || z == typeof(DateTime?) || y == typeof(DateTime) || z == typeof(DateTime?))
                    {
                        return Convert.ToDateTime(Value);
                    }
                    if (y == typeof(string))
                    {
                        return Convert.ToString(Value);
                    }
                }
            }
            catch (Exception)
            { }
            // Reached when no rule matched or a conversion threw, and the input is returned
            // unchanged. A null input makes GetType throw inside the try and so comes back as
            // null.
            return Value;
        }
    }

    public class ImportZuordnungsSource
    {
    }
}
