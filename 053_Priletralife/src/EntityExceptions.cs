/*
 * Exceptions for failed entity access: a deleted record, which keeps its key, technical data and
 * type name; a key that is not present; and a record that is not unique. The German messages
 * include the key where one is given.
 */
using System;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class EntityDeletedException : Exception
    {
        /// <summary>
        /// Leaves Id, TechDaten and TypeName at their defaults and keeps the base exception
        /// message.
        /// </summary>
        public EntityDeletedException()
        {
        }

        public EntityDeletedException(object Id, TechDatenType TechDaten, string Name)
            : base($"Der Datensatz mit dem Schlüsselwert {Id} wurde gelöscht. Der Zugriff ist nicht möglich.")
        {
            this.Id = Id;
            this.TechDaten = TechDaten;
            TypeName = Name;
        }

        public object Id { get; set; }

        public TechDatenType TechDaten { get; }

        public string TypeName { get; }
    }

    public class EntityNotFoundException : Exception
    {
        public EntityNotFoundException(object Id)
            : base($"Ein Datensatz mit dem Schlüsselwert {Id} ist nicht oder nicht mehr im Datenbestand vorhanden.")
        {
            this.Id = Id;
        }

        public object Id { get; set; }
    }

    public class EntityNotUniqueException : Exception
    {
        public EntityNotUniqueException() : base("Der Datensatz ist nicht eindeutig.")
        {
        }

        public EntityNotUniqueException(string Message) : base(Message)
        {
        }
    }
}
