/*
 * Holds an entity's archive state as three independent values: a flag, a nullable date and a user
 * string. Each setter returns early when the value is unchanged; otherwise it stores the field and
 * then raises a change notification through the base class. Setting one property leaves the other
 * two untouched.
 */
using System;
using System.Runtime.Serialization;

namespace Priletra.life.data.ValueTypeClasses
{
    /// <summary>
    /// Archiv-Informationen, die von den Datenbankklassen inkl. Entitätsklassen als gemeinsames Property verwendet wird.
    /// </summary>
    [Serializable, DataContract(IsReference = true)]
    public class ArchivType : CommonValueTypeBase
    {
        /// <summary>
        /// Archiv-Flag.
        /// </summary>
        [DataMember()]
        public bool Archiviert
        {
            get
            {
                return _archiviert;
            }
            set
            {
                if (value == _archiviert)
                {
                    return;
                }

                // The field is stored before the notification, so handlers that read Archiviert
                // see the new value.
                _archiviert = value;
                RaisePropertyChanged(nameof(Archiviert));
            }
        }

        private bool _archiviert;

        /// <summary>
        /// Datum der Archivierung. Default = null.
        /// </summary>
        [DataMember()]
        public DateTime? ArchiviertDatum
        {
            get
            {
                return _archiviertDatum;
            }
            set
            {
                // Nullable.Equals counts two nulls as equal, so setting null over null raises no
                // event.
                if (Nullable.Equals(value, _archiviertDatum))
                {
                    return;
                }

                _archiviertDatum = value;
                RaisePropertyChanged(nameof(ArchiviertDatum));
            }
        }

        private DateTime? _archiviertDatum;

        /// <summary>
        /// Bearbeiter/Archivierter. Default = null.
        /// </summary>
        [DataMember()]
        public string ArchiviertUser
        {
            get
            {
                return _archiviertUser;
            }
            set
            {
                // String equality compares content, so an equal string with a different reference
                // raises no event.
                if (value == _archiviertUser)
                {
                    return;
                }

                _archiviertUser = value;
                RaisePropertyChanged(nameof(ArchiviertUser));
            }
        }

        private string _archiviertUser;
    }
}
