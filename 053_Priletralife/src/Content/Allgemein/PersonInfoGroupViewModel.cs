/*
 * Holds one captioned group of person information rows. The constructor takes only the caption
 * from the model, so Rows stays null until another component assigns it.
 */
using Ql.Configurator;
using Ql.Configurator.Dynamic;
using Raldero.Infrastructure.Sculpting;
using Ql.StateManagement;
using Ql.StateManagement.DataState;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Allgemein
{
    public class PersonInfoGroupViewModel : Raldero.Components.UI.ViewModelBase
	{
		protected override bool ChangeTrackingEnabled => false;
        public PersonInfoGroupViewModel(PersonInfoGroupModel Group)
		{
			Caption = Group.Caption;
		}

		public string Caption { get { return GetValue<string>(); } set { SetValue(value); } }
		public IEnumerable<PersonInfoRowViewModel> Rows { get { return GetValue<IEnumerable<PersonInfoRowViewModel>>(); } set { SetValue(value); } }
	}
}
