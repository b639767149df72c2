/*
 * Shared base for print definitions. It holds a bindable name, description, two default flags,
 * navigation path and sub id, plus a MemoryStream that each subclass fills lazily in EnsureStream.
 * Callers must call EnsureStream before reading Stream, because the base never loads it. The
 * parameterless constructor leaves every property at its default.
 */
using System.IO;
using Priletra.life.data;
using Raldero.Components.UI;

namespace Priletra.life.Printing
{
    public abstract class PrintDefinitionViewModelBase : ViewModelBase
    {
        internal MemoryStream Stream;

        internal abstract void EnsureStream();
        protected override bool ChangeTrackingEnabled => false;

        public PrintDefinitionViewModelBase() { }

        public PrintDefinitionViewModelBase(string Name, string Description, bool IsDefault, bool IsQlDefault, string QlNavPath, long? reportSubId)
        {
            this.Name = Name;
            this.Description = Description;
            this.IsDefault = IsDefault;
            this.IsQlDefault = IsQlDefault;
            this.QlNavPath = QlNavPath;
            this.ReportSubId = reportSubId;
        }

        public string Name { get => GetValue<string>(); set => SetValue(value); }
        public string Description { get => GetValue<string>(); set => SetValue(value); }
        public string QlNavPath { get => GetValue<string>(); set => SetValue(value); }
        public bool IsDefault { get => GetValue<bool>(); set => SetValue(value); }
        public bool IsQlDefault { get => GetValue<bool>(); set => SetValue(value); }
        public long? ReportSubId { get => GetValue<long?>(); set => SetValue(value); }
    }
}
