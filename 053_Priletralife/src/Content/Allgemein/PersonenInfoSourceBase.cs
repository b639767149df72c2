/*
 * Base description of a value shown in person info: a Name, an optional display alias and optional
 * extra values, with the base view model's change tracking switched off.
 */
using System.Collections.Generic;
using Raldero.Components.UI;

namespace Priletra.life.Content.Allgemein
{
    public class PersonenInfoSourceBase : ViewModelBase
    {
        public PersonenInfoSourceBase()
        {
        }

        public PersonenInfoSourceBase(string Name)
        {
            this.Name = Name;
        }

        public PersonenInfoSourceBase(string Name, string NameAlias) : this(Name)
        {
            this.NameAlias = NameAlias;
        }

        public PersonenInfoSourceBase(string Name, IEnumerable<object> AdditionalValues) : this(Name)
        {
            this.AdditionalValues = AdditionalValues;
        }

        public PersonenInfoSourceBase(string Name, string NameAlias, IEnumerable<object> AdditionalValues) : this(Name, NameAlias)
        {
            this.AdditionalValues = AdditionalValues;
        }

        /// <summary>
        /// The alias wins when it is non-empty; Name "Ort" with alias "Wohnort" shows "Wohnort",
        /// and with an empty or null alias shows "Ort".
        /// </summary>
        public virtual string DisplayName => string.IsNullOrEmpty(NameAlias) ? Name : NameAlias;

        public string Name { get; set; }

        public string NameAlias { get; set; }

        public IEnumerable<object> AdditionalValues { get; set; }

        protected override bool ChangeTrackingEnabled => false;
    }
}
