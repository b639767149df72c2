/*
 * Wraps a double balance as a value object with arithmetic, comparison and equality operators that
 * accept either another BalanceType or a plain double. Setting Value recomputes SH, the last
 * character of the text that SaldoToSHConverter produces for the value, so SH and ToString stay in
 * step with every value. Each arithmetic operator builds a new instance through the constructor,
 * which runs that same recomputation.
 */
using System;
using System.Linq;
using System.Text;
using Priletra.life.ValueConverter;

namespace Priletra.life
{
    public class BalanceType
    {
        /// <summary>
        /// A null balance becomes 0, so new BalanceType(null).Value is 0 and SH is derived from the
        /// converter's text for 0.
        /// </summary>
        public BalanceType(Double? Balance)
        {
            Value = Balance ?? 0;
        }

        private double _Value;
        public double Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                // SH is recalculated on every assignment, including the one in the constructor, so
                // it always reflects the current Value.
                this.SH = this.ToString().LastOrDefault().ToString();

            }
        }

        public string SH { get; set; }

        /// <summary>
        /// The sign is dropped and the text is formatted with two decimals using the current
        /// culture; for example, -1234.5 gives "1,234.50" under an English culture.
        /// </summary>
        public string FormattedAbsValue => Math.Abs(Value).ToString("N2");

        public override string ToString()
        {
            return SaldoToSHConverter.Instance.Convert(Value, null, null, null)?.ToString();
        }

        #region OperatorsBalanceType
        /// <summary>
        /// The operands are left unchanged, and the sum becomes the Value of a new instance. Both
        /// operands must be non-null because Value is read directly.
        /// </summary>
        public static BalanceType operator +(BalanceType a, BalanceType b)
        {
            return new BalanceType(a.Value + b.Value);
        }
        public static BalanceType operator +(BalanceType a, double b)
        {
            return new BalanceType(a.Value + b);
        }
        public static BalanceType operator +(double a, BalanceType b)
        {
            return new BalanceType(a + b.Value);
        }

        public static BalanceType operator -(BalanceType a, BalanceType b)
        {
            return new BalanceType(a.Value - b.Value);
        }
        public static BalanceType operator -(BalanceType a, double b)
        {
            return new BalanceType(a.Value - b);
        }
        public static BalanceType operator -(double a, BalanceType b)
        {
            return new BalanceType(a - b.Value);
        }

        public static BalanceType operator *(BalanceType a, BalanceType b)
        {
            return new BalanceType(a.Value * b.Value);
        }
        public static BalanceType operator *(BalanceType a, double b)
        {
            return new BalanceType(a.Value * b);
        }
        public static BalanceType operator *(double a, BalanceType b)
        {
            return new BalanceType(a * b.Value);
        }

        /// <summary>
        /// Division follows double rules, so new BalanceType(5) / 0 yields a Value of positive
        /// infinity and 0 / 0 yields NaN, without an exception.
        /// </summary>
        public static BalanceType operator /(BalanceType a, BalanceType b)
        {
            return new BalanceType(a.Value / b.Value);
        }
        public static BalanceType operator /(BalanceType a, double b)
        {
            return new BalanceType(a.Value / b);
        }
        public static BalanceType operator /(double a, BalanceType b)
        {
            return new BalanceType(a / b.Value);
        }
        #region EqualsClass

        public override bool Equals(object obj)
        {
            var _obj = obj as BalanceType;
            if (_obj != null)
            {
                // double.Equals is used instead of ==, so two NaN balances compare as equal, which
                // keeps Equals consistent with GetHashCode.
                return this.Value.Equals(_obj.Value);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        public static bool operator ==(BalanceType a, BalanceType b)
        {
            // object.Equals returns true when both sides are null and false when only one side is
            // null; otherwise it calls the Equals override above.
            return object.Equals(a, b);
        }

        public static bool operator ==(BalanceType a, double b)
        {
            // A null BalanceType is never equal to a double. The null check goes through the
            // BalanceType-to-BalanceType != operator.
            if (a != null)
            {
                return a.Value.Equals(b);
            }
            return false;
        }

        public static bool operator ==(double a, BalanceType b)
        {
            if (b != null)
            {
                return a.Equals(b.Value);
            }
            return false;
        }

        public static bool operator !=(BalanceType a, BalanceType b)
        {
            return !(a == b);
        }

        public static bool operator !=(BalanceType a, double b)
        {
            return !(a == b);
        }

        public static bool operator !=(double a, BalanceType b)
        {
            return !(a == b);
        }

        public static bool operator >(BalanceType a, BalanceType b)
        {
            // The ordering operators compare Value directly and expect non-null operands. As with
            // double, any comparison involving NaN is false.
            return a.Value > b.Value;
        }

        public static bool operator >(BalanceType a, double b)
        {
            return a.Value > b;
        }

        public static bool operator >(double a, BalanceType b)
        {
            return a > b.Value;
        }

        public static bool operator <(BalanceType a, BalanceType b)
        {
            return a.Value < b.Value;
        }

        public static bool operator <(BalanceType a, double b)
        {
            return a.Value < b;
        }

        public static bool operator <(double a, BalanceType b)
        {
            return a < b.Value;
        }

        public static bool operator <=(BalanceType a, BalanceType b)
        {
            return a.Value <= b.Value;
        }

        public static bool operator <=(BalanceType a, double b)
        {
            return a.Value <= b;
        }

        public static bool operator <=(double a, BalanceType b)
        {
            return a <= b.Value;
        }

        public static bool operator >=(BalanceType a, BalanceType b)
        {
            return a.Value >= b.Value;
        }

        public static bool operator >=(BalanceType a, double b)
        {
            return a.Value >= b;
        }

        public static bool operator >=(double a, BalanceType b)
        {
            return a >= b.Value;
        }
        #endregion
        #endregion

    }
}
