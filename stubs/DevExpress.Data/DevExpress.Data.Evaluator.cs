// Stand-in for DevExpress.Data (DevExpress.Data.Filtering.Helpers / .Exceptions), not served here:
// the criteria evaluator that Raldero.Tokens' FilterToken, dynamic groups, display and ribbon conditions use.
// The evaluator walks the criteria tree (properties and paths, values, comparisons, Like, arithmetic, And/Or/Not,
// Is Null, In, Between, functions, collection aggregates) and reads properties through the context descriptor.
using System.Collections;
using System.ComponentModel;

namespace DevExpress.Data.Filtering.Exceptions
{
    public class CriteriaParserException : Exception
    {
        public CriteriaParserException(string message) : base(message) { }
    }
    /// <summary>A criteria names a property that the evaluated object does not have.</summary>
    public class InvalidPropertyPathException : Exception
    {
        public InvalidPropertyPathException(string message) : base(message) { }
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    public class EvaluatorProperty
    {
        public EvaluatorProperty(string propertyPath) { PropertyPath = propertyPath; }
        public string PropertyPath { get; }
    }

    public abstract class EvaluatorContextDescriptor
    {
        public abstract object GetPropertyValue(object source, EvaluatorProperty propertyPath);
    }

    public class EvaluatorContextDescriptorDefault : EvaluatorContextDescriptor
    {
        private readonly PropertyDescriptorCollection properties;
        private readonly Type reflectionType;

        public EvaluatorContextDescriptorDefault(PropertyDescriptorCollection properties) { this.properties = properties; }
        public EvaluatorContextDescriptorDefault(PropertyDescriptorCollection properties, Type reflectionType) { this.properties = properties; this.reflectionType = reflectionType; }
        public EvaluatorContextDescriptorDefault(Type reflectionType) { this.reflectionType = reflectionType; }

        /// <summary>
        /// A property of the source, or a dotted path (Adresse.Ort) walked from it; a name that the
        /// source's type does not have is an invalid property path.
        /// </summary>
        public override object GetPropertyValue(object source, EvaluatorProperty propertyPath)
        {
            if (source == null) return null;
            var property = properties?.Find(propertyPath.PropertyPath, true)
                ?? TypeDescriptor.GetProperties(reflectionType ?? source.GetType()).Find(propertyPath.PropertyPath, true);
            if (property != null) return property.GetValue(source);
            object value = source;
            foreach (var part in propertyPath.PropertyPath.Split('.'))
            {
                if (value == null) return null;
                property = (value == source ? properties?.Find(part, true) : null)
                    ?? TypeDescriptor.GetProperties(value == source && reflectionType != null ? reflectionType : value.GetType()).Find(part, true)
                    ?? throw new Exceptions.InvalidPropertyPathException($"Die Eigenschaft '{propertyPath.PropertyPath}' gibt es in '{(reflectionType ?? source.GetType()).Name}' nicht.");
                value = property.GetValue(value);
            }
            return value;
        }
    }

    public partial class ExpressionEvaluator
    {
        private readonly EvaluatorContextDescriptor descriptor;
        private readonly CriteriaOperator criteria;
        private readonly bool caseSensitive;

        public ExpressionEvaluator(EvaluatorContextDescriptor descriptor, CriteriaOperator criteria, bool caseSensitive)
        {
            this.descriptor = descriptor; this.criteria = criteria; this.caseSensitive = caseSensitive;
        }

        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria, bool caseSensitive)
            : this(new EvaluatorContextDescriptorDefault(properties), criteria, caseSensitive) { }
        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria)
            : this(properties, criteria, true) { }

        public ICollection Filter(IEnumerable objects)
            => objects.Cast<object>().Where(Fit).ToList();

        public bool Fit(object source) => Equals(Eval(criteria, source), true);

        public object Evaluate(object source) => Eval(criteria, source);

        private object Eval(CriteriaOperator op, object source) => op switch
        {
            null => true,
            OperandValue v => v.Value,
            OperandProperty p => descriptor.GetPropertyValue(source, new EvaluatorProperty(p.PropertyName)),
            NotOperator n => Eval(n.Operand, source) is bool b ? !b : null,
            UnaryOperator u => Unary(u.OperatorType, Eval(u.Operand, source)),
            GroupOperator g => g.OperatorType == GroupOperatorType.And
                ? g.Operands.All(o => Equals(Eval(o, source), true))
                : g.Operands.Any(o => Equals(Eval(o, source), true)),
            BinaryOperator b => Binary(Eval(b.LeftOperand, source), Eval(b.RightOperand, source), b.OperatorType),
            InOperator i => Eval(i.LeftOperand, source) is var value && i.Operands.Any(o => Equals(Binary(value, Eval(o, source), BinaryOperatorType.Equal), true)),
            BetweenOperator bt => Eval(bt.TestExpression, source) is var value
                && Equals(Binary(value, Eval(bt.BeginExpression, source), BinaryOperatorType.GreaterOrEqual), true)
                && Equals(Binary(value, Eval(bt.EndExpression, source), BinaryOperatorType.LessOrEqual), true),
            FunctionOperator f => Function(f, f.Operands.Select(o => Eval(o, source)).ToArray()),
            AggregateOperand a => Aggregate(a, Eval(a.CollectionProperty, source) as IEnumerable),
            _ => throw new NotSupportedException(op.GetType().Name),
        };

        private static object Unary(UnaryOperatorType type, object value) => type switch
        {
            UnaryOperatorType.IsNull => value == null,
            UnaryOperatorType.Not => value is bool b ? !b : null,
            UnaryOperatorType.Minus => value == null ? null : Arithmetic(0, value, BinaryOperatorType.Minus),
            UnaryOperatorType.Plus => value,
            _ => value == null ? null : ~Convert.ToInt64(value),
        };

        /// <summary>Exists/Count/Sum/... over the collection's items that meet the condition.</summary>
        private object Aggregate(AggregateOperand a, IEnumerable collection)
        {
            var items = (collection ?? Array.Empty<object>()).Cast<object>()
                .Where(x => a.Condition is null || new ExpressionEvaluator(new EvaluatorContextDescriptorDefault(x.GetType()), a.Condition, caseSensitive).Fit(x))
                .ToList();
            var values = items.Select(x => new ExpressionEvaluator(new EvaluatorContextDescriptorDefault(x.GetType()), a.AggregatedExpression, caseSensitive).Evaluate(x)).Where(v => v != null).ToList();
            return a.AggregateType switch
            {
                Filtering.Aggregate.Exists => items.Count > 0,
                Filtering.Aggregate.Count => items.Count,
                Filtering.Aggregate.Sum => values.Aggregate((object)0, (s, v) => Arithmetic(s, v, BinaryOperatorType.Plus)),
                Filtering.Aggregate.Avg => values.Count == 0 ? null : values.Average(Convert.ToDouble),
                Filtering.Aggregate.Max => values.Count == 0 ? null : values.Aggregate((x, y) => Order(x, y) >= 0 ? x : y),
                Filtering.Aggregate.Min => values.Count == 0 ? null : values.Aggregate((x, y) => Order(x, y) <= 0 ? x : y),
                _ => values.SingleOrDefault(),
            };
        }

        private object Function(FunctionOperator f, object[] args)
        {
            string Text(int i) => args.Length > i ? args[i]?.ToString() : null;
            var comparison = caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            switch (f.OperatorType)
            {
                case FunctionOperatorType.Custom:
                case FunctionOperatorType.CustomNonDeterministic:
                    var custom = CriteriaOperator.GetCustomFunction(Text(0)) ?? throw new NotSupportedException("Funktion " + Text(0));
                    return custom.Evaluate(args.Skip(1).ToArray());
                case FunctionOperatorType.IsNull: return args.Length == 1 ? args[0] == null : args[0] ?? args[1];
                case FunctionOperatorType.IsNullOrEmpty: return string.IsNullOrEmpty(Text(0));
                case FunctionOperatorType.Iif:
                    for (int i = 0; i + 1 < args.Length; i += 2) if (Equals(args[i], true)) return args[i + 1];
                    return args.Length % 2 == 1 ? args[^1] : null;
                case FunctionOperatorType.Contains: return Text(0) != null && Text(1) != null && Text(0).Contains(Text(1), comparison);
                case FunctionOperatorType.StartsWith: return Text(0) != null && Text(1) != null && Text(0).StartsWith(Text(1), comparison);
                case FunctionOperatorType.EndsWith: return Text(0) != null && Text(1) != null && Text(0).EndsWith(Text(1), comparison);
                case FunctionOperatorType.Trim: return Text(0)?.Trim();
                case FunctionOperatorType.Len: return Text(0)?.Length;
                case FunctionOperatorType.Upper: return Text(0)?.ToUpper();
                case FunctionOperatorType.Lower: return Text(0)?.ToLower();
                case FunctionOperatorType.ToStr: return Text(0);
                case FunctionOperatorType.Concat: return string.Concat(args);
                case FunctionOperatorType.Substring:
                    if (Text(0) == null) return null;
                    int start = Convert.ToInt32(args[1]);
                    return args.Length > 2 ? Text(0).Substring(start, Math.Min(Convert.ToInt32(args[2]), Text(0).Length - start)) : Text(0).Substring(start);
                case FunctionOperatorType.Replace: return Text(0)?.Replace(Text(1), Text(2));
                case FunctionOperatorType.CharIndex: return Text(1)?.IndexOf(Text(0), comparison);
                case FunctionOperatorType.Now:
                case FunctionOperatorType.LocalDateTimeNow: return DateTime.Now;
                case FunctionOperatorType.Today:
                case FunctionOperatorType.LocalDateTimeToday: return DateTime.Today;
                case FunctionOperatorType.GetDate: return (args[0] as DateTime?)?.Date;
                case FunctionOperatorType.GetYear: return (args[0] as DateTime?)?.Year;
                case FunctionOperatorType.GetMonth: return (args[0] as DateTime?)?.Month;
                case FunctionOperatorType.GetDay: return (args[0] as DateTime?)?.Day;
                case FunctionOperatorType.AddDays: return (args[0] as DateTime?)?.AddDays(Convert.ToDouble(args[1]));
                case FunctionOperatorType.AddMonths: return (args[0] as DateTime?)?.AddMonths(Convert.ToInt32(args[1]));
                case FunctionOperatorType.AddYears: return (args[0] as DateTime?)?.AddYears(Convert.ToInt32(args[1]));
                case FunctionOperatorType.IsThisYear: return (args[0] as DateTime?)?.Year == DateTime.Today.Year;
                case FunctionOperatorType.IsThisMonth: return (args[0] as DateTime?) is DateTime m && m.Year == DateTime.Today.Year && m.Month == DateTime.Today.Month;
                case FunctionOperatorType.IsOutlookIntervalToday: return (args[0] as DateTime?)?.Date == DateTime.Today;
                case FunctionOperatorType.Abs: return args[0] == null ? null : Math.Abs(Convert.ToDecimal(args[0]));
                case FunctionOperatorType.Round: return args[0] == null ? null : Math.Round(Convert.ToDecimal(args[0]), args.Length > 1 ? Convert.ToInt32(args[1]) : 0);
                case FunctionOperatorType.ToInt: return args[0] == null ? null : Convert.ToInt32(args[0]);
                case FunctionOperatorType.ToLong: return args[0] == null ? null : Convert.ToInt64(args[0]);
                case FunctionOperatorType.ToDouble: return args[0] == null ? null : Convert.ToDouble(args[0]);
                case FunctionOperatorType.ToDecimal: return args[0] == null ? null : Convert.ToDecimal(args[0]);
                // Any function type not listed above, such as GetHour, GetMinute or the DateDiff
                // functions, throws NotSupportedException in this stub, unlike DevExpress, whose
                // evaluator computes them.
                default: throw new NotSupportedException(f.OperatorType.ToString());
            }
        }

        /// <summary>
        /// Comparisons, Like and arithmetic. Equal holds when both sides are null; an ordered
        /// comparison with a null side is false. Enums compare with their number or their name,
        /// numbers of different types by value.
        /// </summary>
        private object Binary(object left, object right, BinaryOperatorType type)
        {
            switch (type)
            {
                case BinaryOperatorType.Plus when left is string || right is string:
                    return left == null || right == null ? null : string.Concat(left, right);
                case BinaryOperatorType.Plus:
                case BinaryOperatorType.Minus:
                case BinaryOperatorType.Multiply:
                case BinaryOperatorType.Divide:
                case BinaryOperatorType.Modulo:
                    return left == null || right == null ? null : Arithmetic(left, right, type);
                case BinaryOperatorType.Like:
                    return left != null && right != null && System.Text.RegularExpressions.Regex.IsMatch(left.ToString(),
                        "^" + System.Text.RegularExpressions.Regex.Escape(right.ToString()).Replace("%", ".*").Replace("_", ".") + "$",
                        caseSensitive ? System.Text.RegularExpressions.RegexOptions.Singleline : System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            if (left == null || right == null)
                return type switch
                {
                    BinaryOperatorType.Equal => left == right,
                    BinaryOperatorType.NotEqual => left != right,
                    _ => false,
                };
            int c = Compare(left, right);
            return type switch
            {
                BinaryOperatorType.Equal => c == 0,
                BinaryOperatorType.NotEqual => c != 0,
                BinaryOperatorType.Greater => c > 0,
                BinaryOperatorType.GreaterOrEqual => c >= 0,
                BinaryOperatorType.Less => c < 0,
                BinaryOperatorType.LessOrEqual => c <= 0,
                _ => throw new NotSupportedException(type.ToString()),
            };
        }

        private int Compare(object left, object right)
        {
            if (left is Enum && right is not Enum) left = right is string ? left.ToString() : Convert.ToInt64(left);
            if (right is Enum && left is not Enum) right = left is string ? right.ToString() : Convert.ToInt64(right);
            if (left is string || right is string)
                return string.Compare(left.ToString(), right.ToString(), caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
            return Order(left, right);
        }

        private static int Order(object left, object right)
        {
            if (IsNumber(left) && IsNumber(right) && left.GetType() != right.GetType())
                return Convert.ToDecimal(left).CompareTo(Convert.ToDecimal(right));
            return Comparer.Default.Compare(left, left.GetType() == right.GetType() ? right : Convert.ChangeType(right, left.GetType()));
        }

        private static bool IsNumber(object value) => value is byte or sbyte or short or ushort or int or uint or long or ulong or float or double or decimal;

        private static object Arithmetic(object left, object right, BinaryOperatorType type)
        {
            if (left is DateTime dl && right is DateTime dr && type == BinaryOperatorType.Minus) return dl - dr;
            if (left is DateTime d && right is TimeSpan t) return type == BinaryOperatorType.Minus ? d - t : d + t;
            if (left is double or float || right is double or float)
            {
                double a = Convert.ToDouble(left), b = Convert.ToDouble(right);
                return type switch { BinaryOperatorType.Plus => a + b, BinaryOperatorType.Minus => a - b, BinaryOperatorType.Multiply => a * b, BinaryOperatorType.Divide => a / b, _ => a % b };
            }
            decimal x = Convert.ToDecimal(left), y = Convert.ToDecimal(right);
            decimal r = type switch { BinaryOperatorType.Plus => x + y, BinaryOperatorType.Minus => x - y, BinaryOperatorType.Multiply => x * y, BinaryOperatorType.Divide => x / y, _ => x % y };
            if (left is decimal || right is decimal || type == BinaryOperatorType.Divide) return r;
            return left is long || right is long || r < int.MinValue || r > int.MaxValue ? (long)r : (int)r;
        }
    }
}
