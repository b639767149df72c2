/*
 * View model for one calendar week. It stores a start date and a week number. The end date and the
 * display name are derived from these two values.
 */
using System;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure;

namespace Priletra.life.Zeiterfassung
{
    public class KalenderwocheViewModel 
    {
        private DateTime _From;
        private int _WeekNo;

        public string Name
        {
            get
            {

               // Both dates use the current culture's short date format "d". The name uses the
               // stored WeekNo, not CalcedWeeknumber.
               return $"{WeekNo}. KW ({From:d} - {To:d})";
            }
        }

        public DateTime From
        {
            get { return _From; }
            set { 
                _From = value;               
            }
        }

        public DateTime To 
        { 
            get
            {
                // The end is always six days after From, so a week starting on a Monday ends on
                // the following Sunday.
                return _From.AddDays(6);
            }
        }

        public int CalcedWeeknumber
        {
            get 
            {
                // This is computed from From on every read. Setting From does not update WeekNo,
                // so the two values can differ.
                return DateTimeHelper.GetCalendarWeek(From);                
            }
        }
        public int WeekNo { get => _WeekNo; 
            set 
            { 
                _WeekNo = value; 
            } 
        }
    }
}
