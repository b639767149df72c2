/*
 * One row of a person-info group: it points at the source whose value is shown and may carry a
 * Type, with the base view model's change tracking switched off.
 */
using Raldero.Components.UI;
using System;

namespace Priletra.life.Content.Allgemein
{
    public class PersonInfoRowModel : ViewModelBase
    {
        public PersonInfoRowModel() { }
        public PersonInfoRowModel(PersonenInfoSourceBase SourceColumn)
        {
            this.SourceColumn = SourceColumn;
        }

        public PersonInfoRowModel(PersonenInfoSourceBase SourceColumn, Type Type) : this(SourceColumn)
        {
            this.Type = Type;
        }

        public PersonenInfoSourceBase SourceColumn { get; set; }
        public Type Type { get; set; }

        protected override bool ChangeTrackingEnabled => false;
    }
}
