/*
 * Builds the list of filtered persons and writes the selected ones to a semicolon-separated
 * employee file for the timeCard assistant. LoadEmployees runs the database query on a worker task
 * and assigns the result to Employees, which raises a change notification for the view.
 * ExportEmployees later reads that same Employees collection on a worker task and keeps only the
 * entries whose IsSelected flag is still set. Both entry points show a busy message while they
 * run. TimeCardEmployee holds one row's display and export values.
 */
#region Using directives

using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Raldero.Components.UI;
using Raldero.Components.Dialogs;

using System.Linq;
using System.Text;
using System.IO;
using Priletra.life.data.EntityClasses;
using System.Collections;

#endregion Using directives


namespace Priletra.life
{
    #region Interface

    public class TimeCardInterface : ViewModelBase
    {

        #region Employees

        IEnumerable<TimeCardEmployee> _Employees;
        public IEnumerable<TimeCardEmployee> Employees
        {
            get { return _Employees; }
            set
            {
                // Only a different instance raises Changed, so assigning the same collection again
                // triggers no notification.
                if (_Employees == value) return;
                _Employees = value;
                Changed(nameof(Employees));
            }
        }

        /// <summary>
        /// Returns true once the list is loaded and assigned. The query runs off the calling
        /// thread, and the assignment to Employees happens after the await.
        /// </summary>
        internal async Task<bool> LoadEmployees()
        {
            SetBusy("Personen werden abgerufen");

            Employees = await Task.Run(() =>
            {
                return LoadEmployeesAsync();
            });

            ClearBusy();

            return true;
        }

        IEnumerable<TimeCardEmployee> LoadEmployeesAsync()
        {
            // Looks up the ID of the reference-number type for personnel numbers. FirstOrDefault
            // yields 0 when no listing matches.
            var PersNrID = (from x in Enumerations.Listings.ReferenzNrArten where x.EnumID == (int)Raldero.Types.Enums.RefNrArten.Personalnummer select x.ID).FirstOrDefault();

            var list = new List<TimeCardEmployee>();

            using (var dc = ConnectionManager.NewDataContext())
            {
                // Only persons whose IDs are in the current participant filter are loaded.
                var TnIDs = TeilnehmerFilter.GetFilteredTnIDs();

                // Rows are fetched in pages of ChunkSize. A page shorter than ChunkSize ends the
                // loop. With 2500 persons the pages hold 1000, 1000 and 500 rows. With exactly
                // 2000, a third query returns 0 rows and the loop stops there.
                const int ChunkSize = 1000;
                var start = 0;
                int count;
                do
                {
                    // Each row pairs the person with its first non-deleted registration and its
                    // first non-deleted personnel-number reference.
                    var qry = from x in dc.PersonenBase
                              where TnIDs.Contains(x.ID)
                              select new
                              {
                                  Person = x,
                                  Tv = x.Registrierungen.Where(y => !y.TechDaten.Geloescht).FirstOrDefault(),
                                  RefNr = x.Referenznummern.Where(z => z.ArtID == PersNrID && !z.TechDaten.Geloescht).FirstOrDefault()
                              };

                    // The fixed order by surname, then first name, gives Skip and Take the same
                    // sequence for every page, so pages neither overlap nor leave gaps.
                    qry = from a in qry orderby a.Person.Name.Nachname, a.Person.Name.Vorname select a;

                    // Every loaded employee starts selected, so an export made without changes
                    // includes all of them. The entry date comes from the start of the
                    // registration period.
                    var list2 = qry.Skip(start).Take(ChunkSize).Select(a => new TimeCardEmployee
                    {
                        PersonalNr = a.RefNr.Wert,
                        Surname = a.Person.Name.Nachname,
                        FirstName = a.Person.Name.Vorname,
                        PassCardNo = a.Person.Ausweisnummer,
                        DayOfBirth = a.Person.Geburtsdatum,
                        Entry = (DateTime?)a.Tv.Zeitraum.Von,
                        IsSelected = true
                    }).ToArray();

                    list.AddRange(list2);

                    count = list2.Length;
                    start += count;
                }
                while (count == ChunkSize);
            }

            return list;
        }

        /// <summary>
        /// Returns false after showing an error dialog with the exception when writing fails, and
        /// true otherwise. The busy state is cleared on both paths.
        /// </summary>
        internal async Task<bool> ExportEmployees(string fileName)
        {
            SetBusy("Daten werden exportiert");

            try
            {
                await Task.Run(() =>
                {
                    return ExportEmployeesAsync(fileName);
                });
            }
            catch (Exception ex)
            {
                ClearBusy();

                Msg.Show
                    ("timeCard-Assistent",
                    "Fehler beim Speichern",
                    "Beim Speichern der Exportdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.",
                    MsgButtons.OK,
                    MsgIcons.Error,
                    MsgResult.Cancel,
                    ex);

                return false;
            }
            ClearBusy();

            return true;
        }

        bool ExportEmployeesAsync(string Filename)
        {
            // Passing false overwrites any existing file. The encoding writes a UTF-8 byte order
            // mark and throws on characters it cannot encode.
            using (StreamWriter sw = new StreamWriter(Filename, false, new UTF8Encoding(true, true)))
            {
                //======================
                //This is an example of how this import format looks
                //------------------------
                //Employee
                //
                //First name;Surname;Employees number;Pass card number;Date of birth;Entry;Holidays;Start of recordation
                //
                //Antje;Muster;60100;3454;01-01-2016;01-09-2016;24;01-09-2016
                //Michael;Mustermann;60101;4554;03-09-2016;01-09-2016;24;01-09-2016
                //======================

                sw.WriteLine("Employee");
                sw.WriteLine("");
                sw.WriteLine("First name;Surname;Employees number;Pass card number;Date of birth;Entry;Holidays;Start of recordation");
                sw.WriteLine("");

                // Only entries still marked IsSelected are written, so a selection cleared in the
                // view drops that person from the file.
                var list = Employees.Where(x => x.IsSelected).ToArray();
                foreach (var p in list)
                {
                    // Dates use the current culture's short date format, and a null date leaves
                    // its field empty. The last two columns hold the same fixed values on every
                    // row.
                    sw.WriteLine($"{p.FirstName};{p.Surname};{p.PersonalNr};{p.PassCardNo};{p.DayOfBirth?.ToShortDateString()};{p.Entry?.ToShortDateString()};24;01.09.2016");
                }

                sw.Flush();
                sw.Close();
            }

            return true;
        }

        #endregion Employees

        #region Base

        /// <summary>
        /// Returns false for the base class's change-tracking switch on this view model.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        #endregion Base
    }

    /// <summary>
    /// One employee row. It is filled by LoadEmployeesAsync and read by the export. Unlike
    /// Employees, each setter raises Changed even when the value is unchanged.
    /// </summary>
    public class TimeCardEmployee : SelectableViewModel
    {
        #region PersonalNr

        string _PersonalNr;
        public string PersonalNr
        {
            get { return _PersonalNr; }
            set
            {
                _PersonalNr = value;
                Changed(nameof(PersonalNr));
            }
        }

        #endregion PersonalNr

        #region Surname

        string _Surname;
        public string Surname
        {
            get { return _Surname; }
            set
            {
                _Surname = value;
                Changed(nameof(Surname));
            }
        }

        #endregion Surname

        #region FirstName

        string _FirstName;
        public string FirstName
        {
            get { return _FirstName; }
            set
            {
                _FirstName = value;
                Changed(nameof(FirstName));
            }
        }

        #endregion FirstName

        #region DayOfBirth

        DateTime? _DayOfBirth;
        public DateTime? DayOfBirth
        {
            get { return _DayOfBirth; }
            set
            {
                _DayOfBirth = value;
                Changed(nameof(DayOfBirth));
            }
        }


        #endregion DayOfBirth

        #region Department

        string _Department;
        public string Department
        {
            get { return _Department; }
            set
            {
                _Department = value;
                Changed(nameof(Department));
            }
        }


        #endregion Department

        #region PassCardNo

        string _PassCardNo;
        public string PassCardNo
        {
            get { return _PassCardNo; }
            set
            {
                _PassCardNo = value;
                Changed(nameof(PassCardNo));
            }
        }

        #endregion PassCardNo

        #region Entry

        DateTime? _Entry;
        public DateTime? Entry
        {
            get { return _Entry; }
            set
            {
                _Entry = value;
                Changed(nameof(Entry));
            }
        }

        #endregion Entry
    }

    #endregion Interface
}
