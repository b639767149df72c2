/*
 * Edits the title, first name, last name and salutation of a NameType, forwards the name of each
 * changed property to an optional delegate, and formats the name in several layouts. Formatting
 * does not write to any item passed in from outside. UpdateNameBuilder creates a private scratch
 * NameType on first use, WriteValues copies the current values into it, and that instance's
 * ToString(format) produces the text.
 */
using Raldero.Components.BaseClasses;
using Raldero.Components.Extensions;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Runtime.CompilerServices;

namespace Priletra.life.Content.ViewModels
{
    public class NameTypeViewModel : SingleDataItemViewModel<NameType>
    {
        public NameTypeViewModel()
        {
        }

        public delegate void ChangedDelegate(string propertyName);

        /// <summary>
        /// Receives the property name from each setter's callback; null means no one is notified.
        /// </summary>
        internal ChangedDelegate? changedDelegate;

        public NameTypeViewModel(NameType item, ChangedDelegate? changedDelegate=null)
            : base(item)
        {
            this.changedDelegate= changedDelegate;
        }

        #region Properties

        public string? Titel
        {
            get => GetValue<string?>();
            set => SetValue(value, () => OnAnyPropertyChanged(nameof(Titel)));
        }

        public string? Vorname
        {
            get => GetValue<string?>();
            set => SetValue(value, () => OnAnyPropertyChanged(nameof(Vorname)));
        }

        public string? Nachname
        {
            get => GetValue<string?>();
            set => SetValue(value, () => OnAnyPropertyChanged(nameof(Nachname)));
        }

        public string? Anrede
        {
            get => GetValue<string?>();
            set => SetValue(value, () => OnAnyPropertyChanged(nameof(Anrede)));
        }

        #endregion Properties

        #region Methoden

        /// <summary>
        /// Assigns through the setters without a null check or tracker reset, so a null item
        /// throws.
        /// </summary>
        public override void ReadValues(NameType item)
        {
            Titel = item.Titel;
            Vorname = item.Vorname;
            Nachname = item.Nachname;
            Anrede = item.Anrede;
        }

        public override void WriteValues(NameType item)
        {
            // object.Equals treats two nulls as equal, so only fields that actually differ are
            // assigned.
            if (!Equals(item.Titel, Titel))
            {
                item.Titel = Titel;
            }
            if (!Equals(item.Vorname, Vorname))
            {
                item.Vorname = Vorname;
            }
            if (!Equals(item.Nachname, Nachname))
            {
                item.Nachname = Nachname;
            }
            if (!Equals(item.Anrede, Anrede))
            {
                item.Anrede = Anrede;
            }
        }

        void OnAnyPropertyChanged([CallerMemberName] string propertyName = "unkown")
        {
            changedDelegate?.Invoke(propertyName);
        }

        /// <summary>
        /// Only the two listed use cases are handled; any other value falls out of the switch and
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public string ToString(NameUseCases useCase)
        {
            UpdateNameBuilder();
            switch (useCase)
            {
                case NameUseCases.MandantenstammdatenName:
                    return nameBuilder.ToString(NameType.NameFormat.VornameNachname);
                case NameUseCases.MandantenstammdatenFirmennameKombo:
                    return GetStringMandantestammdatenNameKombo();
            }
            throw new ArgumentOutOfRangeException(nameof(useCase));
        }

        /// <summary>
        /// Chooses a layout by the first non-empty field in a fixed order: Titel, then Vorname,
        /// then Anrede. For example, Titel null and Vorname "Anna" gives NachnameVorname, while a
        /// name with only Nachname set returns an empty string.
        /// </summary>
        private string GetStringMandantestammdatenNameKombo()
        {
            UpdateNameBuilder();
            if (!String.IsNullOrEmpty(Titel))
            {
                return nameBuilder.ToString(NameType.NameFormat.TitelVornameNachname);
            }
            if (!String.IsNullOrEmpty(Vorname))
            {
                return nameBuilder.ToString(NameType.NameFormat.NachnameVorname);
            }
            if (!String.IsNullOrEmpty(Anrede))
            {
                return nameBuilder.ToString(NameType.NameFormat.AnredeVornameNachname);
            }
            return string.Empty;
        }

        private void UpdateNameBuilder()
        {
            // The scratch instance is reused, and WriteValues overwrites only the fields that
            // differ from the current values.
            nameBuilder ??= new NameType();
            WriteValues(nameBuilder);
        }


        private NameType? nameBuilder = null;
        internal string ToString(NameType.NameFormat format)
        {
            UpdateNameBuilder();
            return nameBuilder.ToString(format);
        }

        /// <summary>
        /// Defaults to the VornameNachname layout through the internal overload.
        /// </summary>
        public override string ToString()
        {
            return ToString(NameType.NameFormat.VornameNachname);
        }

        #endregion Methoden
    }
}
