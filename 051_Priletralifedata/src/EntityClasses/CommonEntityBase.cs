/*
 * Base of every entity class here. It raises PropertyChanged for bindings, fills value-type
 * properties during construction, and offers one ToName entry point across entity kinds.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
    public abstract class CommonEntityBase : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>Raised by Refresh, and for listeners that follow an entity's properties.</summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells bindings that the entity's values changed (all properties: an empty name).</summary>
        public void Refresh() => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(string.Empty));

        private void OnCreated()
        {
            // Reflects over the runtime type, so a derived class's value-type properties get fresh
            // instances before its own constructor body runs. A property typed exactly as
            // CommonValueTypeBase is skipped, because IsSubclassOf only matches derived types.
            foreach (var myDummy in this.GetType().GetProperties())
            {
                if (myDummy.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)))
                {
                    var myType = (CommonValueTypeBase)Activator.CreateInstance(myDummy.PropertyType);

                    myDummy.SetValue(this, myType, null);
                }
            }
        }



        protected CommonEntityBase()
        {
            this.OnCreated();
        }

        public string ToName(NameType.NameFormat nameFormat = NameType.NameFormat.TitelVornameNachname)
        {
            // Arms are tried top to bottom and the first match wins. In the Teilnahmeverlauf arm,
            // null parts print as empty text: with no Teilnehmer or Auftrag the result is " ( "
            // plus Zeitraum plus ")". Any other type gets null.
            return this switch
            {
                PersonenBase p => p.ToName(nameFormat),
                FirmenBase f => f.ToName(nameFormat),
                PersonenAdressen pa => pa.ToName(nameFormat),
                FirmenAdressen fa => fa.ToName(nameFormat),
                AdressenBase a => a.ToName(nameFormat),
                Teilnahmeverlauf v => $"{v.Teilnehmer?.ToName(nameFormat)} ({v.Auftrag?.Anzeigename} {v.Zeitraum})",
                _ => null
            };
        }
    }
}
