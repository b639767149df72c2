/*
 * Contracts for a single database-backed value that loads and saves through a QlDataContext and
 * reports pending changes. The generic form also exposes original, database and current copies of
 * the value.
 */
using Priletra.life.data;
using System.ComponentModel;

namespace Priletra.life.Managers.Data.AtomicDBValues;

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

public interface IAtomicDBValue<T> :  IAtomicDBValue
{
    T OriginalValue { get; }
    T DbValue { get; }
    T CurrentValue { get; set; }

    [Obsolete("Sollte nur in Ausnahmefällen zur Leistungsoptimierung verwendet werden.")]
    void InitWith(T value);
}
