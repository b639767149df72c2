/*
 * Maps a SchuldatenAkademisch entity to bindable properties and back. Each of its two text fields
 * has a matching visibility property that is kept in step with it. Setting Studiengang or
 * AbschlussAkadGrad runs a handler that recomputes that field's visibility, and SetDefaultValues
 * recomputes both. ReadValues fills the two text fields and SchuldatenTeilnehmerID before it hands
 * the entity to the base class. WriteValues copies back only the text fields that differ.
 */
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen.SchuleBeruf.ViewModels
{
	public class SchuldatenAkademischViewModel : SchuldatenViewModelBase<SchuldatenAkademisch>
	{
		public SchuldatenAkademischViewModel()
		{
		}
		public SchuldatenAkademischViewModel(SchuldatenAkademisch DbItem) : base(DbItem)
		{
		}

		#region PROPS
		/// <summary>
		/// SetValue receives OnStudiengangChanged as its callback, and that callback is what ties
		/// StudiengangVisibility to this field.
		/// </summary>
		public string Studiengang { get => GetValue<string>("Studiengang"); set => SetValue(value, OnStudiengangChanged, "Studiengang"); }

		public string AbschlussAkadGrad { get => GetValue<string>("AbschlussAkadGrad"); set => SetValue(value, OnAbschlussAkadGradChanged, "AbschlussAkadGrad"); }

		public Visibility StudiengangVisibility { get => GetValue<Visibility>("StudiengangVisibility"); set => SetValue(value, "StudiengangVisibility"); }

		public Visibility AbschlussAkadGradVisibility { get => GetValue<Visibility>("AbschlussAkadGradVisibility"); set => SetValue(value, "AbschlussAkadGradVisibility"); }
		#endregion
		#region Events
		private void OnStudiengangChanged(string oldValue)
		{
			RefreshStudiengangVisibility();
		}

		private void OnAbschlussAkadGradChanged(string oldValue)
		{
			RefreshAbschlussAkadGradVisibility();
		}
		#endregion

		#region PROCEDURES
		protected override void SetDefaultValues()
		{
			base.SetDefaultValues();
			RefreshStudiengangVisibility();
			RefreshAbschlussAkadGradVisibility();
		}

		/// <summary>
		/// A field counts as blank when it is null, empty or whitespace only, so "  " gives the
		/// same visibility as null. The result is the reversed visibility mapping of that blank
		/// test.
		/// </summary>
		private void RefreshStudiengangVisibility()
		{
			this.StudiengangVisibility = (string.IsNullOrWhiteSpace(this.Studiengang)).ToVisibilityReverse();
        }

		private void RefreshAbschlussAkadGradVisibility()
		{
			this.AbschlussAkadGradVisibility = (string.IsNullOrWhiteSpace(this.AbschlussAkadGrad)).ToVisibilityReverse();
        }

		public override void ReadValues(SchuldatenAkademisch Item)
		{
			this.AbschlussAkadGrad = Item.AbschlussAkadGrad;
			this.Studiengang = Item.Studiengang;

			this.SchuldatenTeilnehmerID = Item.SchuldatenTeilnehmerID;
			base.ReadValues(Item);
        }

		/// <summary>
		/// The plain string != compares by value, so null and "" count as different and the entity
		/// field is overwritten in that case.
		/// </summary>
		public override void WriteValues(SchuldatenAkademisch Item)
		{
			if(this.Studiengang != Item.Studiengang)
				{
				Item.Studiengang= this.Studiengang;
			}
            if(this.AbschlussAkadGrad != Item.AbschlussAkadGrad)
            {
                Item.AbschlussAkadGrad = this.AbschlussAkadGrad;
            }
			base.WriteValues(Item);
        }
		#endregion
	}
}
