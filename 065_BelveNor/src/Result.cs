using System;

namespace BelveNor
{
    /// <summary>
    /// Eine Struktur zur Darstellung von JA/Nein Ergebnissen Optional mit Werten für beide Enden.
    /// </summary>
    public readonly struct Result<TTrue, TFalse> : IResult
    {
        private readonly bool _BoolValue;
        /// <summary>
        /// Holds the TTrue or the TFalse value; _BoolValue decides which type it is read back as,
        /// matching the factory that created it.
        /// </summary>
        private readonly object? _ValueObject;

        private Result(bool BoolValue, object? ValueObject)
        {
            _BoolValue = BoolValue;
            _ValueObject = ValueObject;
        }

        bool IResult.GetBoolValue()
            => _BoolValue;


        public override bool Equals(object? obj)
        {
            // Equality looks only at the yes/no part: True(1) equals True(2), and a Result also
            // equals the bool it stands for.
            if (obj is bool b && _BoolValue.Equals(b)) return true;
            if (obj is IResult r) return _BoolValue.Equals(r.GetBoolValue());
            return false;
        }

        /// <summary>
        /// Hashes only the bool, consistent with Equals.
        /// </summary>
        public override int GetHashCode()
            => _BoolValue.GetHashCode();

        /// <summary>
        /// Example: True(5) prints "True(5)"; False() with a null value prints just "False".
        /// </summary>
        public override string ToString()
            => _BoolValue.ToString() + (_ValueObject != null ? $"({_ValueObject})" : "");


        /// <summary>
        /// Legt fest wie ein Result zu einem Bool gecastet werden kann.
        /// </summary>
        public static implicit operator bool(Result<TTrue, TFalse> d)
          => d._BoolValue;

        /// <summary>
        /// Legt fest wie ein bool zu einem Result gecastet werden kann.
        /// </summary>
        public static implicit operator Result<TTrue, TFalse>(bool d)
          => d ? True() : False();

        /// <summary>
        /// Legt die Gleichheit fest.
        /// </summary>
        public static bool operator ==(Result<TTrue, TFalse> lhs, Result<TTrue, TFalse> rhs)
          => lhs._BoolValue == rhs._BoolValue;

        /// <summary>
        /// Legt die UnGleichheit fest.
        /// </summary>
        public static bool operator !=(Result<TTrue, TFalse> lhs, Result<TTrue, TFalse> rhs)
          => lhs._BoolValue != rhs._BoolValue;

        /// <summary>
        /// Prüft ob das Result True ist, und liefert ggf, den Wert des True-Ergebnis zurück.
        /// </summary>
        public bool IsTrue(out TTrue Value)
            => this.FillObject(_BoolValue, out Value);

        /// <summary>
        /// Prüft ob das Result False ist, und liefert ggf, den Wert des False-Ergebnis zurück/
        /// </summary>
        public bool IsFalse(out TFalse Value)
            => this.FillObject(!_BoolValue, out Value);


        /// <param name="fill">Ausgabe des Wertes und Rückgabewert</param>
        private bool FillObject<T>(bool fill, out T Value)
        {
            // Outside the matching outcome Value is default and the stored object is not cast.
            Value = fill ? (T)_ValueObject! : default(T)!;
            return fill;
        }


        /// <summary>
        /// Liest die TrueResult Struktur aus.
        /// </summary>
        /// <remarks>
        ///  Passe das entsprechende Result unbedingt an - z.Bsp ToolResult() für SOP spezifische Werte.
        /// </remarks>
        public static Result<TTrue, TFalse> True(TTrue Value = default!)
            => new Result<TTrue, TFalse>(true, Value);

        /// <summary>
        /// Liest die FalseResult Struktur aus.
        /// </summary>
        /// <remarks>
        /// Passe das entsprechende Result unbedingt an - z.Bsp ToolResult() für SOP spezifische Werte.
        /// </remarks>
        public static Result<TTrue, TFalse> False(TFalse Value = default!)
            => new Result<TTrue, TFalse>(false, Value);
    }
}
