/*
 * Turns a year's monthly contingent entries for one order into a compensation summary. The
 * constructor picks the order's contingent detail for the given year and zeroes its used-hour
 * counters. CalculateMonths then walks the entries once, in array order. For each month it adds
 * the chargeable, SuF and SbB hours to those counters, writes them into a three-row DataTable
 * column, and copies them into the matching month properties. The Hours properties carry ExcelCell
 * attributes for two spreadsheet sections. The two private steps must run in this order, since the
 * loop adds onto the counters the first step reset.
 */
using System;
using Raldero.Components.Attributes;
using Raldero.Components.UI;
using System.Data;
using Priletra.life.Managers.Kontingente;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class DebitorCompensationViewModelV2 : ViewModelBase
    {
        /// <summary>
        /// Order must be assigned first because ApplyContingentDetails reads
        /// Order.ContingentDetailYears, and Contingents must be set before CalculateMonths iterates
        /// it; calling CalculateMonths again without the reset would add the same hours twice.
        /// </summary>
        public DebitorCompensationViewModelV2(OrderViewModel order, EvaluationYearModel year, (EvaluationMonthModel model, MonthlyContingentViewModelV2 input)[] contingents)
        {
            Order = order;
            Contingents = contingents;
            ApplyContingentDetails(year);
            CalculateMonths();
        }

        public string Mrf => Order.MRF;
        public string DebitorName => Order.Debitor;
        public decimal TotalContingentPerYear => ContingentDetails.Contingent;
        /// <summary>
        /// Depends on UsedContingent as summed by CalculateMonths; for example a contingent of 120
        /// with 95 used hours gives 25, and overuse gives a negative value.
        /// </summary>
        public decimal TotalContingentRemainder => ContingentDetails.Contingent - ContingentDetails.UsedContingent;
        /// <summary>
        /// Set once per loop pass, so after construction it holds the NextMonthTransferBalance of
        /// the last entry in Contingents, not the largest or the sum.
        /// </summary>
        public decimal LastMonthRemainder { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal? TransferHourContingent { get => GetValue<decimal?>(); set => SetValue(value); }
        public OrderViewModel Order { get => GetValue<OrderViewModel>(); set => SetValue(value); }
        public ContingentDetailViewModel ContingentDetails { get => GetValue<ContingentDetailViewModel>(); set => SetValue(value); }
        /// <summary>
        /// Each pair links a month model, whose Number and IsFullMonth decide the target column,
        /// with the input that supplies the hour values.
        /// </summary>
        public (EvaluationMonthModel model, MonthlyContingentViewModelV2 input)[] Contingents { get => GetValue<(EvaluationMonthModel model, MonthlyContingentViewModelV2 input)[]>(); set => SetValue(value); }
        #region Monthly Values
        /// <summary>
        /// The two attributes map the same value to row 59 of the compensation section and row 62
        /// of the section with transfer; months 1 to 12 use columns D to O in order.
        /// </summary>
        [ExcelCell("D59", "Tn-Stunden im 1. Monat", "Ausgleichszahlung")]
        [ExcelCell("D62", "Tn-Stunden im 1. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month1Hours { get => GetValue<decimal>(); set => SetValue(value); }
        /// <summary>
        /// The SuF and SbB splits carry no ExcelCell attribute and reach the output only through
        /// these properties and the Data table.
        /// </summary>
        public decimal Month1SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month1SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("E59", "Tn-Stunden im 2. Monat", "Ausgleichszahlung")]
        [ExcelCell("E62", "Tn-Stunden im 2. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month2Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month2SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month2SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("F59", "Tn-Stunden im 3. Monat", "Ausgleichszahlung")]
        [ExcelCell("F62", "Tn-Stunden im 3. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month3Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month3SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month3SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("G59", "Tn-Stunden im 4. Monat", "Ausgleichszahlung")]
        [ExcelCell("G62", "Tn-Stunden im 4. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month4Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month4SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month4SbbHours { get => GetValue<decimal>(); set => SetValue(value); }


        [ExcelCell("H59", "Tn-Stunden im 5. Monat", "Ausgleichszahlung")]
        [ExcelCell("H62", "Tn-Stunden im 5. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month5Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month5SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month5SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("I59", "Tn-Stunden im 6. Monat", "Ausgleichszahlung")]
        [ExcelCell("I62", "Tn-Stunden im 6. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month6Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month6SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month6SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("J59", "Tn-Stunden im 7. Monat", "Ausgleichszahlung")]
        [ExcelCell("J62", "Tn-Stunden im 7. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month7Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month7SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month7SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("K59", "Tn-Stunden im 8. Monat", "Ausgleichszahlung")]
        [ExcelCell("K62", "Tn-Stunden im 8. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month8Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month8SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month8SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("L59", "Tn-Stunden im 9. Monat", "Ausgleichszahlung")]
        [ExcelCell("L62", "Tn-Stunden im 9. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month9Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month9SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month9SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("M59", "Tn-Stunden im 10. Monat", "Ausgleichszahlung")]
        [ExcelCell("M62", "Tn-Stunden im 10. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month10Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month10SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month10SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("N59", "Tn-Stunden im 11. Monat", "Ausgleichszahlung")]
        [ExcelCell("N62", "Tn-Stunden im 11. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month11Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month11SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month11SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        [ExcelCell("O59", "Tn-Stunden im 12. Monat", "Ausgleichszahlung")]
        [ExcelCell("O62", "Tn-Stunden im 12. Monat", "Ausgleichszahlung mit Übertrag")]
        public decimal Month12Hours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month12SufHours { get => GetValue<decimal>(); set => SetValue(value); }
        public decimal Month12SbbHours { get => GetValue<decimal>(); set => SetValue(value); }

        /// <summary>
        /// Nullable and left null unless an entry is a partial second month; it uses column P,
        /// after the twelve full months.
        /// </summary>
        [ExcelCell("P59", "Tn-Stunden im 2. Teilmonat", "Ausgleichszahlung")]
        [ExcelCell("P62", "Tn-Stunden im 2. Teilmonat", "Ausgleichszahlung mit Übertrag")]
        public decimal? MonthRemainderHours { get => GetValue<decimal?>(); set => SetValue(value); }
        public decimal? MonthRemainderSufHours { get => GetValue<decimal?>(); set => SetValue(value); }
        public decimal? MonthRemainderSbbHours { get => GetValue<decimal?>(); set => SetValue(value); }
        #endregion
        /// <summary>
        /// Built by CalculateMonths with a text Source column followed by one decimal column per
        /// processed entry, named Month plus the resolved number.
        /// </summary>
        public DataTable Data { get => GetValue<DataTable>(); set => SetValue(value); }
        private void ApplyContingentDetails(EvaluationYearModel year)
        {
            // Selects the detail for the requested year; the counters below are cleared on the
            // object returned here before the loop adds to them.
            ContingentDetails = Order.ContingentDetailYears[year];
            //Reset values to prevent accumulation from multiple calculations
            ContingentDetails.UsedContingent = decimal.Zero;
            ContingentDetails.UsedContingentSbb = decimal.Zero;
            ContingentDetails.UsedContingentSuf = decimal.Zero;
        }
        private void CalculateMonths()
        {
            // The three rows are created before any columns exist and stay detached until they are
            // added at the end, so each new column can be filled on them as the loop goes.
            DataTable dataSource = new();
            DataRow sufDataRow = dataSource.NewRow();
            DataRow sbbDataRow = dataSource.NewRow();
            DataRow totalDataRow = dataSource.NewRow();
            dataSource.Columns.Add("Source");
            sufDataRow["Source"] = "Stunden SuF";
            sbbDataRow["Source"] = "Stunden SbB";
            totalDataRow["Source"] = "Gesamtstunden";

            // Array order sets both the DataTable column order and which entry's transfer balance
            // ends up in LastMonthRemainder.
            foreach ((EvaluationMonthModel model, MonthlyContingentViewModelV2 input) in Contingents)
            {
                int monthNumber = model.Number;

                // Example: an entry with Number 2 and IsFullMonth false becomes 13, so its hours
                // go to a column named Month13 and to the MonthRemainder properties instead of
                // Month2.
                if (model.IsFullMonth == false && model.Number == 2)
                // in case the second month is a half month, it should be merged in the last column
                {
                    monthNumber = 13;
                }

                MonthlyContingentViewModelV2 results = input;
                decimal totalMonthHours = results.ChargableHours;
                decimal sufMonthHours = results.SufHours;
                decimal sbbMonthHours = results.SbbHours;
                // Counters grow across the loop; two months with 40 and 35 chargeable hours leave
                // UsedContingent at 75, which TotalContingentRemainder then subtracts.
                ContingentDetails.UsedContingent += totalMonthHours;
                ContingentDetails.UsedContingentSbb += sbbMonthHours;
                ContingentDetails.UsedContingentSuf += sufMonthHours;

                string columnName = $"Month{monthNumber}";
                // DataTable rejects a second column with the same name, so two entries resolving
                // to the same month number throw here, after their hours were already added to the
                // counters.
                dataSource.Columns.Add(columnName, typeof(decimal));
                sufDataRow[columnName] = sufMonthHours;
                sbbDataRow[columnName] = sbbMonthHours;
                totalDataRow[columnName] = totalMonthHours;

                LastMonthRemainder = results.NextMonthTransferBalance;
                // Routes the values to the property set for the resolved month; numbers 1 to 12
                // are full months and 13 is the partial second month.
                switch (monthNumber)
                {
                    case 1:
                        Month1Hours = totalMonthHours;
                        Month1SufHours = sufMonthHours;
                        Month1SbbHours = sbbMonthHours;
                        break;
                    case 2:
                        Month2Hours = totalMonthHours;
                        Month2SufHours = sufMonthHours;
                        Month2SbbHours = sbbMonthHours;
                        break;
                    case 3:
                        Month3Hours = totalMonthHours;
                        Month3SufHours = sufMonthHours;
                        Month3SbbHours = sbbMonthHours;
                        break;
                    case 4:
                        Month4Hours = totalMonthHours;
                        Month4SufHours = sufMonthHours;
                        Month4SbbHours = sbbMonthHours;
                        break;
                    case 5:
                        Month5Hours = totalMonthHours;
                        Month5SufHours = sufMonthHours;
                        Month5SbbHours = sbbMonthHours;
                        break;
                    case 6:
                        Month6Hours = totalMonthHours;
                        Month6SufHours = sufMonthHours;
                        Month6SbbHours = sbbMonthHours;
                        break;
                    case 7:
                        Month7Hours = totalMonthHours;
                        Month7SufHours = sufMonthHours;
                        Month7SbbHours = sbbMonthHours;
                        break;
                    case 8:
                        Month8Hours = totalMonthHours;
                        Month8SufHours = sufMonthHours;
                        Month8SbbHours = sbbMonthHours;
                        break;
                    case 9:
                        Month9Hours = totalMonthHours;
                        Month9SufHours = sufMonthHours;
                        Month9SbbHours = sbbMonthHours;
                        break;
                    case 10:
                        Month10Hours = totalMonthHours;
                        Month10SufHours = sufMonthHours;
                        Month10SbbHours = sbbMonthHours;
                        break;
                    case 11:
                        Month11Hours = totalMonthHours;
                        Month11SufHours = sufMonthHours;
                        Month11SbbHours = sbbMonthHours;
                        break;
                    case 12:
                        Month12Hours = totalMonthHours;
                        Month12SufHours = sufMonthHours;
                        Month12SbbHours = sbbMonthHours;
                        break;
                    case 13:
                        MonthRemainderHours = totalMonthHours;
                        MonthRemainderSufHours = sufMonthHours;
                        MonthRemainderSbbHours = sbbMonthHours;
                        break;
                    default:
                        // Any number outside 1 to 13 ends construction with an exception; by then
                        // the column for that number has already been added and its hours counted.
                        throw new IndexOutOfRangeException();
                }

            }
            // Rows are appended in the order SbB, SuF, total, which differs from the order they
            // were created in; the table is published to Data only after all columns and values
            // are filled.
            dataSource.Rows.Add(sbbDataRow);
            dataSource.Rows.Add(sufDataRow);
            dataSource.Rows.Add(totalDataRow);
            Data = dataSource;
        }
        protected override bool ChangeTrackingEnabled => false;
    }
}
