/*
 * Represents one writable property of an import target, with the list of mappings that supply its
 * value. The constructor adds a constant-value mapping for bool properties and for the
 * ErstelltDatum and ErstelltUser properties of TechDatenType. Load and Save turn the mappings into
 * one string and back, with the 0x1E character between entries; Load creates each entry through
 * ImportZuordnung.CreateZuordnung for the property's type. Every change to the mapping collection
 * raises a notification for BackgroundColor. That colour shows whether the property is mapped,
 * nullable, or of string or entity type.
 */
namespace Priletra.life
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Raldero.Components.UI;
    using Raldero.Infrastructure.Extensions;

    public class ImportTargetProperty : ViewModelBase
    {
        public ImportTarget parent;

        public PropertyInfo PropertyInfo { get; set; }

        public ImportTargetProperty(ImportTarget parent, PropertyInfo PropertyInfo)
        {
            _Zuordnungen = new ObservableCollection<ImportZuordnung>();
            this.parent = parent;
            this.PropertyInfo = PropertyInfo;

            // Bool properties start out with a constant-value mapping already in place.
            if (this.PropertyInfo.PropertyType == typeof(bool))
            {
                ImportZuordnung<bool> z = new ImportZuordnung<bool>(this);
                z.Zuordnungstyp = z.Zuordnungstypen.OfType<ImportZuordnungValueTyp>().FirstOrDefault();
                this._Zuordnungen.Add(z);

            }
            else
            if (this.PropertyInfo == typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum"))
            {
                ImportZuordnung<DateTime> z = new ImportZuordnung<DateTime>(this);
                z.Zuordnungstyp = z.Zuordnungstypen.OfType<ImportZuordnungValueTyp>().FirstOrDefault();
                (z.Zuordnungstyp as ImportZuordnungValueTyp<DateTime>).Value = DateTime.Now;
                this._Zuordnungen.Add(z);
            }
            else
            if (this.PropertyInfo == typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser"))
            {
                ImportZuordnung<string> z = new ImportZuordnung<string>(this);
                z.Zuordnungstyp = z.Zuordnungstypen.OfType<ImportZuordnungValueTyp>().FirstOrDefault();
                (z.Zuordnungstyp as ImportZuordnungValueTyp<string>).Value = MainModule.ActUser.Acronym;
                this._Zuordnungen.Add(z);
            }
        }

        private ObservableCollection<ImportZuordnung> _Zuordnungen
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get => this.__Zuordnungen;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this.__Zuordnungen != null) this.__Zuordnungen.CollectionChanged -= (_, __) => { ZuordnungenChanged(); };
                this.__Zuordnungen = value;
                // Subscribing in the setter ties each change of the new collection to
                // ZuordnungenChanged, which refreshes BackgroundColor.
                if (this.__Zuordnungen != null) this.__Zuordnungen.CollectionChanged += (_, __) => { ZuordnungenChanged(); };
            }
        }
        /// <summary>
        /// Virtual so that ImportTargetPropertyGroup can report its child properties' mappings
        /// instead of its own.
        /// </summary>
        public virtual IEnumerable<ImportZuordnung> Zuordnungen
        {
            get
            {
                return _Zuordnungen;
            }
        }

        public void AddZuordnung(ImportZuordnung Zuordnung)
        {
            _Zuordnungen.Add(Zuordnung);
        }

        public void RemoveZuordnung(ImportZuordnung Zuordnung)
        {
            _Zuordnungen.Remove(Zuordnung);
        }

        private ObservableCollection<ImportZuordnung> __Zuordnungen;

        public bool IsNullable { get; set; }

        public virtual void Load(string Zuordnungen)
        {
            // Replaces all current mappings. Splitting an empty string still gives one element, so
            // one mapping is added and keeps the kind its constructor chose, because blank text
            // loads nothing.
            _Zuordnungen.Clear();
            foreach (String s in Zuordnungen.Split((char)0x1E))
            {
                ImportZuordnung I = ImportZuordnung.CreateZuordnung(PropertyInfo.PropertyType, this);
                I.Load(s);
                AddZuordnung(I);
            }

        }
        public virtual string Save()
        {
            string s = "";
            foreach (ImportZuordnung zuordnung in Zuordnungen)
            {
                // Each entry is followed by the separator; entries a and b build a, separator, b,
                // separator, and the last character is then cut off. With no mappings the result
                // is "".
                s += zuordnung.Save() + ((char)0x1E).ToString();
            }
            if (!string.IsNullOrWhiteSpace(s)) return s.Substring(0, s.Length - 1);
            return "";
        }

        public Brush BackgroundColor
        {
            get
            {
                // The order matters. Any mapping gives green, even on a nullable property.
                // Otherwise a nullable property is transparent, an unmapped string or entity
                // property is yellow, and every other unmapped property is red.
                if (Zuordnungen.Any()) return Brushes.Green;
                else
                   if (this.IsNullable) return Brushes.Transparent;
                else
                   if (this.PropertyInfo.PropertyType == typeof(string)
                    || this.PropertyInfo.PropertyType.IsSubclassOf(typeof(Priletra.life.data.EntityClasses.CommonEntityBase)))
                    return Brushes.Yellow;
                return Brushes.Red;
            }
        }

        private void ZuordnungenChanged()
        {
            this.Changed("BackgroundColor");
        }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
