// Stand-in for DevExpress.Data.Filtering (criteria operators), not served here. The operators hold
// the operands they are built with; the lazy patcher walks a criteria tree and rebuilds it through
// its virtual Visit methods. Criteria text is read and written in CriteriaText.cs.
using System.Collections;

namespace DevExpress.Data.Filtering
{
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like, BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus }
    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }
    public enum GroupOperatorType { And, Or }
    public enum Aggregate { Exists, Count, Max, Min, Avg, Sum, Single }
    /// <summary>
    /// This enum holds only part of the library's FunctionOperatorType members (DevExpress also
    /// defines functions such as PadLeft and Acos), so a member's numeric value here need not match
    /// the library's.
    /// </summary>
    public enum FunctionOperatorType
    {
        None, Custom, CustomNonDeterministic, Iif, IsNull, IsNullOrEmpty, Trim, Len, Substring, Upper, Lower, Concat, Ascii, Char,
        ToStr, Replace, Reverse, Insert, CharIndex, Remove, Abs, Sqr, Cos, Sin, Atn, Exp, Log, Rnd, Tan, Power, Sign, Round, Ceiling,
        Floor, Max, Min, Contains, StartsWith, EndsWith, IsOutlookIntervalToday, IsThisYear, IsThisMonth, IsThisWeek,
        LocalDateTimeToday, LocalDateTimeNow, Now, Today, GetDate, GetYear, GetMonth, GetDay, AddDays, AddMonths, AddYears, ToInt, ToLong, ToFloat, ToDouble, ToDecimal, ToDateTime
    }

    public interface ICustomFunctionOperator
    {
        string Name { get; }
        object Evaluate(params object[] operands);
        Type ResultType(params Type[] operands);
    }

    public partial class CriteriaOperatorCollection : List<CriteriaOperator>
    {
        public CriteriaOperatorCollection() { }
        public CriteriaOperatorCollection(IEnumerable<CriteriaOperator> operands) : base(operands) { }
    }

    public abstract partial class CriteriaOperator
    {
        static readonly Dictionary<string, ICustomFunctionOperator> customFunctions = new Dictionary<string, ICustomFunctionOperator>();

        public static void RegisterCustomFunction(ICustomFunctionOperator customFunction)
        {
            lock (customFunctions)
                customFunctions[customFunction.Name] = customFunction;
        }

        public static ICustomFunctionOperator GetCustomFunction(string functionName)
        {
            lock (customFunctions)
                return customFunctions.TryGetValue(functionName, out var f) ? f : null;
        }

        public static bool ReferenceEqualsNull(CriteriaOperator criteria) => criteria is null;
    }

    public partial class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
    }

    public partial class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
    }

    public partial class ConstantValue : OperandValue
    {
        public ConstantValue() { }
        public ConstantValue(object value) : base(value) { }
    }

    public partial class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator() { }
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand; RightOperand = rightOperand; OperatorType = type;
        }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
            : this(new OperandProperty(propertyName), new OperandValue(value), type) { }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
    }

    public partial class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand) { OperatorType = operatorType; Operand = operand; }
        public UnaryOperator(UnaryOperatorType operatorType, string propertyName) : this(operatorType, new OperandProperty(propertyName)) { }
        public CriteriaOperator Operand { get; set; }
        public UnaryOperatorType OperatorType { get; set; }
    }

    public partial class NotOperator : UnaryOperator
    {
        public NotOperator() : base(UnaryOperatorType.Not, (CriteriaOperator)null) { }
        public NotOperator(CriteriaOperator operand) : base(UnaryOperatorType.Not, operand) { }
    }

    public partial class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator() { }
        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type; Operands = new CriteriaOperatorCollection(operands);
        }
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands)
            : this(FunctionOperatorType.Custom, new CriteriaOperator[] { new ConstantValue(customFunctionName) }.Concat(operands)) { }
        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; set; } = new CriteriaOperatorCollection();
    }

    public partial class GroupOperator : CriteriaOperator
    {
        public GroupOperator() { }
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type; Operands = new CriteriaOperatorCollection(operands);
        }
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands) { }
        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; set; } = new CriteriaOperatorCollection();
    }

    public partial class InOperator : CriteriaOperator
    {
        public InOperator() { }
        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = leftOperand; Operands = new CriteriaOperatorCollection(operands);
        }
        public InOperator(CriteriaOperator leftOperand, params CriteriaOperator[] operands) : this(leftOperand, (IEnumerable<CriteriaOperator>)operands) { }
        public InOperator(string propertyName, IEnumerable values)
            : this(new OperandProperty(propertyName), values.Cast<object>().Select(v => (CriteriaOperator)new OperandValue(v))) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; set; } = new CriteriaOperatorCollection();
    }

    public partial class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator() { }
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression; BeginExpression = beginExpression; EndExpression = endExpression;
        }
        public BetweenOperator(string testProperty, object beginValue, object endValue)
            : this(new OperandProperty(testProperty), new OperandValue(beginValue), new OperandValue(endValue)) { }
        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }
    }

    public partial class AggregateOperand : CriteriaOperator
    {
        public AggregateOperand() { }
        public AggregateOperand(OperandProperty collectionProperty, CriteriaOperator aggregatedExpression, Aggregate type, CriteriaOperator condition)
        {
            CollectionProperty = collectionProperty; AggregatedExpression = aggregatedExpression; AggregateType = type; Condition = condition;
        }
        public OperandProperty CollectionProperty { get; set; }
        public CriteriaOperator AggregatedExpression { get; set; }
        public Aggregate AggregateType { get; set; }
        public CriteriaOperator Condition { get; set; }
    }
    // Exists over a collection: true when one of its items meets Condition
    public partial class ContainsOperator : AggregateOperand
    {
        public ContainsOperator() { }
        public ContainsOperator(OperandProperty collectionProperty, CriteriaOperator condition) : base(collectionProperty, null, Aggregate.Exists, condition) { }
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    public abstract partial class ClientCriteriaLazyPatcherBase
    {
        /// <summary>Walks a criteria tree: each Visit rebuilds its operator from the processed children.</summary>
        public abstract partial class AggregatesCommonProcessingBase
        {
            public CriteriaOperator Process(CriteriaOperator criteria) => criteria switch
            {
                null => null,
                NotOperator n => Visit((UnaryOperator)n),
                UnaryOperator u => Visit(u),
                BinaryOperator b => Visit(b),
                FunctionOperator f => Visit(f),
                GroupOperator g => Visit(g),
                InOperator i => Visit(i),
                BetweenOperator bt => Visit(bt),
                AggregateOperand a => Visit(a),
                OperandValue v => Visit(v),
                OperandProperty p => Visit(p),
                _ => criteria
            };

            List<CriteriaOperator> ProcessAll(IEnumerable<CriteriaOperator> operands) => operands.Select(Process).ToList();

            public virtual CriteriaOperator Visit(OperandProperty theOperand) => theOperand;
            public virtual CriteriaOperator Visit(OperandValue theOperand) => theOperand;
            public virtual CriteriaOperator Visit(UnaryOperator theOperator) =>
                new UnaryOperator(theOperator.OperatorType, Process(theOperator.Operand));
            public virtual CriteriaOperator Visit(BinaryOperator theOperator) =>
                new BinaryOperator(Process(theOperator.LeftOperand), Process(theOperator.RightOperand), theOperator.OperatorType);
            public virtual CriteriaOperator Visit(FunctionOperator theOperator) =>
                new FunctionOperator(theOperator.OperatorType, ProcessAll(theOperator.Operands));
            public virtual CriteriaOperator Visit(GroupOperator theOperator) =>
                new GroupOperator(theOperator.OperatorType, ProcessAll(theOperator.Operands));
            public virtual CriteriaOperator Visit(InOperator theOperator) =>
                new InOperator(Process(theOperator.LeftOperand), ProcessAll(theOperator.Operands));
            public virtual CriteriaOperator Visit(BetweenOperator theOperator) =>
                new BetweenOperator(Process(theOperator.TestExpression), Process(theOperator.BeginExpression), Process(theOperator.EndExpression));
            public virtual CriteriaOperator Visit(AggregateOperand theOperand) =>
                new AggregateOperand(theOperand.CollectionProperty, Process(theOperand.AggregatedExpression), theOperand.AggregateType, Process(theOperand.Condition));
        }
    }
}
