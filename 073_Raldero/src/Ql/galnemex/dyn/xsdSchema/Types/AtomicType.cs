/*
 * Holds the restriction facets of a simple XSD value type and checks string values against them.
 * Each facet starts from the same facet of the base type. Each facet also gets a callback that
 * throws ArgumentException when a restriction would widen the inherited facet or contradict a
 * sibling facet. GetValidationError normalizes whitespace and then tests patterns, the enumeration
 * and lengths. For a float, double or decimal T it also tests bounds and digit counts, and it
 * returns the first failure message or null. CreateXml turns that message into an exception or
 * writes the value as an element.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using Raldero.emaw.dyn.xmlDocument;
using System.Text;
using Raldero.emaw.dyn.xsdSchema.Types.Constrains;

namespace Raldero.emaw.dyn.xsdSchema.Types
{
    /// <summary>
    /// T decides whether numbers are checked: only float, double and decimal turn on the bound and
    /// digit checks in GetValidationError, and any other T is validated by its text facets alone.
    /// </summary>
    public class AtomicType<T> : SimpleType, IAtomicConstrains, IListConstrains
    {
        /// <summary>
        /// Each inner array is one set of alternative patterns; the Pattern getter joins each set
        /// into one alternation, and GetValidationError tests every joined set against the value.
        /// </summary>
        protected string[][] PatternList = null;

        /// <summary>
        /// Null means no enumeration restriction; it starts as the base type's array.
        /// </summary>
        protected string[] EnumerationList = null;

        public Constraint<ulong> Length { get; }
        public Constraint<ulong> MinLength { get; }
        public Constraint<ulong> MaxLength { get; }
        public Constraint<string[]> Pattern { get; }
        public Constraint<ulong> TotalDigits { get; }
        public Constraint<ulong> FractionDigits { get; }
        public Constraint<decimal> MaxInclusive { get; }
        public Constraint<decimal> MaxExclusive { get; }
        public Constraint<decimal> MinInclusive { get; }
        public Constraint<decimal> MinExclusive { get; }

        public Constraint<string[]> Enumeration { get; }
        public Constraint<WhiteSpaceEnum> WhiteSpace { get; }

        /// <summary>
        /// Every facet is built from the base type's facet of the same name, or from null for a
        /// type without a base; the callbacks receive whether a value was already present, the old
        /// value and the proposed one, and reject the proposal by throwing.
        /// </summary>
        internal AtomicType(string name, AtomicType<T> baseType) : base(name, baseType)
        {
            // A restriction may only raise the minimum length: with an inherited 2, a new 1 throws
            // and a new 3 passes as long as it does not exceed MaxLength.
            this.MinLength = new FixableConstraint<ulong>(baseType?.MinLength, (wasSet, oldMinlength, newMinlength) =>
            {
                if (wasSet && oldMinlength > newMinlength)
                {
                    throw new ArgumentException($"Die min. Länge von {Name} darf bei der Vererbung von {baseType?.Name} nicht verringert werden");
                }
                // MaxLength is assigned after this facet in the constructor, hence the null check
                // before reading it.
                if (MaxLength != null && MaxLength.TryGetValue(out var max) && max < newMinlength)
                {
                    throw new ArgumentException("Die min. Länge von " + Name + " darf nicht größer sein als die max. Länge erlaubt");
                }
            });
            // Mirror of MinLength: the maximum may only shrink and may not drop below MinLength,
            // so a min of 5 with a new max of 4 throws.
            this.MaxLength = new FixableConstraint<ulong>(baseType?.MaxLength, (wasSet, oldMaxlength, newMaxlength) =>
            {
                if (wasSet && oldMaxlength < newMaxlength)
                {
                    throw new ArgumentException($"Die max. Länge von {Name} darf bei der Vererbung von {baseType?.Name} nicht erhöht werden");
                }
                if (MinLength.TryGetValue(out var min) && min > newMaxlength)
                {
                    throw new ArgumentException("Die max. Länge von " + Name + " darf nicht kleiner sein als die min. Länge erlaubt");
                }
            });
            // A fixed length cannot change once present and must lie within MinLength and
            // MaxLength: min 2 and max 4 accept 3 but reject 5.
            this.Length = new FixableConstraint<ulong>(baseType?.Length, (wasSet, oldLength, newLength) =>
            {
                if (wasSet && oldLength != newLength)
                {
                    throw new ArgumentException($"Die Länge von {Name} darf sich bei der Vererbung von {baseType?.Name} nicht ändern");
                }
                if (MinLength.TryGetValue(out var min) && min > newLength)
                {
                    throw new ArgumentException($"Die Länge von {Name} darf nicht kleiner sein als vorherige angaben von min_length");
                }
                if (MaxLength.TryGetValue(out var max) && max < newLength)
                {
                    throw new ArgumentException($"Die Länge von {Name} darf nicht größer sein als vorherige angaben von max_length");
                }
            });
            // Starts from the base type's list, or from an empty one; the Pattern setter assigns a
            // new array instead of writing into this one, so the base type's list stays as it was.
            this.PatternList = baseType?.PatternList ?? new string[0][];
            // The setter adds the new set only when no existing set is already a subset of it,
            // because such a set is at least as strict. It then swaps every existing set that
            // contains all the new patterns for the new set, and Distinct drops the duplicates,
            // which share one array reference. The getter turns each set into one alternation, so
            // [a,b] becomes (?:a)|(?:b).
            this.Pattern = new NonFixableConstraint<string[]>(patternConstraint =>
            {
                if (patternConstraint != null && patternConstraint.Any())
                {
                    patternConstraint = patternConstraint.Distinct().ToArray();
                    if (PatternList.All(p => p.Any(_ => !patternConstraint.Contains(_))))
                    {
                        // Example: existing [[a,b,c]] and new [a,b]. The set [a,b,c] has c outside
                        // the new set, so [a,b] is appended, [a,b,c] is replaced by it, and
                        // Distinct leaves [[a,b]]. A new [a,b,c,d] checked against [[a,b]] is not
                        // added at all.
                        this.PatternList = PatternList.Concat(new[] { patternConstraint }).Select(p =>
                        {
                            if (!patternConstraint.Any(_ => !p.Contains(_))) return patternConstraint;
                            return p;
                        }).Distinct().ToArray();

                    }
                }
            }, () => this.PatternList.Select(p => $"(?:{string.Join(")|(?:", p)})").ToArray());

            this.EnumerationList = baseType?.EnumerationList;

            // A restriction must be a subset of the inherited enumeration and then replaces it:
            // with an inherited [x,y], a new [x] passes and [x,z] throws. A null value leaves the
            // list unchanged, and without an inherited list any values are accepted.
            this.Enumeration = new NonFixableConstraint<string[]>(EnumConstraint =>
            {
                if (EnumConstraint != null)
                {
                    if (EnumerationList != null)
                    {
                        if (EnumConstraint.Any(_ => !EnumerationList.Contains(_)))
                        {
                            throw new ArgumentException($"Die Enumeration für den Typen {Name} enthält Elemente die im BaseTyp {baseType?.Name} nicht vorhanden sind.");
                        }
                    }
                    EnumerationList = EnumConstraint;
                }
            }, () => EnumerationList);
            // Only xs:string and types below it may use preserve or replace, while collapse passes
            // every check here. Strength runs preserve, replace, collapse, and a restriction may
            // not loosen it: an inherited replace accepts replace or collapse but rejects
            // preserve, and an inherited collapse rejects anything else.
            this.WhiteSpace = new FixableConstraint<WhiteSpaceEnum>(baseType?.WhiteSpace, (isSet, oldWhiteSpace, newWhiteSpace) =>
            {
                if (newWhiteSpace != WhiteSpaceEnum.Collapse)
                {
                    ElementType type = this;
                    // Walks up the base types until xs:string; null means it does not derive from it.
                    while (type is AtomicType<T> && type.Name != "{http://www.w3.org/2001/XMLSchema}:string")
                    {
                        type = type.BaseType;
                    }
                    if (type == null)
                    {
                        throw new Exception("der Typ " + name + " leitet nicht von {http://www.w3.org/2001/XMLSchema}:string ab daher ist nur whiteSpace=collapsed erlaubt.");
                    }
                    if (isSet && (oldWhiteSpace == WhiteSpaceEnum.Collapse || (oldWhiteSpace == WhiteSpaceEnum.Replace && newWhiteSpace == WhiteSpaceEnum.Preserve)))
                    {
                        throw new ArgumentException($"der Typ {name} darf den whiteSpace nicht stärker beschränken als sein BaseTyp {baseType?.Name}.");
                    }
                }
            });
            // The inclusive maximum may only shrink, must be at least MinInclusive and strictly
            // above MinExclusive, and is rejected when MaxExclusive.IsSetLocal() holds. Otherwise
            // an existing MaxExclusive must be greater than it, so an exclusive 10 accepts 9 but
            // rejects 10.
            MaxInclusive = new FixableConstraint<decimal>(baseType?.MaxInclusive, (wasSet, oldMax, newMax) =>
            {
                if (wasSet && oldMax < newMax)
                {
                    throw new ArgumentException($"Der max. Wert(inkl.) von {Name} darf bei der Vererbung von {baseType?.Name} nicht erhöht werden");
                }
                if (MinInclusive != null && MinInclusive.TryGetValue(out var min) && min > newMax)
                {
                    throw new ArgumentException("Der max. Wert(inkl.) von " + Name + " darf nicht kleiner sein als der min. Wert(inkl.)");
                }
                if (MinExclusive != null && MinExclusive.TryGetValue(out var minExclus) && minExclus >= newMax)
                {
                    throw new ArgumentException("Der max. Wert(inkl.) von " + Name + " darf nicht kleiner oder gleich dem min. Wert(exkl.) sein");
                }
                if (MaxExclusive != null && MaxExclusive.TryGetValue(out var max_excl))
                {
                    if (MaxExclusive.IsSetLocal())
                    {
                        throw new ArgumentException("Der Typ " + Name + " darf nicht gleichzeitig ein max. Wert(inkl.) und ein max. Wert(exkl.) haben");
                    }

                    if (max_excl <= newMax)
                    {
                        throw new ArgumentException("Der max. Wert(inkl.) von " + Name + " darf nicht kleiner sein als der max. Wert(exkl.) seines Basistyps " + baseType?.Name);
                    }
                }
            });
            // The exclusive maximum may only shrink and must lie strictly above both minimums. An
            // existing MaxInclusive must be at least as large, so an inclusive 10 accepts an
            // exclusive 10 but rejects 11.
            MaxExclusive = new FixableConstraint<decimal>(baseType?.MaxExclusive, (wasSet, oldMax, newMax) =>
            {
                if (wasSet && oldMax < newMax)
                {
                    throw new ArgumentException($"Der max. Wert(exkl.) von {Name} darf bei der Vererbung von {baseType?.Name} nicht erhöht werden");
                }
                if (MinInclusive != null && MinInclusive.TryGetValue(out var min) && min >= newMax)
                {
                    throw new ArgumentException("Der max. Wert(exkl.) von " + Name + " darf nicht kleiner oder gleich dem min. Wert(inkl.) sein");
                }
                if (MinExclusive != null && MinExclusive.TryGetValue(out var minExclus) && minExclus >= newMax)
                {
                    throw new ArgumentException("Der max. Wert(exkl.) von " + Name + " darf nicht kleiner oder gleich dem min. Wert(exkl.) sein");
                }
                if (MaxInclusive.TryGetValue(out var max_incl))
                {
                    if (MaxInclusive.IsSetLocal())
                    {
                        throw new ArgumentException("Der Typ " + Name + " darf nicht gleichzeitig ein max. Wert(inkl.) und ein max. Wert(exkl.) haben");
                    }
                    if (max_incl < newMax)
                    {
                        throw new ArgumentException($"Der max. Wert(exkl.) von {Name} darf nicht kleiner oder gleich dem max. Wert(inkl.) seines Basistyps {baseType?.Name} sein");
                    }
                }
            });
            // The exclusive minimum may only rise and must lie strictly below both maximums. An
            // existing MinInclusive may not exceed it, so an inclusive 5 accepts an exclusive 5 or
            // 6 but rejects 4.
            this.MinExclusive = new FixableConstraint<decimal>(baseType?.MinExclusive, (wasSet, oldMin, newMin) =>
            {
                if (wasSet && oldMin > newMin)
                {
                    throw new ArgumentException($"Der min. Wert(exkl.) von {Name} darf bei der Vererbung von {baseType?.Name} nicht herabgesetzt werden");
                }
                if (MaxInclusive.TryGetValue(out var max) && max <= newMin)
                {
                    throw new ArgumentException("Der min. Wert(exkl.) von " + Name + " darf nicht größer oder gleich dem max. Wert(inkl.) sein");
                }
                if (MaxExclusive.TryGetValue(out var maxExclus) && maxExclus <= newMin)
                {
                    throw new ArgumentException("Der min. Wert(exkl.) von " + Name + " darf nicht größer oder gleich dem max. Wert(exkl.) sein");
                }
                if (MinInclusive != null && MinInclusive.TryGetValue(out var min_incl))
                {
                    if (MinInclusive.IsSetLocal())
                    {
                        throw new ArgumentException("Der Typ " + Name + " darf nicht gleichzeitig ein min. Wert(inkl.) und ein min. Wert(exkl.) haben");
                    }
                    if (min_incl > newMin)
                    {
                        throw new ArgumentException("Der min. Wert(exkl.) von " + Name + " darf nicht kleiner sein als der min. Wert(inkl.) seines Basistyps " + baseType?.Name);
                    }
                }
            });
            // The inclusive minimum may only rise, may equal MaxInclusive but must stay below
            // MaxExclusive, and is rejected when MinExclusive.IsSetLocal() holds. Otherwise an
            // existing exclusive 5 accepts 5 or 6 and rejects 4.
            this.MinInclusive = new FixableConstraint<decimal>(baseType?.MinInclusive, (wasSet, oldMin, newMin) =>
            {
                if (wasSet && oldMin > newMin)
                {
                    throw new ArgumentException($"Der min. Wert(inkl.) von {Name} darf bei der Vererbung von {baseType?.Name} nicht herabgesetzt werden");
                }
                if (MaxInclusive.TryGetValue(out var max) && max < newMin)
                {
                    throw new ArgumentException("Der min. Wert(inkl.) von " + Name + " darf nicht größer sein als der max. Wert(inkl.)");
                }
                if (MaxExclusive.TryGetValue(out var maxExclus) && maxExclus <= newMin)
                {
                    throw new ArgumentException("Der min. Wert(inkl.) von " + Name + " darf nicht größer oder gleich dem max. Wert(exkl.) sein");
                }
                if (MinExclusive.TryGetValue(out var min_excl))
                {
                    if (MinExclusive.IsSetLocal())
                    {
                        throw new ArgumentException("Der Typ " + Name + " darf nicht gleichzeitig ein min. Wert(inkl.) und ein min. Wert(exkl.) haben");
                    }
                    if (min_excl > newMin)
                    {
                        throw new ArgumentException($"Der min. Wert(inkl.) von {Name} darf nicht kleiner oder gleich dem min. Wert(exkl.) seines Basistyps {baseType?.Name} sein");
                    }
                }
            });
            // The total digit count may only shrink. When the current FractionDigits exceeds the
            // new total, it is an error if FractionDigits.IsSetLocal() holds; otherwise
            // FractionDigits is lowered to the total, so an inherited 4 with a totalDigits of 3
            // becomes 3.
            TotalDigits = new FixableConstraint<ulong>(baseType?.TotalDigits, (wasSet, oldTotal, newTotal) =>
            {
                if (wasSet && oldTotal < newTotal)
                {
                    throw new ArgumentException($"Die Anzahl der Stellen von {Name} darf bei der Vererbung von {baseType?.Name} nicht erhöht werden");
                }
                if (FractionDigits != null && FractionDigits.TryGetValue(out var fraction) && fraction > newTotal)
                {
                    if (FractionDigits.IsSetLocal())
                    {
                        throw new ArgumentException("Die GesamtAnzahl der Kommastellen von " + Name + " darf nicht kleiner als die Anzahl der Nachkommastellen sein");
                    }
                    FractionDigits.SetFixableConstraint(newTotal, false);
                }

            });
            // Fraction digits may only shrink and may not exceed TotalDigits, which is already
            // assigned at this point: a total of 5 accepts 2 but rejects 6.
            FractionDigits = new FixableConstraint<ulong>(baseType?.FractionDigits, (wasSet, oldFraction, newFraction) =>
            {
                if (wasSet && oldFraction < newFraction)
                {
                    throw new ArgumentException($"Die Anzahl der Nachkommastellen von {Name} darf bei der Vererbung von {baseType?.Name} nicht erhöht werden");
                }
                if (TotalDigits.TryGetValue(out var total) && total < newFraction)
                {
                    throw new ArgumentException("Die Anzahl der Nachkommastellen von " + Name + " darf nicht größer als die Gesamtanzahl der Stellen sein");
                }

            });
        }


        /// <summary>
        /// Copies the text between whitespace runs in slices. Each run is dropped, or with
        /// CollapseWhitespaces replaced by one space. tab marks where the next slice starts, and
        /// isCol says whether the previous character was whitespace. Example with collapse on "a
        /// b": at index 1, "a" and a space are appended and tab becomes 2; index 2 moves tab to 3;
        /// the tail then appends "b", giving "a b". Without collapse the result is "ab".
        /// </summary>
        static private string WhiteSpaceReplace(string Text, bool CollapseWhitespaces)
        {
            var tab = 0;
            int i = 0;

            var isCol = false;
            var sb = new StringBuilder();
            foreach (var _ in Text)
            {
                if (char.IsWhiteSpace(_))
                {
                    if (!isCol)
                    {
                        isCol = true;
                        if (i > tab)
                        {
                            sb.Append(Text.Substring(tab, i - tab));
                        }

                        if (CollapseWhitespaces)
                        {
                            sb.Append(" ");
                        }

                        // The next slice starts after this character, and further whitespace in
                        // the same run advances tab in the else branch.
                        tab = i + 1;
                    }
                    else
                    {
                        tab++;
                    }
                }
                else
                {
                    isCol = false;
                }
                i++;
            }
            // Appends the text after the last whitespace run; a string ending in whitespace adds
            // nothing here.
            if (i > tab && tab < Text.Length)
            {
                sb.Append(Text.Substring(tab, i - tab));
            }

            return sb.ToString();
        }


        /// <summary>
        /// Returns null when the value passes, otherwise the message for the first failed check.
        /// The order is patterns, then the enumeration, then lengths, then numeric bounds and digit
        /// counts. Every check after the whitespace step sees the normalized value.
        /// </summary>
        internal override string GetValidationError(string Value)
        {
            if (WhiteSpace.TryGetValue(out var wSpace) && wSpace != WhiteSpaceEnum.Preserve)
            {
                Value = WhiteSpaceReplace(Value, wSpace == WhiteSpaceEnum.Collapse);

            }
            if (Pattern.TryGetValue(out var patternConstraint))
            {
                foreach (var pattern in patternConstraint)
                {
                    // Every pattern set has to match; the first set that fails decides the
                    // message.
                    if (!Regex.IsMatch(Value, $@"^{pattern}$"))
                    {
                        return $"Ungültiger Wert \"{Value}\" für {Name}: Verstoß gegen Pattern {pattern}";
                    }
                }
            }
            if (Enumeration.TryGetValue(out var enumerationConstraint) && enumerationConstraint != null)
            {
                if (!enumerationConstraint.Contains(Value))
                {
                    // Value is already normalized, so an entry also counts when the same
                    // normalization applied to the entry equals it; with preserve only the exact
                    // Contains comparison applies.
                    if (wSpace == WhiteSpaceEnum.Preserve || enumerationConstraint.All(_ => Value != WhiteSpaceReplace(_, wSpace == WhiteSpaceEnum.Collapse)))
                    {
                        return $"Ungültiger Wert \"{Value}\" für {Name}: Kein Teil der Enumeration";
                    }
                }
            }
            // Lengths count UTF-16 chars of the normalized value.
            if (Length.TryGetValue(out var length) && length != (ulong)Value.Length)
            {
                return $"Ungültiger Wert \"{Value}\" für {Name}: Erwartete Länge {length}";
            }
            if (MinLength.TryGetValue(out var minLength) && minLength > (ulong)Value.Length)
            {
                return $"Ungültiger Wert \"{Value}\" für {Name}: Minimal erlaubte Länge {minLength}";
            }
            if (MaxLength.TryGetValue(out var maxLength) && maxLength < (ulong)Value.Length)
            {
                return $"Ungültiger Wert \"{Value}\" für {Name}: Maximal erlaubte Länge {maxLength}";
            }
            decimal? numericValue = null;
            // Only these three types of T yield a number, and any other T skips every check below.
            // Parse throws on text that is not numeric instead of returning a message.
            if (typeof(T) == typeof(float)) numericValue = (decimal)float.Parse(Value);
            else if (typeof(T) == typeof(double)) numericValue = (decimal)double.Parse(Value);
            else if (typeof(T) == typeof(decimal)) numericValue = decimal.Parse(Value);

            if (numericValue != null)
            {
                if (MaxExclusive.TryGetValue(out var max_excl) && max_excl <= numericValue)
                {
                    return $"Ungültiger Wert \"{Value}\" für {Name}: Maximal erlaubter Wert(excl.) {max_excl}";
                }
                if (MinExclusive.TryGetValue(out var min_excl) && min_excl >= numericValue)
                {
                    return $"Ungültiger Wert \"{Value}\" für {Name}: Minimal erlaubter Wert(excl.) {min_excl}";
                }
                if (MaxInclusive.TryGetValue(out var max_incl) && max_incl < numericValue)
                {
                    return $"Ungültiger Wert \"{Value}\" für {Name}: Maximal erlaubter Wert(incl.) {max_incl}";
                }
                if (MinInclusive.TryGetValue(out var min_incl) && min_incl > numericValue)
                {
                    return $"Ungültiger Wert \"{Value}\" für {Name}: Minimal erlaubter Wert(incl.) {min_incl}";
                }

                // Digits are counted as characters, minus one for a decimal point: "123.45" counts
                // 5, so a TotalDigits of 4 rejects it.
                if (TotalDigits.TryGetValue(out var Totalnums) && Totalnums < (ulong)(Value.Length - (Value.Contains(".") ? 1 : 0)))
                {
                    return $"Ungültiger Wert \"{Value}\" für {Name}: max. Erwartete Anzahl an Ziffern {Totalnums}";
                }
                if (FractionDigits.TryGetValue(out var FractionDigitsNums))
                {
                    // Counts the characters after the first point: "123.45" has 2.
                    if (FractionDigitsNums < (ulong)(Value.Contains(".") ? Value.Split('.')[1].Length : 0))
                    {
                        return $"Ungültiger Wert \"{Value}\" für {Name}: max. Erwartete Anzahl an Kommastellen {FractionDigitsNums}";
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// rootElement is cast to XmlValue and its text is validated. A failure is thrown as an
        /// Exception carrying the message. The element written holds the text as given, not the
        /// normalized form.
        /// </summary>
        internal override XElement CreateXml(XsdSchema schema, XmlElement rootElement, XNamespace ns, string name)
        {
            var value = ((XmlValue)rootElement).ValueString;
            var error = GetValidationError(value);
            if (!string.IsNullOrWhiteSpace(error))
            {
                throw new Exception(error);
            }

            return new XElement(AddNameSpace(ns, name), value);
        }
    }
}
