/*
 * Makes a grid's auto-filter row honour the time of day picked for a date column. When the picked
 * value has a time, the view takes the criteria the base TableView builds and passes them through
 * ReplaceTimes. ReplaceTimes copies the operator tree and moves its midnight day bounds onto the
 * picked time. The column's DateEditSettings mask decides whether the rewritten values stay plain
 * or are wrapped in ToDateTime.
 */
using System;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using System.Linq;

namespace Priletra.life
{
    public class TableViewWithCorrectTimeFilter : TableView
    {
        /// <summary>
        /// Walks the criteria tree recursively and returns a new tree. Time is the picked moment,
        /// and the DateTime flag says whether the column edits date and time; when the flag is
        /// false, every date constant, value and field reference comes back wrapped in ToDateTime.
        /// </summary>
        CriteriaOperator ReplaceTimes(CriteriaOperator op, DateTime Time, bool DateTime)
        {
            // Operator nodes are rebuilt with their operands rewritten and their operator types
            // kept, so only the date leaves change.
            if (op is BetweenOperator beOp) return new BetweenOperator(ReplaceTimes(beOp.TestExpression, Time, DateTime),
                ReplaceTimes(beOp.BeginExpression, Time, DateTime), ReplaceTimes(beOp.EndExpression, Time, DateTime));
            else if (op is BinaryOperator biOp) return new BinaryOperator()
            {
                LeftOperand = ReplaceTimes(biOp.LeftOperand, Time, DateTime),
                OperatorType = biOp.OperatorType,
                RightOperand = ReplaceTimes(biOp.RightOperand, Time, DateTime)
            };
            else if (op is ConstantValue coVa) // Literal expression
            {
                if (coVa.Value is DateTime)
                {
                    // Only midnight values are treated as day bounds; a date that already carries
                    // a time is kept as it is.
                    if (((DateTime)coVa.Value).TimeOfDay.TotalMilliseconds == 0)
                    {
                        if (Time != (DateTime)coVa.Value)
                        {
                            // A bound equal to the picked day is the lower end and becomes the
                            // picked time, e.g. day D at 00:00 with 14:30 picked becomes D 14:30.
                            if (Time.Date == (DateTime)coVa.Value)
                            {
                                if (DateTime) return new ConstantValue(Time);
                                else return new FunctionOperator(FunctionOperatorType.ToDateTime, new ConstantValue(Time));
                            }
                            else if (Time.Date.AddDays(1) == (DateTime)coVa.Value)
                            {
                                // A bound one day after the picked day is the upper end. A
                                // whole-hour pick is widened by an hour, e.g. 14:00 to 15:00, and
                                // any other pick by a minute, e.g. 14:30 to 14:31.
                                if (Time.Minute == 0)
                                {
                                    // When hour and minute are both zero, the caller's nonzero
                                    // time lies in seconds or milliseconds; for date-and-time
                                    // columns the bound then becomes the picked time plus a whole
                                    // day.
                                    if (Time.Hour == 0 && DateTime) return new ConstantValue(Time.AddDays(1));
                                    else if (DateTime) return new ConstantValue(Time.AddHours(1));
                                    else return new FunctionOperator(FunctionOperatorType.ToDateTime, new ConstantValue(Time.AddHours(1)));
                                }
                                else
                                {
                                    if (DateTime) return new ConstantValue(Time.AddMinutes(1));
                                    else return new FunctionOperator(FunctionOperatorType.ToDateTime, new ConstantValue(Time.AddMinutes(1)));
                                }
                            }
                            else if (DateTime) return coVa;
                            else return new FunctionOperator(FunctionOperatorType.ToDateTime, coVa);
                        }
                        else
                        {
                            // A constant equal to the picked time needs no shift, but it is still
                            // wrapped when the column is not edited with time.
                            if (DateTime) return coVa;
                            else return new FunctionOperator(FunctionOperatorType.ToDateTime, coVa);
                        }
                    }
                    else
                    {
                        if (DateTime) return op;
                        else return new FunctionOperator(FunctionOperatorType.ToDateTime, op);
                    }
                }
                else return op;
            }
            else if (op is ContainsOperator coOp) return new ContainsOperator(coOp.CollectionProperty, ReplaceTimes(coOp.Condition, Time, DateTime));
            else if (op is FunctionOperator fuOp) return new FunctionOperator(fuOp.OperatorType, fuOp.Operands.Select(x => ReplaceTimes(x, Time, DateTime)));
            else if (op is GroupOperator groOp) return new GroupOperator(groOp.OperatorType, groOp.Operands.Select(x => ReplaceTimes(x, Time, DateTime)));
            else if (op is InOperator inOp) return new InOperator(ReplaceTimes(inOp.LeftOperand, Time, DateTime), inOp.Operands.Select(x => ReplaceTimes(x, Time, DateTime)));
            else if (op is NotOperator noOp) return new NotOperator(ReplaceTimes(noOp.Operand, Time, DateTime));
            else if (op is OperandValue opVa) // Field value
            {
                // Other operand values follow the same day-bound rules as constants, producing
                // OperandValue nodes instead of ConstantValue ones.
                if (opVa.Value is DateTime)
                {

                    if (((DateTime)opVa.Value).TimeOfDay.TotalMilliseconds == 0)
                    {
                        if (Time != (DateTime)opVa.Value)
                        {
                            if (Time.Date == (DateTime)opVa.Value)
                            {
                                if (DateTime) return new OperandValue(Time);
                                else return new FunctionOperator(FunctionOperatorType.ToDateTime, new OperandValue(Time));
                            }
                            else if (Time.Date.AddDays(1) == (DateTime)opVa.Value)
                            {
                                if (Time.Minute == 0)
                                {
                                    if (Time.Hour == 0 && DateTime) return new OperandValue(Time.AddDays(1));
                                    else if (DateTime) return new OperandValue(Time.AddHours(1));
                                    else return new FunctionOperator(FunctionOperatorType.ToDateTime, new OperandValue(Time.AddHours(1)));
                                }
                                else
                                {
                                    if (DateTime) return new OperandValue(Time.AddMinutes(1));
                                    else return new FunctionOperator(FunctionOperatorType.ToDateTime, new OperandValue(Time.AddMinutes(1)));
                                }
                            }
                            else if (DateTime) return opVa;
                            else return new FunctionOperator(FunctionOperatorType.ToDateTime, opVa);
                        }
                        else
                        {
                            if (DateTime) return opVa;
                            else return new FunctionOperator(FunctionOperatorType.ToDateTime, opVa);
                        }
                    }
                    else
                    {
                        if (DateTime) return op;
                        else return new FunctionOperator(FunctionOperatorType.ToDateTime, op);
                    }
                }
                else return op;
            }
            else if (op is OperandProperty opPr) // Field reference
            {
                // Field references are copied by name, or wrapped in ToDateTime so that both sides
                // of a comparison are converted alike.
                if (DateTime) return new OperandProperty(opPr.PropertyName);
                else return new FunctionOperator(FunctionOperatorType.ToDateTime, new OperandProperty(opPr.PropertyName));
            }
            else if (op is UnaryOperator unOp) return new UnaryOperator(unOp.OperatorType, ReplaceTimes(unOp.Operand, Time, DateTime));
            else return op;
        }

        protected override CriteriaOperator CreateAutoFilterCriteria(string fieldName, AutoFilterCondition condition, object value, ClauseType clauseType)
        {
            if (value is DateTime)
            {
                // Dates at midnight skip the rewrite and keep the base filter, so only a picked
                // time changes the criteria.
                if (((DateTime)value).TimeOfDay.TotalMilliseconds > 0)
                {
                    // The flag is true only if some column with this field name uses
                    // DateEditSettings with the mask "g". DataControl is cast to GridControl,
                    // which throws if the view sits in another kind of control.
                    return ReplaceTimes(base.CreateAutoFilterCriteria(fieldName, condition, value, clauseType), (DateTime)value,
                        ((GridControl)DataControl).Columns.Any(x => x.FieldName == fieldName && x.EditSettings is DateEditSettings && ((DateEditSettings)x.EditSettings).Mask == "g"));
                }
            }
            // Non-date values, and dates without a time, use the base criteria unchanged.
            return base.CreateAutoFilterCriteria(fieldName, condition, value, clauseType);
        }
    }
}
