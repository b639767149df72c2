/*
 * Edits the text value of one XML element, checks each change against the element's type, and
 * tells the enclosing struct only when validity flips. The constructor fills in values it can
 * derive. Version-typed fields get the schema version. Event-kind fields get a kind read from the
 * grandparent's subtype name, or else a list of candidate kinds. After EmawVm is set, all schema
 * keys become the choices, and each new Value selects the matching schema.
 */
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema.Types;
using Raldero.emaw.dyn.xsdSchema.Types.Constrains;
using System;
using System.Collections.Generic;
using System.Linq;
using XmlElement = Raldero.emaw.dyn.xmlDocument.XmlElement;

namespace Raldero.emaw.dyn.EditViewModels
{
    internal class XmlValueViewModel : XmlBaseViewModel
    {
        private EmawViewModel InternEmawVm;

        public IEnumerable<string> PossibleValues { get; private set; }

        public bool IsReadOnlyValue { get; private set; }

        public override XmlElement XmlElement
        {
            get => base.XmlElement;
            set
            {
                base.XmlElement = value;
                this.Validate(this.Value);
            }
        }

        public EmawViewModel EmawVm
        {
            get => InternEmawVm;
            set
            {
                InternEmawVm = value;
                this.PossibleValues = EmawViewModel.Schemas.Keys;
                this.IsReadOnlyValue = false;
            }
        }

        public string Value
        {
            get => ((XmlValue)this.XmlElement).ValueString;
            set
            {
                ((XmlValue)this.XmlElement).ValueString = value;
                this.Validate(value);
                this.Changed("Value");

                // The new value is used as a key into Schemas to switch the attached view model's
                // schema.
                if (this.EmawVm != null)
                    this.EmawVm.Schema = EmawViewModel.Schemas[value];
            }
        }

        public XmlValueViewModel(XmlElementViewModel parent, ElementType Type, XmlValue xml) : base(parent, xml, new XmlValue(parent.Name, "", Type.Name, Type.Name))
        {
            string str = null;
            if (Type.Name == "{http://ba.emaw.types}VersionTyp")
                str = parent.Schema.EmawVersion;
            else if (Type.Name == "{http://ba.emaw.types}EreignisArtTyp" && ((AtomicType<string>)Type).Enumeration.TryGetValue(out string[] Arten))
            {
                var v2 = parent.Parent.SubType.Name.Split('}').Last<string>();
                // Cuts three characters from the local type name, e.g. {ns}XyzTyp gives Xyz. If
                // only the singular is a known kind, a trailing s is dropped as well.
                str = v2.Substring(0, v2.Length - 3);
                if (!Arten.Contains(str) && str.EndsWith("s") && Arten.Contains(str.Substring(0, str.Length - 1)))
                    str = str.Substring(0, str.Length - 1);
                else if (!Arten.Contains(str))
                {
                    var xmlStructViewModel = (XmlStructViewModel)parent.Parent;
                    // Candidates come from every subtype's local name shortened by three and by
                    // four characters, matched case-insensitively against the enumeration;
                    // non-matches are dropped and str is cleared so the field stays editable.
                    this.PossibleValues = xmlStructViewModel.SubType.AllSubTypes().Select(t => t.Name.Split('}').Last()).SelectMany(t => new string[] { t.Substring(0, t.Length - 3), t.Substring(0, t.Length - 4) }).Select<string, string>(t => Arten.FirstOrDefault(a => a.ToLower() == t.ToLower())).Where(t => t != null).ToArray();
                    str = null;
                }
            }
            // A single candidate is taken as the value and, like any derived value, makes the
            // field read-only.
            if (string.IsNullOrWhiteSpace(str) && this.PossibleValues != null && this.PossibleValues.Count() == 1)
                str = this.PossibleValues.Single();
            this.IsReadOnlyValue = str != null;
            // Assigning Value also validates and notifies. Without a derived value, the existing
            // XML text is kept, or empty if there is none.
            this.Value = str ?? this.Value ?? string.Empty;
        }

        private void Validate(string value)
        {
            var old = this.IsValid;
            this.ValidationError = this.SubType.GetValidationError(value);
            this.IsValid = string.IsNullOrWhiteSpace(this.ValidationError);
            if (old != this.IsValid) { ((this.Parent)?.Parent as XmlStructViewModel)?.ValidationChanged(this.IsValid); };
            this.Changed("ValidationError");
            this.Changed("IsValid");
        }

        protected override void TypeChanged(ElementType oldType, ElementType newType)
        {
            base.TypeChanged(oldType, newType);
            // Only an enumeration facet replaces PossibleValues; a type without one keeps the
            // previous list.
            if (((IAtomicConstrains)newType).Enumeration.TryGetValue(out string[] strArray))
            {
                this.PossibleValues = (IEnumerable<string>)strArray;
                this.Changed("PossibleValues");
            }
            if (this.XmlElement == null)
                return;
            this.Validate(this.Value);
        }
    }
}
