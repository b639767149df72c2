// Stand-in for DevExpress.Data (DevExpress.Data.Filtering), not served here: the criteria language as
// the parts store it (filters of dynamic groups, token filters, display and ribbon conditions).
// CriteriaOperator.Parse reads the text into the operator tree that ExpressionEvaluator walks, and
// ToString/LegacyToString write a tree back as text that Parse reads again.
// Read: [Property] and [Path.To.Property] (also unbracketed), 'text' ('' inside), numbers (suffix m, f, d, L),
// #date#, {guid}, True/False/Null, ? parameters; = == <> != < <= > >= Like, Is [Not] Null, [Not] In (...),
// [Not] Between (a, b), And/&&, Or/||, Not/!, + - * / %, functions Name(args) (FunctionOperatorType or a
// registered custom function), and [Collection][condition] (Exists), optionally .Count()/.Exists()/.Sum(x)/...
using System.Globalization;
using System.Text;
using DevExpress.Data.Filtering.Exceptions;

namespace DevExpress.Data.Filtering
{
    public abstract partial class CriteriaOperator
    {
        public static CriteriaOperator Parse(string criteria, params object[] parameters) =>
            string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaParser(criteria, parameters).ParseAll();

        public override string ToString() => CriteriaWriter.Write(this);

        /// <summary>
        /// Gives the same text as ToString here. The library's LegacyToString writes the older form
        /// of the criteria syntax.
        /// </summary>
        public string LegacyToString() => ToString();

        public static string ToString(CriteriaOperator criteria) => criteria?.ToString();
    }

    internal sealed class CriteriaParser
    {
        private readonly string text;
        private readonly object[] parameters;
        private int pos;
        private int parameterIndex;

        public CriteriaParser(string text, object[] parameters) { this.text = text; this.parameters = parameters ?? Array.Empty<object>(); }

        public CriteriaOperator ParseAll()
        {
            var result = ParseOr();
            SkipSpace();
            if (pos < text.Length) throw Error("unexpected '" + text.Substring(pos) + "'");
            return result;
        }

        private CriteriaParserException Error(string message) =>
            new CriteriaParserException($"Die Bedingung '{text}' ist fehlerhaft (Zeichen {pos + 1}): {message}");

        private void SkipSpace() { while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++; }

        private bool TrySymbol(string symbol)
        {
            SkipSpace();
            if (string.CompareOrdinal(text, pos, symbol, 0, symbol.Length) != 0) return false;
            pos += symbol.Length;
            return true;
        }

        private void Expect(string symbol) { if (!TrySymbol(symbol)) throw Error("'" + symbol + "' expected"); }

        private static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '.';

        /// <summary>A keyword (case-insensitive) that is not the start of a longer name.</summary>
        private bool TryKeyword(string keyword)
        {
            SkipSpace();
            if (pos + keyword.Length > text.Length || string.Compare(text, pos, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            if (pos + keyword.Length < text.Length && IsNameChar(text[pos + keyword.Length])) return false;
            pos += keyword.Length;
            return true;
        }

        private CriteriaOperator ParseOr()
        {
            var operands = new List<CriteriaOperator> { ParseAnd() };
            while (TryKeyword("Or") || TrySymbol("||")) operands.Add(ParseAnd());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.Or, operands);
        }

        private CriteriaOperator ParseAnd()
        {
            var operands = new List<CriteriaOperator> { ParseNot() };
            while (TryKeyword("And") || TrySymbol("&&")) operands.Add(ParseNot());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.And, operands);
        }

        private CriteriaOperator ParseNot()
        {
            SkipSpace();
            if (TryKeyword("Not") || (pos + 1 < text.Length && text[pos] == '!' && text[pos + 1] != '=' && TrySymbol("!")))
                return new NotOperator(ParseNot());
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            var left = ParseAdditive();
            SkipSpace();
            if (TryKeyword("Is"))
            {
                bool not = TryKeyword("Not");
                if (!TryKeyword("Null")) throw Error("'Null' expected");
                var isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? new NotOperator(isNull) : isNull;
            }
            int save = pos;
            bool negate = TryKeyword("Not");
            CriteriaOperator result = null;
            if (TryKeyword("In")) result = new InOperator(left, ParseList());
            else if (TryKeyword("Between"))
            {
                var bounds = ParseList();
                if (bounds.Count != 2) throw Error("Between needs two values");
                result = new BetweenOperator(left, bounds[0], bounds[1]);
            }
            else if (TryKeyword("Like")) result = new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Like);
            if (result != null) return negate ? new NotOperator(result) : result;
            if (negate) { pos = save; return left; }

            foreach (var (symbol, type) in comparisons)
                if (TrySymbol(symbol)) return new BinaryOperator(left, ParseAdditive(), type);
            return left;
        }

        private static readonly (string, BinaryOperatorType)[] comparisons =
        {
            ("==", BinaryOperatorType.Equal), ("<>", BinaryOperatorType.NotEqual), ("!=", BinaryOperatorType.NotEqual),
            ("<=", BinaryOperatorType.LessOrEqual), (">=", BinaryOperatorType.GreaterOrEqual),
            ("=", BinaryOperatorType.Equal), ("<", BinaryOperatorType.Less), (">", BinaryOperatorType.Greater),
        };

        private List<CriteriaOperator> ParseList()
        {
            Expect("(");
            var items = new List<CriteriaOperator>();
            if (TrySymbol(")")) return items;
            do items.Add(ParseOr()); while (TrySymbol(","));
            Expect(")");
            return items;
        }

        /// <summary>
        /// Only + and - are read at this level, and * / % one level below. The library's parser
        /// also reads the bitwise operators &amp;, | and ^, which end in an 'unexpected' error
        /// here, except that &amp;&amp; is taken as And.
        /// </summary>
        private CriteriaOperator ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (TrySymbol("+")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Plus);
                else if (TrySymbol("-")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Minus);
                else return left;
            }
        }

        private CriteriaOperator ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (TrySymbol("*")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Multiply);
                else if (TrySymbol("/")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Divide);
                else if (TrySymbol("%")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Modulo);
                else return left;
            }
        }

        private CriteriaOperator ParseUnary()
        {
            if (TrySymbol("-")) return new UnaryOperator(UnaryOperatorType.Minus, ParseUnary());
            if (TrySymbol("+")) return new UnaryOperator(UnaryOperatorType.Plus, ParseUnary());
            if (TrySymbol("~")) return new UnaryOperator(UnaryOperatorType.BitwiseNot, ParseUnary());
            return ParsePrimary();
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipSpace();
            if (pos >= text.Length) throw Error("operand expected");
            char c = text[pos];
            if (c == '(') { pos++; var inner = ParseOr(); Expect(")"); return inner; }
            if (c == '[') { pos++; return ParseCollection(new OperandProperty(ReadUntil(']'))); }
            if (c == '\'') return new OperandValue(ReadString());
            if (c == '#') { pos++; return new OperandValue(ParseDate(ReadUntil('#'))); }
            if (c == '{') { pos++; return new OperandValue(Guid.Parse(ReadUntil('}'))); }
            if (c == '?')
            {
                pos++;
                if (parameterIndex >= parameters.Length) throw Error("missing parameter value");
                var p = parameters[parameterIndex++];
                return p as CriteriaOperator ?? new OperandValue(p);
            }
            if (char.IsDigit(c) || (c == '.' && pos + 1 < text.Length && char.IsDigit(text[pos + 1]))) return new OperandValue(ReadNumber());
            if (IsNameChar(c)) return ParseName();
            throw Error("unexpected '" + c + "'");
        }

        private CriteriaOperator ParseName()
        {
            int start = pos;
            while (pos < text.Length && IsNameChar(text[pos])) pos++;
            string name = text.Substring(start, pos - start);
            if (name.Equals("True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
            if (name.Equals("False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
            if (name.Equals("Null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
            SkipSpace();
            if (pos < text.Length && text[pos] == '(')
            {
                var arguments = ParseList();
                if (Enum.TryParse<FunctionOperatorType>(name, true, out var type) && type > FunctionOperatorType.CustomNonDeterministic)
                    return new FunctionOperator(type, arguments);
                return new FunctionOperator(name, arguments.ToArray());
            }
            return ParseCollection(new OperandProperty(name));
        }

        /// <summary>[Collection][condition] with an optional .Aggregate(expression); a plain property otherwise.</summary>
        private CriteriaOperator ParseCollection(OperandProperty property)
        {
            SkipSpace();
            if (pos >= text.Length || text[pos] != '[') return property;
            pos++;
            CriteriaOperator condition = null;
            if (!TrySymbol("]")) { condition = ParseOr(); Expect("]"); }
            var aggregate = Aggregate.Exists;
            CriteriaOperator expression = null;
            if (TrySymbol("."))
            {
                int start = pos;
                while (pos < text.Length && IsNameChar(text[pos])) pos++;
                if (!Enum.TryParse(text.Substring(start, pos - start), true, out aggregate)) throw Error("unknown aggregate");
                var arguments = ParseList();
                expression = arguments.FirstOrDefault();
            }
            return aggregate == Aggregate.Exists && expression == null
                ? new ContainsOperator(property, condition)
                : new AggregateOperand(property, expression, aggregate, condition);
        }

        private string ReadUntil(char end)
        {
            var sb = new StringBuilder();
            while (pos < text.Length && text[pos] != end)
            {
                if (text[pos] == '\\' && pos + 1 < text.Length) pos++;
                sb.Append(text[pos++]);
            }
            if (pos >= text.Length) throw Error("'" + end + "' expected");
            pos++;
            return sb.ToString();
        }

        private string ReadString()
        {
            pos++;
            var sb = new StringBuilder();
            while (true)
            {
                if (pos >= text.Length) throw Error("unterminated string");
                if (text[pos] == '\'')
                {
                    if (pos + 1 < text.Length && text[pos + 1] == '\'') { sb.Append('\''); pos += 2; continue; }
                    pos++;
                    return sb.ToString();
                }
                sb.Append(text[pos++]);
            }
        }

        private object ReadNumber()
        {
            int start = pos;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) pos++;
            if (pos < text.Length && (text[pos] == 'e' || text[pos] == 'E') && pos + 1 < text.Length && (char.IsDigit(text[pos + 1]) || text[pos + 1] == '-' || text[pos + 1] == '+'))
            {
                pos += 2;
                while (pos < text.Length && char.IsDigit(text[pos])) pos++;
            }
            string number = text.Substring(start, pos - start);
            char suffix = pos < text.Length ? char.ToLowerInvariant(text[pos]) : '\0';
            var ci = CultureInfo.InvariantCulture;
            try
            {
                switch (suffix)
                {
                    case 'm': pos++; return decimal.Parse(number, NumberStyles.Float, ci);
                    case 'f': pos++; return float.Parse(number, NumberStyles.Float, ci);
                    case 'd': pos++; return double.Parse(number, NumberStyles.Float, ci);
                    case 'l': pos++; return long.Parse(number, ci);
                }
                if (number.Contains('.') || number.Contains('e') || number.Contains('E')) return double.Parse(number, NumberStyles.Float, ci);
                return int.TryParse(number, NumberStyles.Integer, ci, out var i) ? i : long.Parse(number, ci);
            }
            catch (FormatException) { throw Error("invalid number '" + number + "'"); }
        }

        private DateTime ParseDate(string value)
        {
            string[] formats = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF" };
            if (DateTime.TryParseExact(value.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            throw Error("invalid date '" + value + "'");
        }
    }

    /// <summary>Writes an operator tree as criteria text in the form CriteriaParser reads.</summary>
    internal static class CriteriaWriter
    {
        public static string Write(CriteriaOperator op) => op switch
        {
            null => string.Empty,
            OperandValue v => Value(v.Value),
            OperandProperty p => "[" + p.PropertyName?.Replace("\\", "\\\\").Replace("]", "\\]") + "]",
            NotOperator n => n.Operand is UnaryOperator { OperatorType: UnaryOperatorType.IsNull } u
                ? Inner(u.Operand) + " Is Not Null"
                : "Not " + Inner(n.Operand),
            UnaryOperator u => u.OperatorType switch
            {
                UnaryOperatorType.IsNull => Inner(u.Operand) + " Is Null",
                UnaryOperatorType.Minus => "-" + Inner(u.Operand),
                UnaryOperatorType.Plus => "+" + Inner(u.Operand),
                UnaryOperatorType.BitwiseNot => "~" + Inner(u.Operand),
                _ => "Not " + Inner(u.Operand),
            },
            GroupOperator g => string.Join(g.OperatorType == GroupOperatorType.And ? " And " : " Or ", g.Operands.Select(Inner)),
            BinaryOperator b => Inner(b.LeftOperand) + " " + Symbol(b.OperatorType) + " " + Inner(b.RightOperand),
            InOperator i => Inner(i.LeftOperand) + " In (" + string.Join(", ", i.Operands.Select(Write)) + ")",
            BetweenOperator bt => Inner(bt.TestExpression) + " Between(" + Write(bt.BeginExpression) + ", " + Write(bt.EndExpression) + ")",
            FunctionOperator f => f.OperatorType == FunctionOperatorType.Custom || f.OperatorType == FunctionOperatorType.CustomNonDeterministic
                ? (f.Operands.FirstOrDefault() as OperandValue)?.Value + "(" + string.Join(", ", f.Operands.Skip(1).Select(Write)) + ")"
                : f.OperatorType + "(" + string.Join(", ", f.Operands.Select(Write)) + ")",
            AggregateOperand a => Write(a.CollectionProperty) + "[" + Write(a.Condition) + "]"
                + (a.AggregateType == Aggregate.Exists && a.AggregatedExpression is null ? "" : "." + a.AggregateType + "(" + Write(a.AggregatedExpression) + ")"),
            _ => throw new NotSupportedException(op.GetType().Name),
        };

        /// <summary>An operand inside another operator: anything but a value, property or function is bracketed.</summary>
        private static string Inner(CriteriaOperator op) =>
            op is null or OperandValue or OperandProperty or FunctionOperator or AggregateOperand ? Write(op) : "(" + Write(op) + ")";

        /// <summary>
        /// Any operator type without a case here throws NotSupportedException. The library writes
        /// every BinaryOperatorType as text, the bitwise ones included.
        /// </summary>
        private static string Symbol(BinaryOperatorType type) => type switch
        {
            BinaryOperatorType.Equal => "=",
            BinaryOperatorType.NotEqual => "<>",
            BinaryOperatorType.Greater => ">",
            BinaryOperatorType.Less => "<",
            BinaryOperatorType.LessOrEqual => "<=",
            BinaryOperatorType.GreaterOrEqual => ">=",
            BinaryOperatorType.Like => "Like",
            BinaryOperatorType.Plus => "+",
            BinaryOperatorType.Minus => "-",
            BinaryOperatorType.Multiply => "*",
            BinaryOperatorType.Divide => "/",
            BinaryOperatorType.Modulo => "%",
            _ => throw new NotSupportedException(type.ToString()),
        };

        private static string Value(object value)
        {
            var ci = CultureInfo.InvariantCulture;
            return value switch
            {
                null => "Null",
                string s => "'" + s.Replace("'", "''") + "'",
                char ch => "'" + (ch == '\'' ? "''" : ch.ToString()) + "'",
                bool b => b ? "True" : "False",
                DateTime d => "#" + d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.FFFFFFF", ci).TrimEnd('.') + "#",
                Guid g => "{" + g + "}",
                Enum e => Convert.ToInt64(e, ci).ToString(ci),
                decimal m => m.ToString(ci) + "m",
                float f => f.ToString("R", ci) + "f",
                double dbl => dbl.ToString("R", ci) is var t && (t.Contains('.') || t.Contains('E') || t.Contains('N') || t.Contains('I')) ? t : t + ".0",
                long l => l.ToString(ci) + "L",
                IFormattable n => n.ToString(null, ci),
                _ => "'" + value.ToString().Replace("'", "''") + "'",
            };
        }
    }
}
