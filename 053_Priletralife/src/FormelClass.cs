/*
 * Wraps a formula string bound to an environment object and checks, evaluates and edits it through
 * an ExpressionEvaluator. One evaluator is cached per environment type and shared by all instances
 * of that type. Before each evaluation, reflection over the environment's writable properties and
 * dynamic fields loads the evaluator's variables in one of three modes: placeholder values for
 * type checks, typed nulls for the editor and static evaluation, or the real current values. Each
 * public member takes a lock on the cached entry and refills variables first, so evaluations on
 * the same environment type run one at a time. Changes to the formula, value and error text are
 * raised through INotifyPropertyChanged.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using evrilix.Reporting;
using Raldero.Infrastructure;
using Priletra.life.FormelEnvironment;
using Priletra.life.Printing;

#endregion

namespace Priletra.life
{
    public class FormelClass : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Tracks what the shared evaluator's variables currently hold; Init marks an entry whose
        /// evaluator has not been created or filled yet.
        /// </summary>
        private enum EnvironmentConditions
        {
            Init,
            /// <summary>
            /// Variables are declared with their field type but a null value, so expressions can be
            /// typed and edited without data.
            /// </summary>
            Clear,
            /// <summary>
            /// Variables get placeholder values (0, true, today's date, "[Name]") so a formula can
            /// be evaluated to find its result type.
            /// </summary>
            Dummy,
            /// <summary>
            /// Variables carry the environment's current values.
            /// </summary>
            Filled
        }

        /// <summary>
        /// One entry per environment type: the evaluator shared by every FormelClass on that type,
        /// and the condition its variables were last filled for. The tuple itself is the lock
        /// object that members take, and the dictionary is locked while entries are added.
        /// </summary>
        private static readonly Dictionary<Type, WritableTuple<ExpressionEvaluator, EnvironmentConditions>> Environments
            = new Dictionary<Type, WritableTuple<ExpressionEvaluator, EnvironmentConditions>>();

        private string _Formel = "";

        /// <summary>
        /// Members find their shared entry through Environment.GetType(); the constructor registers
        /// the type of the object passed to it.
        /// </summary>
        public EnvironmentBase Environment;

        /// <summary>
        /// Accepts a bare date written as d.m.yyyy or yyyy-m-d with one- or two-digit day and
        /// month, e.g. "1.2.2020" or "2020-2-1", so the setter can wrap it in a Date() call.
        /// </summary>
        private static readonly Regex Datum =
            new Regex(@"^[0-9]{1,2}\.[0-9]{1,2}\.[0-9]{4}$|^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}$",
                RegexOptions.IgnoreCase
                | RegexOptions.Compiled
            );

        /// <summary>
        /// Instance whose environment values were loaded last; shared across all environment types
        /// and used by FillVariables to decide whether Filled values must be reloaded.
        /// </summary>
        private static FormelClass FilledWith;

        /// <summary>
        /// Recursively adds one evaluator variable per writable property and per dynamic field,
        /// named by its dotted path. Nested EnvironmentBaseType members recurse with the prefix
        /// extended, e.g. property B inside property A becomes "A.B". With Dummy or Clear only the
        /// type is used, so Environment may be null, with EnvironmentType giving the type to
        /// reflect on.
        /// </summary>
        private static void FillExpressionEvaluator(ExpressionEvaluator Evaluator, object Environment,
            EnvironmentBase RealEnvironment, EnvironmentConditions Condition, string Prefix = "",
            Type EnvironmentType = null)
        {
            // On the top-level call EnvironmentType is null and is taken from the object;
            // recursive calls pass the declared property or field type.
            if (EnvironmentType == null && Environment != null) EnvironmentType = Environment.GetType();

            if (Environment is DynamicEnvironmentBase)
            {
                var DynEnv = (DynamicEnvironmentBase)Environment;

                // Fields of a top-level dynamic environment are added under their bare key,
                // without Prefix.
                foreach (var key in DynEnv.DynamicFields.Keys)
                {
                    var field = DynEnv.DynamicFields[key];
                    if (Condition == EnvironmentConditions.Dummy)
                    {
                        var Fieldtype = field.FieldType;
                        // Every numeric kind, nullable or not, gets 0 here; unlisted types are
                        // declared ResultIllegal.
                        if (Fieldtype == typeof(int) || Fieldtype == typeof(double) || Fieldtype == typeof(decimal) ||
                            Fieldtype == typeof(int?) || Fieldtype == typeof(double?) || Fieldtype == typeof(decimal?))
                            Evaluator.Variables.Add(key, 0);
                        else if (Fieldtype == typeof(bool))
                            Evaluator.Variables.Add(key, true);
                        else if (Fieldtype == typeof(DateTime) || Fieldtype == typeof(DateTime?))
                            Evaluator.Variables.Add(key, DateTime.Now);
                        else if (Fieldtype == typeof(string))
                            Evaluator.Variables.Add(key, "[" + key + "]",
                                LlFieldType.Text);
                        else
                            Evaluator.Variables.Add(key, "",
                                LlFieldType.ResultIllegal);
                    }
                    else if (Condition == EnvironmentConditions.Clear)
                    {
                        // Each field type maps to a typed null so the evaluator knows the
                        // variable's type without a value; int maps to integer, double and decimal
                        // both to Numeric.
                        var Fieldtype = field.FieldType;
                        if (Fieldtype == typeof(int) || Fieldtype == typeof(int?))
                            Evaluator.Variables.Add(key, null, LlFieldType.Numeric_Integer);
                        else if (Fieldtype == typeof(double) || Fieldtype == typeof(double?) ||
                                 Fieldtype == typeof(decimal) || Fieldtype == typeof(decimal?))
                            Evaluator.Variables.Add(key, null, LlFieldType.Numeric);
                        else if (Fieldtype == typeof(bool))
                            Evaluator.Variables.Add(key, null, LlFieldType.Boolean);
                        else if (Fieldtype == typeof(DateTime) || Fieldtype == typeof(DateTime?))
                            Evaluator.Variables.Add(key, null, LlFieldType.Date_yyyymmdd);
                        else if (Fieldtype == typeof(string))
                            Evaluator.Variables.Add(key, null, LlFieldType.Text);
                        else
                            Evaluator.Variables.Add(key, null, LlFieldType.ResultIllegal);
                    }
                    else if (Condition == EnvironmentConditions.Filled)
                    {
                        var Fieldtype = field.FieldType;
                        // A nullable field holding null is passed as null; otherwise the boxed
                        // value is unboxed to its exact type.
                        if (Fieldtype == typeof(int) || Fieldtype == typeof(int?))
                            Evaluator.Variables.Add(key,
                                field.FieldType == typeof(int?) && field.FieldValue == null ? null : (int?)(int)field.FieldValue);
                        else if (Fieldtype == typeof(double) || Fieldtype == typeof(decimal) ||
                                 Fieldtype == typeof(double?) || Fieldtype == typeof(decimal?))
                            Evaluator.Variables.Add(key,
                                (field.FieldType == typeof(double?) ||
                                 field.FieldType == typeof(decimal?)) && field.FieldValue == null
                                    ? null
                                    : (double?)Convert.ToDouble(field.FieldValue));
                        else if (Fieldtype == typeof(bool) || Fieldtype == typeof(bool?))
                            Evaluator.Variables.Add(key,
                                field.FieldType == typeof(bool?) && field.FieldValue == null ? null : (bool?)(bool)field.FieldValue);
                        else if (Fieldtype == typeof(DateTime) || Fieldtype == typeof(DateTime?))
                            Evaluator.Variables.Add(key,
                                field.FieldType == typeof(DateTime?) && field.FieldValue == null
                                    ? null
                                    : (DateTime?)(DateTime)field.FieldValue);
                        else if (Fieldtype == typeof(string))
                            Evaluator.Variables.Add(key, field.FieldValue == null ? null : field.FieldValue?.ToString());
                        else
                            Evaluator.Variables.Add(key, field.FieldValue?.ToString(),
                                LlFieldType.ResultIllegal);
                    }
                }
            }

            // Reflects over public properties of the declared type; only writable ones become
            // variables, while EnvironmentBaseType properties recurse even when read-only.
            foreach (var info in EnvironmentType.GetProperties())
            {
                if (info.PropertyType.IsSubclassOf(typeof(EnvironmentBaseType)))
                    FillExpressionEvaluator(Evaluator, Environment == null ? null : info.GetValue(Environment, null),
                        RealEnvironment, Condition, Prefix + info.Name + ".", info.PropertyType);
                else if (info.CanWrite)
                    if (Condition == EnvironmentConditions.Dummy)
                    {
                        var Fieldtype = info.PropertyType;
                        // Dates become today's date as a yyyyMMdd string with the Date_yyyymmdd
                        // type; a string gets its own unprefixed name in brackets, e.g. "[B]".
                        if (Fieldtype == typeof(int) || Fieldtype == typeof(double) || Fieldtype == typeof(decimal) ||
                            Fieldtype == typeof(int?) || Fieldtype == typeof(double?) || Fieldtype == typeof(decimal?))
                            Evaluator.Variables.Add(Prefix + info.Name, 0);
                        else if (Fieldtype == typeof(bool))
                            Evaluator.Variables.Add(Prefix + info.Name, true);
                        else if (Fieldtype == typeof(DateTime) || Fieldtype == typeof(DateTime?))
                            Evaluator.Variables.Add(Prefix + info.Name, DateTime.Now.ToString("yyyyMMdd"),
                                LlFieldType.Date_yyyymmdd);
                        else if (Fieldtype == typeof(string))
                            Evaluator.Variables.Add(Prefix + info.Name, "[" + info.Name + "]");
                        else
                            Evaluator.Variables.Add(Prefix + info.Name, "");
                    }
                    else if (Condition == EnvironmentConditions.Clear)
                    {
                        var Fieldtype = info.PropertyType;
                        if (Fieldtype == typeof(int) || Fieldtype == typeof(int?))
                            Evaluator.Variables.Add(Prefix + info.Name, null, LlFieldType.Numeric_Integer);
                        else if (Fieldtype == typeof(double) || Fieldtype == typeof(double?) ||
                                 Fieldtype == typeof(decimal) || Fieldtype == typeof(decimal?))
                            Evaluator.Variables.Add(Prefix + info.Name, null, LlFieldType.Numeric);
                        else if (Fieldtype == typeof(bool))
                            Evaluator.Variables.Add(Prefix + info.Name, null, LlFieldType.Boolean);
                        else if (Fieldtype == typeof(DateTime) || Fieldtype == typeof(DateTime?))
                            Evaluator.Variables.Add(Prefix + info.Name, null, LlFieldType.Date_yyyymmdd);
                        else if (Fieldtype == typeof(string))
                            Evaluator.Variables.Add(Prefix + info.Name, null, LlFieldType.Text);
                        else
                            Evaluator.Variables.Add(Prefix + info.Name, null, LlFieldType.ResultIllegal);
                    }
                    else if (Condition == EnvironmentConditions.Filled && Environment != null)
                    {
                        var E = info.GetValue(Environment, null);
                        var Fieldtype = info.PropertyType;
                        if (Fieldtype == typeof(int) || Fieldtype == typeof(int?))
                        {
                            // A null number or date is passed as an empty string carrying the
                            // numeric or date field type.
                            if (E == null)
                                Evaluator.Variables.Add(Prefix + info.Name, "", LlFieldType.Numeric_Integer);
                            else
                                Evaluator.Variables.Add(Prefix + info.Name, (int)E);
                        }
                        else if (Fieldtype == typeof(double) || Fieldtype == typeof(double?))
                        {
                            if (E == null)
                                Evaluator.Variables.Add(Prefix + info.Name, "", LlFieldType.Numeric);
                            else
                                Evaluator.Variables.Add(Prefix + info.Name, (double)E);
                        }
                        else if (Fieldtype == typeof(decimal) || Fieldtype == typeof(decimal?))
                        {
                            if (E == null)
                                Evaluator.Variables.Add(Prefix + info.Name, "", LlFieldType.Numeric);
                            else
                                Evaluator.Variables.Add(Prefix + info.Name, (decimal)E);
                        }
                        else if (Fieldtype == typeof(bool))
                            Evaluator.Variables.Add(Prefix + info.Name, (bool)E);
                        else if (Fieldtype == typeof(DateTime) || Fieldtype == typeof(DateTime?))
                        {
                            if (E == null)
                                Evaluator.Variables.Add(Prefix + info.Name, "", LlFieldType.Date_yyyymmdd);
                            else
                                Evaluator.Variables.Add(Prefix + info.Name, ((DateTime)E).ToString("yyyyMMdd"),
                                    LlFieldType.Date_yyyymmdd);
                        }
                        else if (Fieldtype == typeof(string))
                            Evaluator.Variables.Add(Prefix + info.Name, E != null ? E.ToString() : null,
                                LlFieldType.Text);
                        else
                        {
                            // A value of any other type is not given to the evaluator; it is kept
                            // in the environment's Variabledata under its dotted path, and the
                            // variable's value is that path string itself.
                            if (!RealEnvironment.Variabledata.ContainsKey(Prefix + info.Name))
                                RealEnvironment.Variabledata.Add(Prefix + info.Name, E);
                            RealEnvironment.Variabledata[Prefix + info.Name] = E;
                            Evaluator.Variables.Add(Prefix + info.Name,
                                Prefix + info.Name);
                        }
                    }
            }

            // Dynamic fields of a nested or dynamic environment type are added with the current
            // Prefix, after the properties, using the same mappings as the property loop.
            if (Environment != null && Environment is DynamicEnvironmentBaseType)
                foreach (var field in ((DynamicEnvironmentBaseType)Environment).DynamicFields)
                    if (field.Value.FieldType.IsSubclassOf(typeof(EnvironmentBaseType)))
                        FillExpressionEvaluator(Evaluator, field.Value.FieldValue, RealEnvironment, Condition,
                            Prefix + field.Key + ".", field.Value.FieldType);
                    else if (Condition == EnvironmentConditions.Dummy)
                    {
                        var Fieldtype = field.Value.FieldType;
                        if (Fieldtype == typeof(int) || Fieldtype == typeof(double) || Fieldtype == typeof(decimal) ||
                            Fieldtype == typeof(int?) || Fieldtype == typeof(double?) || Fieldtype == typeof(decimal?))
                            Evaluator.Variables.Add(Prefix + field.Key, 0);
                        else if (Fieldtype == typeof(bool))
                            Evaluator.Variables.Add(Prefix + field.Key, true);
                        else if (Fieldtype == typeof(DateTime) || Fieldtype == typeof(DateTime?))
                            Evaluator.Variables.Add(Prefix + field.Key, DateTime.Now.ToString("yyyyMMdd"),
                                LlFieldType.Date_yyyymmdd);
                        else if (Fieldtype == typeof(string))
                            Evaluator.Variables.Add(Prefix + field.Key, "[" + field.Key + "]");
                        else
                            Evaluator.Variables.Add(Prefix + field.Key, "");
                    }
                    else if (Condition == EnvironmentConditions.Clear)
                    {
                        var Fieldtype = field.Value.FieldType;
                        if (Fieldtype == typeof(int) || Fieldtype == typeof(int?))
                            Evaluator.Variables.Add(Prefix + field.Key, null, LlFieldType.Numeric_Integer);
                        else if (Fieldtype == typeof(double) || Fieldtype == typeof(double?) ||
                                 Fieldtype == typeof(decimal) || Fieldtype == typeof(decimal?))
                            Evaluator.Variables.Add(Prefix + field.Key, null, LlFieldType.Numeric);
                        else if (Fieldtype == typeof(bool))
                            Evaluator.Variables.Add(Prefix + field.Key, null, LlFieldType.Boolean);
                        else if (Fieldtype == typeof(DateTime) || Fieldtype == typeof(DateTime?))
                            Evaluator.Variables.Add(Prefix + field.Key, null, LlFieldType.Date_yyyymmdd);
                        else if (Fieldtype == typeof(string))
                            Evaluator.Variables.Add(Prefix + field.Key, null, LlFieldType.Text);
                        else
                            Evaluator.Variables.Add(Prefix + field.Key, null, LlFieldType.ResultIllegal);
                    }
                    else if (Condition == EnvironmentConditions.Filled)
                    {
                        // Value taken from the dynamic field itself rather than by reflection.
                        var E = field.Value.FieldValue;
                        var Fieldtype = field.Value.FieldType;
                        if (Fieldtype == typeof(int) || Fieldtype == typeof(int?))
                        {
                            if (E == null)
                                Evaluator.Variables.Add(Prefix + field.Key, "", LlFieldType.Numeric_Integer);
                            else
                                Evaluator.Variables.Add(Prefix + field.Key, (int)E);
                        }
                        else if (Fieldtype == typeof(double) || Fieldtype == typeof(double?))
                        {
                            if (E == null)
                                Evaluator.Variables.Add(Prefix + field.Key, "", LlFieldType.Numeric);
                            else
                                Evaluator.Variables.Add(Prefix + field.Key, (double)E);
                        }
                        else if (Fieldtype == typeof(decimal) || Fieldtype == typeof(decimal?))
                        {
                            if (E == null)
                                Evaluator.Variables.Add(Prefix + field.Key, "", LlFieldType.Numeric);
                            else
                                Evaluator.Variables.Add(Prefix + field.Key, (decimal)E);
                        }
                        else if (Fieldtype == typeof(bool))
                            Evaluator.Variables.Add(Prefix + field.Key, (bool)E);
                        else if (Fieldtype == typeof(DateTime) || Fieldtype == typeof(DateTime?))
                        {
                            if (E == null)
                                Evaluator.Variables.Add(Prefix + field.Key, "", LlFieldType.Date_yyyymmdd);
                            else
                                Evaluator.Variables.Add(Prefix + field.Key, ((DateTime)E).ToString("yyyyMMdd"),
                                    LlFieldType.Date_yyyymmdd);
                        }
                        else if (Fieldtype == typeof(string))
                            Evaluator.Variables.Add(Prefix + field.Key, E != null ? E.ToString() : null,
                                LlFieldType.Text);
                        else
                        {
                            // Non-primitive field values go to Variabledata under the dotted key;
                            // the evaluator only sees the key string.
                            if (!RealEnvironment.Variabledata.ContainsKey(Prefix + field.Key))
                                RealEnvironment.Variabledata.Add(Prefix + field.Key, E);
                            RealEnvironment.Variabledata[Prefix + field.Key] = E;
                            Evaluator.Variables.Add(Prefix + field.Key,
                                Prefix + field.Key);
                        }
                    }
        }

        /// <summary>
        /// Registers an entry for the environment's type on first use with no evaluator and
        /// condition Init; the evaluator is created lazily in FillVariables. A null Formel keeps
        /// the empty default without validation, as the setter is bypassed.
        /// </summary>
        public FormelClass(EnvironmentBase Environment, string Formel = null)
        {
            if (Formel != null) _Formel = Formel;
            this.Environment = Environment;
            // The dictionary is locked so concurrent constructors do not both add the same type.
            lock (Environments)
            {
                if (!Environments.ContainsKey(Environment.GetType()))
                    Environments.Add(Environment.GetType(),
                        new WritableTuple<ExpressionEvaluator, EnvironmentConditions>(null, EnvironmentConditions.Init));
            }
        }

        /// <summary>
        /// Builds a new label object, lets the environment declare its functions on it and wraps it
        /// in an evaluator. Only the environment that first triggers creation declares functions;
        /// later instances of the same type reuse the result.
        /// </summary>
        private static ExpressionEvaluator initExpressionEvaluator(EnvironmentBase Environment)
        {
            var Labelo = PrintManager.NewListLabelObject();

            Environment.DeclareFunctions(Labelo);

            return new ExpressionEvaluator(Labelo);
        }

        /// <summary>
        /// The getter returns the stored text; the setter validates the new text and raises Formel
        /// and Value changes only when it accepts it.
        /// </summary>
        public string Formel
        {
            get => _Formel;
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The lock is re-entrant, so EditFormel, which already holds it, can assign
                // through this setter on the same thread.
                lock (Environments[Environment.GetType()])
                {
                    // Validation runs against placeholder values, so the check depends only on
                    // variable types, not on current data.
                    FillVariables(EnvironmentConditions.Dummy);

                    // For a date result, a bare literal such as "2020-2-1" is rewritten to
                    // Date("2020-2-1") before validation and storage.
                    if (Environment.ReturnType == typeof(DateTime) && Datum.IsMatch(value.Trim()))
                        value = "Date(\"" + value.Trim() + "\")";
                    else if (Environment.ReturnType == typeof(string))
                        try
                        {
                            // For a string result, a formula whose value is assignable to string
                            // is committed at once and clears any error; any other result or
                            // failure stores the text and falls through to the general check
                            // below.
                            if (!Environment.ReturnType.IsAssignableFrom(Environments[Environment.GetType()].Item1
                                    .Evaluate(value).GetType())) throw new Exception();

                            _Formel = value;
                            PropertyChanged?.Invoke(this,
                                new System.ComponentModel.PropertyChangedEventArgs("Formel"));
                            PropertyChanged?.Invoke(this,
                                new System.ComponentModel.PropertyChangedEventArgs("Value"));
                            if (ErrorText != null) ErrorText = null;
                            return;
                        }
                        catch (Exception)
                        {
                            _Formel = value;
                        }

                    // Blank text skips evaluation and goes to the else branch, which stores it and
                    // then throws.
                    if (!string.IsNullOrWhiteSpace(value))
                        try
                        {
                            var Type = Environments[Environment.GetType()].Item1.Evaluate(value).GetType();

                            // Rejects a result not assignable to the return type unless both are
                            // numeric. E.g. a formula giving int with ReturnType double passes,
                            // one giving string with ReturnType DateTime throws.
                            if (!((Type == typeof(int) || Type == typeof(int?)
                                   || Type == typeof(long) || Type == typeof(long?)
                                   || Type == typeof(double) || Type == typeof(double?)
                                   || Type == typeof(float) || Type == typeof(float?)
                                   || Type == typeof(decimal) || Type == typeof(decimal?))
                                  && (Environment.ReturnType == typeof(int) || Environment.ReturnType == typeof(int?)
                                                                            || Environment.ReturnType == typeof(long) ||
                                                                            Environment.ReturnType == typeof(long?)
                                                                            || Environment.ReturnType == typeof(double) ||
                                                                            Environment.ReturnType == typeof(double?)
                                                                            || Environment.ReturnType == typeof(float) ||
                                                                            Environment.ReturnType == typeof(float?)
                                                                            || Environment.ReturnType == typeof(decimal) ||
                                                                            Environment.ReturnType == typeof(decimal?)))
                                && !Environment.ReturnType.IsAssignableFrom(Type))
                                throw new Exception("Falscher Rückgabetyp");

                            if (ErrorText != null) ErrorText = null;
                        }
                        catch (Exception ex)
                        {
                            // LL_WRN_ISNULL from the evaluator is treated as acceptance and the
                            // text is committed; every other error is recorded in ErrorText and
                            // rethrown, leaving the previous formula in place.
                            if (ex.Message != "LL_WRN_ISNULL")
                            {
                                if (ErrorText == null || ErrorText != ex.Message) ErrorText = ex.Message;

                                throw;
                            }

                            _Formel = value;
                            PropertyChanged?.Invoke(this,
                                new System.ComponentModel.PropertyChangedEventArgs("Formel"));
                            PropertyChanged?.Invoke(this,
                                new System.ComponentModel.PropertyChangedEventArgs("Value"));

                            return;
                        }
                    else
                    {
                        // An empty formula is stored and announced, but ErrorText is set and the
                        // assignment still throws.
                        _Formel = value;
                        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Formel"));
                        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Value"));
                        ErrorText = "Bitte Formel/Wert eingeben!";
                        throw new Exception(ErrorText);
                    }

                    // Reached only after a successful check; commits the text and announces both
                    // the formula and the derived value.
                    _Formel = value;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Formel"));
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Value"));
                }
            }
        }

        /// <summary>
        /// Evaluates the formula against the environment's current values, reloading them when
        /// needed; failures are rethrown wrapped with the formula text.
        /// </summary>
        public object Value
        {
            get
            {
                lock (Environments[Environment.GetType()])
                {
                    try
                    {
                        // For a string return type, a failure with real values is retried with
                        // placeholder values, so the result may contain bracketed names instead of
                        // data.
                        if (Environment.ReturnType == typeof(string))
                            try
                            {
                                FillVariables(EnvironmentConditions.Filled);
                                return Environments[Environment.GetType()].Item1.Evaluate(Formel);
                            }
                            catch (Exception)
                            {
                                FillVariables(EnvironmentConditions.Dummy);
                                return Environments[Environment.GetType()].Item1.Evaluate(Formel);
                            }

                        FillVariables(EnvironmentConditions.Filled);
                        return Environments[Environment.GetType()].Item1.Evaluate(Formel);
                    }
                    catch (Exception ex)
                    {
                        // The evaluator's null warning gets its own message asking to revise the
                        // formula; all other errors get a general one, both with the original as
                        // inner exception.
                        if (ex.Message == "LL_WRN_ISNULL")
                            throw new Exception("Fehler beim berechnen der Formel \"" + Formel +
                                                "\". Die Formel gibt einen nicht definierten Wert zurück bitte überarbeiten sie die Formel!",
                                ex);
                        throw new Exception(
                            "Unerwarteter Fehler beim berechnen der Formel \"" + Formel + "\"", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates with typed nulls, i.e. without any environment data; if that fails the formula
        /// text itself is returned, so the result is either a constant value or the raw text.
        /// </summary>
        public object StaticValue
        {
            get
            {
                lock (Environments[Environment.GetType()])
                {
                    try
                    {
                        FillVariables(EnvironmentConditions.Clear);
                        return Environments[Environment.GetType()].Item1.Evaluate(Formel);
                    }
                    catch (Exception)
                    {
                        return Formel;
                    }
                }
            }
        }

        public string ErrorText
        {
            get => _ErrorText;
            // Set only inside this class, by the Formel setter; every assignment raises a change
            // notification, even when the value is unchanged.
            private set
            {
                _ErrorText = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("ErrorText"));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private string _ErrorText;

        /// <summary>
        /// Convenience for a one-off evaluation: the temporary instance registers the type,
        /// bypasses the setter's validation and reads Value.
        /// </summary>
        public static object Evaluate(string Formel, EnvironmentBase Environment)
        {
            return new FormelClass(Environment, Formel).Value;
        }

        /// <summary>
        /// Opens the evaluator's expression editor in a loop until a formula is accepted or the
        /// user cancels. Typed nulls are loaded first; after a rejected attempt the setter has
        /// loaded placeholder values, and those stay for the next editor pass. Every exception
        /// escaping the loop is swallowed.
        /// </summary>
        public void EditFormel()
        {
            try
            {
                lock (Environments[Environment.GetType()])
                {
                    FillVariables(EnvironmentConditions.Clear);

                    // Kept so Cancel can restore the formula that was in place before editing.
                    var OldFormel = Formel;

                    var Expression = Formel;
                    while (true)
                    {
                        // Each pass reopens the editor with the last returned text, so a retry
                        // starts from the rejected expression.
                        Expression =
                            Environments[Environment.GetType()].Item1.EditExpression(Expression, "Formel");
                        try
                        {
                            // Assignment goes through the validating setter; a rejection throws
                            // into the catch below.
                            if (Formel != Expression) Formel = Expression;
                            if (Formel != Expression) Formel = Expression;
                            break;
                        }
                        catch (Exception e)
                        {
                            // Retry continues the loop; Cancel restores the old formula, and if
                            // that assignment throws too it ends in the outer catch.
                            if (Raldero.Components.Dialogs.Msg.Show("Formeleditor", "Fehlerhafte Formel",
                                    "Die Formel ist fehlerhaft. Die Details können möglicherweise Aufschluss über den Fehler geben.",
                                    Raldero.Components.Dialogs.MsgButtons.RetryCancel,
                                    Raldero.Components.Dialogs.MsgIcons.Exclamation,
                                    Raldero.Components.Dialogs.MsgResult.Retry, e) ==
                                Raldero.Components.Dialogs.MsgResult.Cancel)
                            {
                                Formel = OldFormel;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reloads the shared evaluator's variables only when needed: when the cached condition
        /// differs, always for dynamic environments, and for Filled whenever another instance
        /// loaded values last. E.g. two instances on one type reading Value in turn each reload,
        /// while repeated Dummy checks on any instance of that type reuse the variables.
        /// </summary>
        private void FillVariables(EnvironmentConditions Condition)
        {
            if (Environments[Environment.GetType()].Item2 != Condition || Environment is DynamicEnvironmentBase ||
                (Condition == EnvironmentConditions.Filled && !ReferenceEquals(FilledWith, this)))
            {
                // Marked before filling, so this instance counts as the last one filled even if
                // the reload below throws.
                FilledWith = this;
                Environments[Environment.GetType()].Item2 = Condition;

                // The evaluator is created on first use, with functions declared by this
                // instance's environment.
                if (Environments[Environment.GetType()].Item1 == null)
                    Environments[Environment.GetType()].Item1 = initExpressionEvaluator(Environment);

                var Evaluator = Environments[Environment.GetType()].Item1;


                // Variables start empty so names from an earlier condition or another instance's
                // fields do not remain.
                Evaluator.Variables.Clear();

                // The environment is passed both as the object to reflect on and as the holder of
                // Variabledata for non-primitive values.
                FillExpressionEvaluator(Evaluator, Environment, Environment, Condition, "", null);
            }
        }

        /// <summary>
        /// True when the formula evaluates with placeholder values; unlike the Formel setter it
        /// does not compare the result with the environment's ReturnType.
        /// </summary>
        public bool Validate()
        {
            lock (Environments[Environment.GetType()])
            {
                try
                {
                    FillVariables(EnvironmentConditions.Dummy);
                    Environments[Environment.GetType()].Item1.Evaluate(Formel);

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Type of the formula's result under placeholder values, or null when evaluation throws
        /// for any reason.
        /// </summary>
        public Type GetFormelType()
        {
            lock (Environments[Environment.GetType()])
            {
                try
                {
                    FillVariables(EnvironmentConditions.Dummy);
                    return Environments[Environment.GetType()].Item1.Evaluate(Formel).GetType();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
