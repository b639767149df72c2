/*
 * Wraps a competence and a form into a bindable object whose Checked flag stands for all of the
 * competence's indicators at once. Reading it checks every indicator for a link row to the form.
 * Writing it adds or removes those rows indicator by indicator and raises
 * FormularIndikatorConverter's static IndikatorChanged event for each row touched. The wrapper
 * listens on the same event, so a change made through a single-indicator wrapper refreshes the
 * competence wrapper whose ID matches the indicator's ProfilkompetenzID, and the reverse also
 * holds.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
	public class FormularKompetenzIndikatorConverter : IMultiValueConverter
	{
		public class FormularKompetenz : INotifyPropertyChanged, IDisposable
		{
			public ProfilingVorlagenFormulare Formular;
			public ProfilingVorlagenKompetenzen Kompetenz;

			public bool Checked
			{
				get
				{
					// True only when no indicator lacks a link for this form, so a competence
					// without indicators reads as true. Example: three indicators with two of them
					// linked gives false.
					return !Kompetenz.Indikatoren.Where(i => !i.ProfilingVorlagenFormulareIndikatoren.Where(fi => fi.FormularID == Formular.ID).Any()).Any();
				}
				set
				{
					if (value)
					{
						// Only indicators that have no link yet get one, and only those raise an
						// event; indicators that are already linked are left as they are.
						foreach (var indikator in Kompetenz.Indikatoren)
						{
							var flex = indikator.ProfilingVorlagenFormulareIndikatoren.Where(f => f.FormularID == Formular.ID).FirstOrDefault();
							if (flex == null)
							{
								indikator.ProfilingVorlagenFormulareIndikatoren.Add(new ProfilingVorlagenFormulareIndikatoren() { FormularID = Formular.ID });
								FormularIndikatorConverter.RaiseIndikatorChanged(this, new FormularIndikatorConverter.IndikatorChangedEventArgs() { Indikator = indikator });
							}
						}
					}
					else                        
					{
						// Unlinks each indicator that has a row for this form; indicators without
						// one are skipped without an event.
						foreach (var indikator in Kompetenz.Indikatoren)
						{
							var flex = indikator.ProfilingVorlagenFormulareIndikatoren.Where(f => f.FormularID == Formular.ID).FirstOrDefault();
							if (flex != null)
							{
								indikator.ProfilingVorlagenFormulareIndikatoren.Remove(flex);
								FormularIndikatorConverter.RaiseIndikatorChanged(this, new FormularIndikatorConverter.IndikatorChangedEventArgs() { Indikator = indikator });
							}
						}
					}
				}
			}

			public void IndikatorChanged(object sender, FormularIndikatorConverter.IndikatorChangedEventArgs e)
			{
				// Matches on the indicator's competence ID rather than on the form. It ignores the
				// events this wrapper raises itself during its own setter loop.
				if (sender != this && e.Indikator.ProfilkompetenzID == Kompetenz.ID)
					PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Checked)));
			}

			public event PropertyChangedEventHandler PropertyChanged;

			#region IDisposable Support
			private bool disposedValue = false; // So ermitteln Sie überflüssige Aufrufe

			public FormularKompetenz()
			{
				FormularIndikatorConverter.IndikatorChanged += this.IndikatorChanged;
			}

			protected virtual void Dispose(bool disposing)
			{
				if (!disposedValue)
				{
					if (disposing)
					{
						// Until this runs, the static event holds a reference to the wrapper.
						FormularIndikatorConverter.IndikatorChanged -= this.IndikatorChanged;
					}

					disposedValue = true;
				}
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
			#endregion
		}

		public static readonly FormularKompetenzIndikatorConverter Instance = new FormularKompetenzIndikatorConverter();
		private FormularKompetenzIndikatorConverter() { }

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values.Length == 2 && values[0] is ProfilingVorlagenKompetenzen && values[1] is ProfilingVorlagenFormulare)
				return new FormularKompetenz() { Kompetenz = (ProfilingVorlagenKompetenzen)values[0], Formular = (ProfilingVorlagenFormulare)values[1] };

			return null;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			return new object[0];
		}
	}
}
