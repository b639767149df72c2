/*
 * Evaluates an arithmetic node. The Left and Right chains both run on the same input value, and
 * EvalExpr combines their boxed results by dispatching on the operands' runtime types. Strings
 * concatenate, and DateTime values subtract from each other or shift by a TimeSpan. Numeric pairs
 * use a per-type table with branches for Divide, for Multiply and for add/subtract, and the result
 * type depends on the pair: two Int16 values multiply to an Int32, two integers divide to a
 * double. The result is passed on to NextMember when one follows.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver
    {
        protected class MemberPathMath : MemberPathBase
        {
            /// <summary>
            /// Operator kind from the expression tree: Add, Subtract, Multiply, Divide, or a
            /// checked variant of the first three.
            /// </summary>
            private ExpressionType ExprType;
            private MemberPathBase Left;
            private MemberPathBase Right;
            internal MemberPathMath(PathObserver Parent, MemberPathBase NextMember, ExpressionType Type, MemberPathBase Left, MemberPathBase Right) : base(Parent, NextMember) {
                this.ExprType = Type;
                this.Left = Left;
                this.Right = Right;
            }

            /// <summary>
            /// t1 and t2 default to the runtime types of v1 and v2; the recursive call at the end
            /// passes t1 explicitly to retry with a base type. Checked kinds share every branch
            /// with their unchecked counterparts, so AddChecked follows the same path and gives the
            /// same result as Add.
            /// </summary>
            private object EvalExpr( object v1, object v2, ExpressionType Expr, Type t1 = null, Type t2 = null)
            {
                // GetType on a boxed value gives the underlying type, e.g. an int? holding 3
                // arrives as Int32.
                if (t1 == null)
                    t1 = v1.GetType();
                if (t2 == null)
                    t2 = v2.GetType();

                if (t1.IsGenericType && t1.GetGenericTypeDefinition() == typeof(Nullable<>))
                    t1=t1.GetGenericArguments()[0];
                // A Nullable<T> type passed in is reduced to T, so int? is dispatched through the
                // Int32 row.
                if (t2.IsGenericType && t2.GetGenericTypeDefinition() == typeof(Nullable<>))
                    t2=t2.GetGenericArguments()[0];
                // Value types and strings on the left take this path.
                if (t1.IsValueType || t1 == typeof(string)) {
                    // Concatenates when the left operand is a string, without consulting the
                    // operation kind, or when the right operand is a string and the kind is an
                    // addition. For example, "a" with 5 gives "a5", and 5 with "a" gives "5a".
                    if (t1 == typeof(string) || (t2 == typeof(string) && (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked))) {
                        // A null operand is written as empty text if its type is string, and as
                        // the type's name otherwise.
                        return ((v1 == null) ? t1 == typeof(string) ? string.Empty :t1.Name : v1).ToString() +
                            ((v2 == null) ? t2 == typeof(string) ? string.Empty : t2.Name : v2).ToString();
                    }
                    else if (t1 == typeof(DateTime) && t2 == typeof(DateTime)) {
                        // DateTime minus DateTime gives a TimeSpan: a value one day later minus
                        // the earlier one yields one day. Other kinds on two DateTimes drop
                        // through to the checks below.
                        if (Expr == ExpressionType.Subtract || Expr == ExpressionType.SubtractChecked) {
                            return (DateTime)v1 - (DateTime)v2;
                        }
                    }
                    else if(t1 == typeof(DateTime) && t2 == typeof(TimeSpan)) {
                        // A DateTime with a TimeSpan on the right supports addition and
                        // subtraction, checked or not.
                        if (Expr == ExpressionType.Subtract || Expr == ExpressionType.SubtractChecked || Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) {
                            var d1 = (DateTime)v1;
                            // Subtraction adds the negated TimeSpan, so subtracting two hours and
                            // adding minus two hours give the same DateTime.
                            var d2 = (Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? ((TimeSpan)v2): -((TimeSpan)v2);
                            return (d1 + d2);
                        }
                    }
                    // Numeric dispatch runs only for a value-type right operand; a reference-type
                    // right operand goes straight to the base-type step at the end.
                    if(t2.IsValueType)
                    switch (t1.Name) {
                        // Int16 row: Divide and Multiply have their own tables, and the default
                        // arm covers the add and subtract kinds.
                        case nameof(Int16):
                            switch (Expr) {
                                // Division never truncates: a float divisor keeps float, and
                                // integer divisors go through double.
                                case ExpressionType.Divide:
                                    switch (t2) {
                                        case var expression when expression == typeof(float):
                                            // For example, a short 7 divided by 2f gives 3.5f.
                                            return Convert.ToSingle(v1) / (float)v2;
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 / (decimal)v2;
                                        default:
                                            // Both sides become double, so 7 / 2 gives 3.5 rather
                                            // than 3, and a zero divisor gives Infinity or NaN
                                            // instead of throwing.
                                            return Convert.ToDouble(v1) / Convert.ToDouble(v2);
                                    }
                                // Multiply and MultiplyChecked share this table, as the add and
                                // subtract kinds share the default arm below.
                                case ExpressionType.Multiply:
                                case ExpressionType.MultiplyChecked:
                                    switch (t2) {
                                        case var expression when expression == typeof(Int16):
                                            // Two shorts multiply as int, so 300 * 300 gives 90000
                                            // as an Int32.
                                            return (Int16)v1 * (Int16)v2;
                                        case var expression when (expression == typeof(Int32) || expression == typeof(UInt16)):
                                            // Both sides are widened to Int32, e.g. a short 3
                                            // times a ushort 4 gives 12.
                                            return Convert.ToInt32(v1) * Convert.ToInt32(v2);
                                        case var expression when (expression == typeof(Int64) || expression == typeof(UInt32)):
                                            return (Int64)v1 * (Int64)v2;
                                        case var expression when expression == typeof(float):
                                            return (float)v1 * (float)v2;
                                        case var expression when expression == typeof(double):
                                            return (double)v1 * (double)v2;
                                        default:
                                            // Remaining right types multiply as decimal, e.g. a
                                            // short 3 times 1.5m gives 4.5m.
                                            return Convert.ToDecimal(v1) * Convert.ToDecimal(v2);
                                    }
                                // Add and subtract kinds: subtraction adds the negated right
                                // operand instead of subtracting.
                                default:
                                    switch (t2) {
                                        case var expression when (expression == typeof(Int16)):
                                            // The negated short is an int, so the sum is an Int32:
                                            // 5 - 7 gives -2, and 5 + 7 gives 12.
                                            return ((Int16)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (Int16)v2 : -(Int16)v2));
                                        case var expression when (expression == typeof(Int32) || expression == typeof(UInt16)):
                                            // For example, a short 5 plus a ushort 7 gives the
                                            // Int32 12.
                                            return (Convert.ToInt32(v1) + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToInt32(v2) : -Convert.ToInt32(v2)));
                                        case var expression when (expression == typeof(Int64) || expression == typeof(UInt32)):
                                            return ((Int64)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (Int64)v2 : -(Int64)v2));
                                        case var expression when expression == typeof(float):
                                            return ((float)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (float)v2 : -(float)v2));
                                        case var expression when expression == typeof(double):
                                            return ((double)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (double)v2 : -(double)v2));
                                        default:
                                            // Other right types, such as decimal, are combined as
                                            // decimal, e.g. a short 5 plus 0.5m gives 5.5m.
                                            return (Convert.ToDecimal(v1) + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToDecimal(v2) : -Convert.ToDecimal(v2)));
                                    }
                            }
                        // Int32 row, laid out like the Int16 row with Divide, Multiply and an
                        // add/subtract default arm.
                        case nameof(Int32):
                            switch (Expr) {
                                // Divide: float and decimal divisors have their own branches, and
                                // every other divisor divides as double.
                                case ExpressionType.Divide:
                                    switch (t2) {
                                        case var expression when expression == typeof(float):
                                            return (float)v1 / (float)v2;
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 / (decimal)v2;
                                        default:
                                            // Integer and double divisors divide as double, e.g. 7
                                            // / 2 gives 3.5, and a zero divisor gives Infinity or
                                            // NaN.
                                            return Convert.ToDouble(v1) / Convert.ToDouble(v2);
                                    }
                                // Multiply and MultiplyChecked: the right operand's type picks the
                                // product type.
                                case ExpressionType.Multiply:
                                case ExpressionType.MultiplyChecked:
                                    switch (t2) {
                                        case var expression when (expression == typeof(Int16) || expression == typeof(UInt16) || expression == typeof(Int32)):
                                            // Short, ushort and int right operands give an Int32
                                            // product, e.g. 6 * 7 gives 42.
                                            return (Int32)v1 * Convert.ToInt32(v2);
                                        case var expression when (expression == typeof(Int64) || expression == typeof(UInt32)):
                                            return (Int64)v1 * (Int64)v2;
                                        case var expression when expression == typeof(float):
                                            return (float)v1 * (float)v2;
                                        case var expression when expression == typeof(double):
                                            // An int times a double gives a double, e.g. 3 * 0.5
                                            // gives 1.5.
                                            return Convert.ToDouble(v1) * (double)v2;
                                        default:
                                            return Convert.ToDecimal(v1) * Convert.ToDecimal(v2);
                                    }
                                // Add, AddChecked, Subtract and SubtractChecked, with subtraction
                                // done as addition of the negated right operand.
                                default:
                                    switch (t2) {
                                        case var expression when (expression == typeof(Int16) || expression == typeof(UInt16) || expression == typeof(Int32)):
                                            // Same-width sums stay Int32, e.g. 3 - 10 gives -7.
                                            return ((Int32)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToInt32(v2) : -Convert.ToInt32(v2)));
                                        case var expression when (expression == typeof(Int64) || expression == typeof(UInt32)):
                                            // Both sides widen to Int64, e.g. 5 plus a uint
                                            // 3000000000 gives the long 3000000005.
                                            return (Convert.ToInt64(v1) + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToInt64(v2) : -Convert.ToInt64(v2)));
                                        case var expression when expression == typeof(float):
                                            return ((float)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (float)v2 : -(float)v2));
                                        case var expression when expression == typeof(double):
                                            // A double right operand gives a double result, e.g. 3
                                            // - 0.5 gives 2.5.
                                            return (Convert.ToDouble(v1) + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (double)v2 : -(double)v2));
                                        default:
                                            // For example, 2 + 0.25m gives 2.25m.
                                            return (Convert.ToDecimal(v1) + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToDecimal(v2) : -Convert.ToDecimal(v2)));
                                    }
                            }
                        // Int64 row, with the same three-way split by operation kind.
                        case nameof(Int64):
                            switch (Expr) {
                                case ExpressionType.Divide:
                                    switch (t2) {
                                        case var expression when expression == typeof(float):
                                            return (float)v1 / (float)v2;
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 / (decimal)v2;
                                        default:
                                            // For example, a long 9 divided by a long 2 gives 4.5.
                                            return Convert.ToDouble(v1) / Convert.ToDouble(v2);
                                    }
                                case ExpressionType.Multiply:
                                case ExpressionType.MultiplyChecked:
                                    switch (t2) {
                                        // Any listed integer right operand is widened with
                                        // Convert.ToInt64, e.g. 3L times a short 4 gives 12L.
                                        case var expression when (expression == typeof(Int16) || expression == typeof(UInt16) || expression == typeof(Int32) ||
                                                                        expression == typeof(UInt32) || expression == typeof(Int64)):
                                            return (Int64)v1 * Convert.ToInt64(v2);
                                        case var expression when expression == typeof(float):
                                            return (float)v1 * (float)v2;
                                        case var expression when expression == typeof(double):
                                            return (double)v1 * (double)v2;
                                        default:
                                            // Other right types, such as decimal, multiply as
                                            // decimal.
                                            return Convert.ToDecimal(v1) * Convert.ToDecimal(v2);
                                    }
                                default:
                                    switch (t2) {
                                        // For two longs, 10L - 4L gives 6L.
                                        case var expression when (expression == typeof(Int16) || expression == typeof(UInt16) || expression == typeof(Int32) ||
                                                                        expression == typeof(UInt32) || expression == typeof(Int64)):
                                            return ((Int64)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (Int64)v2 : -(Int64)v2));
                                        case var expression when expression == typeof(float):
                                            return ((float)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (float)v2 : -(float)v2));
                                        case var expression when expression == typeof(double):
                                            return ((double)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (double)v2 : -(double)v2));
                                        default:
                                            return (Convert.ToDecimal(v1) + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToDecimal(v2) : -Convert.ToDecimal(v2)));
                                    }
                            }
                        // UInt16 row; ushort arithmetic in C# is promoted to int, which shapes the
                        // result types below.
                        case nameof(UInt16):
                            switch (Expr) {
                                case ExpressionType.Divide:
                                    switch (t2) {
                                        case var expression when expression == typeof(float):
                                            return (float)v1 / (float)v2;
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 / (decimal)v2;
                                        default:
                                            // Integer divisors divide as double, e.g. a ushort 1
                                            // over a ushort 4 gives 0.25.
                                            return Convert.ToDouble(v1) / Convert.ToDouble(v2);
                                    }
                                case ExpressionType.Multiply:
                                case ExpressionType.MultiplyChecked:
                                    switch (t2) {
                                        case var expression when (expression == typeof(UInt16)):
                                            // Two ushorts multiply as int, so 300 * 300 gives
                                            // 90000, past the ushort range.
                                            return (UInt16)v1 * (UInt16)v2;
                                        case var expression when (expression == typeof(Int16) || expression == typeof(Int32)):
                                            return (Int32)v1 * (Int32)v2;
                                        case var expression when (expression == typeof(UInt32)):
                                            return (UInt32)v1 * (UInt32)v2;
                                        case var expression when (expression == typeof(Int64)):
                                            return (Int64)v1 * (Int64)v2;
                                        case var expression when (expression == typeof(UInt64)):
                                            return (UInt64)v1 * (UInt64)v2;
                                        case var expression when expression == typeof(float):
                                            return (float)v1 * (float)v2;
                                        case var expression when expression == typeof(double):
                                            return (double)v1 * (double)v2;
                                        default:
                                            return Convert.ToDecimal(v1) * Convert.ToDecimal(v2);
                                    }
                                default:
                                    switch (t2) {
                                        case var expression when (expression == typeof(UInt16)):
                                            // The negated ushort is an int, so the sum is an Int32
                                            // and 3 - 5 gives -2 instead of wrapping.
                                            return ((UInt16)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (UInt16)v2 : -(UInt16)v2));
                                        case var expression when (expression == typeof(Int16) || expression == typeof(Int32)):
                                            return ((Int32)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (Int32)v2 : -(Int32)v2));
                                        case var expression when (expression == typeof(UInt32)):
                                            return ((UInt32)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (UInt32)v2 : -(UInt32)v2));
                                        case var expression when (expression == typeof(Int64)):
                                            return ((Int64)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (Int64)v2 : -(Int64)v2));
                                        case var expression when (expression == typeof(UInt64)):
                                            throw new NotImplementedException("Hier muss was getan werden! (Convertierung VB=>C#");
                                        case var expression when expression == typeof(float):
                                            return ((float)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (float)v2 : -(float)v2));
                                        case var expression when expression == typeof(double):
                                            return ((double)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (double)v2 : -(double)v2));
                                        default:
                                            return (Convert.ToDecimal(v1) + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToDecimal(v2) : -Convert.ToDecimal(v2)));
                                    }
                            }
                        // UInt32 row, again split into Divide, Multiply and the add/subtract
                        // kinds.
                        case nameof(UInt32):
                            switch (Expr) {
                                case ExpressionType.Divide:
                                    switch (t2) {
                                        case var expression when expression == typeof(float):
                                            return (float)v1 / (float)v2;
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 / (decimal)v2;
                                        default:
                                            // For example, 10u / 4u gives 2.5 as a double.
                                            return Convert.ToDouble(v1) / Convert.ToDouble(v2);
                                    }
                                case ExpressionType.Multiply:
                                case ExpressionType.MultiplyChecked:
                                    switch (t2) {
                                        case var expression when (expression == typeof(UInt16) || expression == typeof(UInt32)):
                                            // For example, 4u times 5u gives 20u.
                                            return (UInt32)v1 * (UInt32)v2;
                                        case var expression when (expression == typeof(Int16) || expression == typeof(Int32) || expression == typeof(Int64)):
                                            return (Int64)v1 * (Int64)v2;
                                        case var expression when (expression == typeof(UInt64)):
                                            return (UInt64)v1 * (UInt64)v2;
                                        case var expression when expression == typeof(float):
                                            return (float)v1 * (float)v2;
                                        case var expression when expression == typeof(double):
                                            return (double)v1 * (double)v2;
                                        default:
                                            return Convert.ToDecimal(v1) * Convert.ToDecimal(v2);
                                    }
                                default:
                                    switch (t2) {
                                        case var expression when (expression == typeof(UInt16) || expression == typeof(UInt32)):
                                            // Negating a uint yields a long, so this sum is Int64
                                            // for both kinds: 3u - 5u gives -2, and 3u + 5u gives
                                            // 8.
                                            return ((UInt32)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToUInt32(v2) : -Convert.ToUInt32(v2)));
                                        case var expression when (expression == typeof(Int16) || expression == typeof(Int32) || expression == typeof(Int64)):
                                            return ((Int64)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (Int64)v2 : -(Int64)v2));
                                        case var expression when (expression == typeof(UInt64)):
                                            throw new NotImplementedException("Hier muss was getan werden! (Convertierung VB=>C#");
                                        case var expression when expression == typeof(float):
                                            return ((float)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (float)v2 : -(float)v2));
                                        case var expression when expression == typeof(double):
                                            return ((double)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (double)v2 : -(double)v2));
                                        default:
                                            return (Convert.ToDecimal(v1) + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToDecimal(v2) : -Convert.ToDecimal(v2)));
                                    }
                            }
                        // UInt64 row; as in the other integer rows, integral divisors go through
                        // double.
                        case nameof(UInt64):
                            switch (Expr) {
                                case ExpressionType.Divide:
                                    switch (t2) {
                                        case var expression when expression == typeof(float):
                                            return (float)v1 / (float)v2;
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 / (decimal)v2;
                                        default:
                                            // For example, 10UL / 4UL gives 2.5.
                                            return Convert.ToDouble(v1) / Convert.ToDouble(v2);
                                    }
                                case ExpressionType.Multiply:
                                case ExpressionType.MultiplyChecked:
                                    switch (t2) {
                                        case var expression when (expression == typeof(UInt16) || expression == typeof(UInt32) || expression == typeof(UInt64)):
                                            // For two ulongs the product stays UInt64, e.g. 4UL *
                                            // 5UL gives 20UL.
                                            return (UInt64)v1 * (UInt64)v2;
                                        case var expression when (expression == typeof(Int16) || expression == typeof(Int32) || expression == typeof(Int64)):
                                            return (Int64)v1 * (Int64)v2;
                                        case var expression when expression == typeof(float):
                                            return (float)v1 * (float)v2;
                                        case var expression when expression == typeof(double):
                                            return (double)v1 * (double)v2;
                                        default:
                                            return Convert.ToDecimal(v1) * Convert.ToDecimal(v2);
                                    }
                                default:
                                    switch (t2) {
                                        case var expression when (expression == typeof(UInt16) || expression == typeof(UInt32) || expression == typeof(UInt64)):
                                            throw new NotImplementedException("Hier muss was getan werden! (Convertierung VB=>C#");
                                        case var expression when (expression == typeof(Int16) || expression == typeof(Int32) || expression == typeof(Int64)):
                                            return ((Int64)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (Int64)v2 : -(Int64)v2));
                                        case var expression when expression == typeof(float):
                                            return ((float)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (float)v2 : -(float)v2));
                                        case var expression when expression == typeof(double):
                                            return ((double)v1 + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? (double)v2 : -(double)v2));
                                        default:
                                            // Decimal right operands combine as decimal, e.g. 10UL
                                            // - 2.5m gives 7.5m.
                                            return (Convert.ToDecimal(v1) + ((Expr == ExpressionType.Add || Expr == ExpressionType.AddChecked) ? Convert.ToDecimal(v2) : -Convert.ToDecimal(v2)));
                                    }
                            }
                        // Single row: each kind keeps float for right operands other than double
                        // or decimal.
                        case nameof(Single):
                            switch (Expr) {
                                case ExpressionType.Add:
                                case ExpressionType.AddChecked:
                                    switch (t2) {
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 + (decimal)v2;
                                        case var expression when expression == typeof(double):
                                            // A float plus a double gives a double, e.g. 1.5f +
                                            // 0.25 gives 1.75.
                                            return Convert.ToDouble(v1) + (double)v2;
                                        default:
                                            // Other right types join as float, e.g. 1.5f + 2 gives
                                            // 3.5f.
                                            return Convert.ToSingle(v1) + Convert.ToSingle(v2);
                                    }
                                case ExpressionType.Subtract:
                                case ExpressionType.SubtractChecked:
                                    switch (t2) {
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 - (decimal)v2;
                                        case var expression when expression == typeof(double):
                                            return (double)v1 - (double)v2;
                                        default:
                                            // For example, 2.5f - 1 gives 1.5f.
                                            return Convert.ToSingle(v1) - Convert.ToSingle(v2);
                                    }
                                case ExpressionType.Multiply:
                                case ExpressionType.MultiplyChecked:
                                    switch (t2) {
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 * (decimal)v2;
                                        case var expression when expression == typeof(double):
                                            return (double)v1 * (double)v2;
                                        default:
                                            // For example, 1.5f * 2 gives 3f.
                                            return Convert.ToSingle(v1) * Convert.ToSingle(v2);
                                    }
                                case ExpressionType.Divide:
                                    switch (t2) {
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 / (decimal)v2;
                                        case var expression when expression == typeof(double):
                                            return (double)v1 / (double)v2;
                                        default:
                                            // For example, 1f / 4 gives 0.25f; a zero divisor
                                            // gives Infinity or NaN.
                                            return Convert.ToSingle(v1) / Convert.ToSingle(v2);
                                    }
                            }
                            // Reached for any other operation kind; evaluation continues at the
                            // base-type step below.
                            break;
                        // Double row: results stay double unless the right operand is decimal.
                        case nameof(Double):
                            switch (Expr) {
                                case ExpressionType.Add:
                                case ExpressionType.AddChecked:
                                    switch (t2) {
                                        case var expression when expression == typeof(decimal):
                                            // Both sides become decimal, e.g. 0.5 + 1.25m gives
                                            // 1.75m.
                                            return Convert.ToDecimal(v1) + (decimal)v2;
                                        default:
                                            // For example, 0.5 + 2 gives 2.5.
                                            return Convert.ToDouble(v1) + Convert.ToDouble(v2);
                                    }
                                case ExpressionType.Subtract:
                                case ExpressionType.SubtractChecked:
                                    switch (t2) {
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 - (decimal)v2;
                                        default:
                                            // For example, 2.5 - 1 gives 1.5.
                                            return Convert.ToDouble(v1) - Convert.ToDouble(v2);
                                    }
                                case ExpressionType.Multiply:
                                case ExpressionType.MultiplyChecked:
                                    switch (t2) {
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 * (decimal)v2;
                                        default:
                                            // For example, 0.5 * 3 gives 1.5.
                                            return Convert.ToDouble(v1) * Convert.ToDouble(v2);
                                    }
                                case ExpressionType.Divide:
                                    switch (t2) {
                                        case var expression when expression == typeof(decimal):
                                            return (decimal)v1 / (decimal)v2;
                                        default:
                                            // For example, 1.0 / 8 gives 0.125; a zero divisor
                                            // gives Infinity or NaN.
                                            return Convert.ToDouble(v1) / Convert.ToDouble(v2);
                                    }
                            }
                            break;
                        // The left operand is Decimal. The right operand is converted to decimal
                        // for addition and unboxed as decimal otherwise.
                        case nameof(Decimal):
                            // Every result in this row is a decimal.
                            switch (Expr) {
                                case ExpressionType.Add:
                                case ExpressionType.AddChecked:
                                    // For example, 1.5m + 2 gives 3.5m.
                                    return (decimal)v1 + Convert.ToDecimal(v2);
                                case ExpressionType.Subtract:
                                case ExpressionType.SubtractChecked:
                                    return (decimal)v1 - (decimal)v2;
                                case ExpressionType.Multiply:
                                case ExpressionType.MultiplyChecked:
                                    return (decimal)v1 * (decimal)v2;
                                case ExpressionType.Divide:
                                    // For example, 1m / 4m gives 0.25m. A zero decimal divisor
                                    // throws DivideByZeroException, unlike the float and double
                                    // branches.
                                    return (decimal)v1 / (decimal)v2;
                            }
                            break;
                    }
                }
                // Reached when no branch produced a result. With a reference-type right operand
                // and a left type other than object, all checks run again with the left type's
                // base type: Int32 becomes ValueType, then object. Combinations with no branch end
                // in NotImplementedException.
                if (!t2.IsValueType && t1 != typeof(object))
                {
                    return EvalExpr(v1, v2, Expr, t1.BaseType, t2);
                }
                // Keiner der Basisdatentype ist hier.
                throw new NotImplementedException("Diese Funktion ist noch nicht implementiert.");
            }

            /// <summary>
            /// Left runs before Right, both on the node's input, so each operand chain reads from
            /// the same object.
            /// </summary>
            internal override object GetValueIntern(object Value, Dictionary<MemberPathVariable, object> Scoop, bool IsSource, object Parameter) {
                var left = this.Left.GetValueIntern(Value, Scoop, IsSource, Parameter);
                var right = this.Right.GetValueIntern(Value,Scoop,IsSource,Parameter);

                // Result types vary by operand pair, so later nodes receive whatever EvalExpr
                // boxed, e.g. an Int32 for the sum of two Int16 values.
                var result = this.EvalExpr(left, right, this.ExprType);

                // NextMember receives the computed value, not the node's input.
                if (this.NextMember != null)
                    return this.NextMember.GetValueIntern(result, Scoop, IsSource, Parameter);
                return result;
            }

            /// <summary>
            /// Renders as left Kind right, e.g. a Add b.
            /// </summary>
            public override string ToString() => Left.ToString() + " " + this.ExprType.ToString() + " " +
                Right.ToString() + (this.NextMember == null ? "" : "." + this.NextMember.ToString());

            /// <summary>
            /// Both operand chains are disposed before ExprType is reset to Add and the base
            /// disposes the rest of the chain.
            /// </summary>
            public override void SubDispose() {
                Left.Dispose();
                Right.Dispose();
                Left = null;
                Right = null;
                ExprType = ExpressionType.Add;
                base.SubDispose();
            }
        }
    }
}
