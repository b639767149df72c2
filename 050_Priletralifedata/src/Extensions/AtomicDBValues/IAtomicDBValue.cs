/*
 * Contract for one database-backed value with change notification. It covers load, change check,
 * save and delete through a QlDataContext with a user abbreviation, plus handling of changes made
 * in the database. The generic form adds original, database and current values.
 */
using System;
using System.ComponentModel;

namespace Priletra.life.data.Extensions.AtomicDBValues
{
    public interface IAtomicDBValue : INotifyPropertyChanged
    {
        void Load(QlDataContext db);
        bool HasChanges();
        bool Save(QlDataContext db, string UserKürzel);
        bool DeleteEntry(QlDataContext db, string UserKürzel);

        void OverrideDBChange();
        void AcceptDBChange();
        void ReverseDBChange();
    }

    public interface IAtomicDBValue<T> : IAtomicDBValue
    {
        T OriginalValue { get; }
        T DbValue { get; }
        T CurrentValue { get; set; }

        /// <summary>
        /// The obsolete message says this should be used only in exceptional cases, for
        /// performance.
        /// </summary>
        [Obsolete("Sollte nur in Ausnahmefällen zur Leistungsoptimierung verwendet werden.")]
        void InitWith(T value);
    }
}
