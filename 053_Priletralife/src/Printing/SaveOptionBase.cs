/*
 * Base for one way of saving a printed PDF, with a bindable IsSelected that subclasses can veto
 * and that requires add permission. Setting IsSelected first asks OnIsSelectedValueChanging, then
 * HasAddPermission, and only then stores the value and runs OnIsSelectedChanged. Validate and
 * ProcessAsync are left to each subclass.
 */
using Raldero.Components.UI;
using Priletra.life.Managers.Permissions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Priletra.life.Printing
{
    public abstract class SaveOptionBase : ViewModelBase
    {
        public SaveOptionBase(string? predefinedFileName)
        {
            PredefinedFileName = predefinedFileName;
        }

        public bool IsSelected
        {
            get => GetValue<bool>();
            set
            {
                if (OnIsSelectedValueChanging(IsSelected, value))
                    EnsurePermission(() => SetValue(value, OnIsSelectedChanged));
            }
        }

        public string? PredefinedFileName { get => GetValue<string>(); set => SetValue(value); }

        private void EnsurePermission(Action permittedAction)
        {
            if (HasAddPermission())
                permittedAction();
        }

        protected virtual void OnIsSelectedChanged() { }

        /// <summary>
        /// By default a set to the current value is rejected here, so neither the permission check
        /// nor OnIsSelectedChanged runs for it.
        /// </summary>
        protected virtual bool OnIsSelectedValueChanging(bool oldValue, bool newValue) => oldValue != newValue;

        protected abstract bool HasAddPermission();

        internal abstract IEnumerable<System.Windows.Controls.ValidationResult> Validate();
        public abstract Task<bool> ProcessAsync(MemoryStream pdfStream);

        protected override bool ChangeTrackingEnabled => false;
    }
}
