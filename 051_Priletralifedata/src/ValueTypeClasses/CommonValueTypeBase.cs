/*
 * Base of the bindable value types: it raises PropertyChanged for their setters and fills defaults
 * in its constructor, before any derived constructor body runs. When the new instance is a
 * TechDatenType, it first gets audit defaults. Every writable property whose type derives from
 * this class then gets a fresh instance, which runs this same constructor in turn. The static
 * UserAcronym and IsFirstStartUp are shared by all instances and are checked during the audit
 * stamping.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Reflection;
using System;

// ReSharper disable once CheckNamespace
namespace Priletra.life.data.ValueTypeClasses
{
    public abstract class CommonValueTypeBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Marked NonSerialized so subscribers are not carried along when an instance is
        /// serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(
            [CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns false and raises nothing when the default equality comparer finds the values
        /// equal; otherwise it stores the value, notifies under the caller's name and returns true.
        /// </summary>
        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        private void OnCreated()
        {
            switch (this)
            {
                // Und hier noch die Standardwerte setzen:
                case TechDatenType techDatenTypeItem:
                    {
                        // After first startup, creating a TechDatenType without a user acronym
                        // throws instead of stamping.
                        if (!IsFirstStartUp && UserAcronym == null)
                        {
                            throw new UnauthorizedAccessException("Zugriff verweigert");
                        }

                        techDatenTypeItem.ErstelltDatum = DateTime.Now;
                        techDatenTypeItem.ErstelltUser = UserAcronym;
                        techDatenTypeItem.GeaendertDatum = null;
                        techDatenTypeItem.GeaendertUser = null;
                        techDatenTypeItem.Geloescht = false;
                        techDatenTypeItem.GeloeschtDatum = null;
                        techDatenTypeItem.GeloeschtUser = null;
                        techDatenTypeItem.Archiviert = false;
                        techDatenTypeItem.ArchiviertDatum = null;
                        techDatenTypeItem.ArchiviertUser = null;
                        break;
                    }
                case ControllingType controllingType:
                    {
                        controllingType.L1 = new ControllingLevelType();
                        controllingType.L2 = new ControllingLevelType();
                        break;
                    }

                    //Alle anderen können über den initialisierer bestimmt werden
            }


            //Alle Objektstypen initialisieren
            foreach (var propertyInfo in this.GetType().GetProperties())
            {
                // Each such property receives a new default instance, which a derived constructor
                // body can still overwrite afterwards.
                if ((propertyInfo.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)))
                  && propertyInfo.CanWrite)
                {
                    var item = (CommonValueTypeBase)Activator.CreateInstance(propertyInfo.PropertyType);
                    propertyInfo.SetValue(this, item);
                }
            }
        }


        protected CommonValueTypeBase()
        {
            OnCreated();
        }


        public static string UserAcronym = null;
        public static bool IsFirstStartUp = true;
    }
}
