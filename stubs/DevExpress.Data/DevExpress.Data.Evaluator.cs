// Stand-in for DevExpress.Data (DevExpress.Data.Filtering.Helpers / .Exceptions), not served here:
// the criteria evaluator that Raldero.Tokens' FilterToken and TokenUnwrapEvaluatorContextDescriptor use.
// The evaluator walks the criteria tree (property, value, binary, group, not) and reads properties
// through the context descriptor. (For stubs/DevExpress.Data; ExpressionEvaluator is partial there.)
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

        public override object GetPropertyValue(object source, EvaluatorProperty propertyPath)
        {
            if (source == null) return null;
            var property = properties?.Find(propertyPath.PropertyPath, true)
                ?? TypeDescriptor.GetProperties(reflectionType ?? source.GetType()).Find(propertyPath.PropertyPath, true);
            return property?.GetValue(source);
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

        public ICollection Filter(IEnumerable objects)
            => objects.Cast<object>().Where(Fit).ToList();

        public bool Fit(object source) => Equals(Eval(criteria, source), true);

        private object Eval(CriteriaOperator op, object source) => op switch
        {
            null => true,
            OperandValue v => v.Value,
            OperandProperty p => descriptor.GetPropertyValue(source, new EvaluatorProperty(p.PropertyName)),
            NotOperator n => !Equals(Eval(n.Operand, source), true),
            GroupOperator g => g.OperatorType == GroupOperatorType.And
                ? g.Operands.All(o => Equals(Eval(o, source), true))
                : g.Operands.Any(o => Equals(Eval(o, source), true)),
            BinaryOperator b => Compare(Eval(b.LeftOperand, source), Eval(b.RightOperand, source), b.OperatorType),
            _ => throw new NotSupportedException(op.GetType().Name),
        };

        private object Compare(object left, object right, BinaryOperatorType type)
        {
            if (left is string || right is string)
            {
                left = left?.ToString(); right = right?.ToString();
            }
            int c = left is string ls && right is string rs
                ? string.Compare(ls, rs, caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase)
                : Comparer.Default.Compare(left, right == null || left == null ? right : Convert.ChangeType(right, left.GetType()));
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
    }
}
