/*
 * Wraps an indicator and a form into a bindable object whose Checked flag shows, and toggles,
 * whether the indicator carries a link row for that form. Convert builds a new wrapper on every
 * call, and each wrapper subscribes to the static IndikatorChanged event in its constructor and
 * stays subscribed until Dispose. When one wrapper adds or removes a link, it raises that event.
 * Every other subscribed wrapper for the same indicator ID then raises PropertyChanged for
 * Checked, so its binding rereads the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.ValueConverter
{
	public class FormularIndikatorConverter : IMultiValueConverter
	{
		public class FormularIndikator : INotifyPropertyChanged, IDisposable
		{
			public ProfilingVorlagenFormulare Formular;
			public ProfilingVorlagenIndikatoren Indikator;

			public bool Checked
			{
				get
				{
					// True as soon as any link row in the indicator's collection carries this
					// form's ID; no such row reads as false.
					return Indikator.ProfilingVorlagenFormulareIndikatoren.Where(i => i.FormularID == Formular.ID).Any();
				}
				set
				{
					var flex = Indikator.ProfilingVorlagenFormulareIndikatoren.Where(i => i.FormularID == Formular.ID).FirstOrDefault();
					// Writing the value it already has changes nothing and raises no event, so
					// repeated writes from a binding leave the collection alone.
					if (value)
					{
						if (flex == null)
						{
							Indikator.ProfilingVorlagenFormulareIndikatoren.Add(new ProfilingVorlagenFormulareIndikatoren() { FormularID = Formular.ID});
							RaiseIndikatorChanged(this, new IndikatorChangedEventArgs() { Indikator = Indikator });
						}
					}
					else
					{
						if (flex != null)
						{
							Indikator.ProfilingVorlagenFormulareIndikatoren.Remove(flex);
							RaiseIndikatorChanged(this, new IndikatorChangedEventArgs() { Indikator = Indikator });
						}
					}
				}
			}

			public void IndikatorChanged(object sender, IndikatorChangedEventArgs e)
			{
				// The sender check skips the wrapper that made the change. Wrappers showing the
				// same indicator ID under other forms are notified too, because only the indicator
				// ID is compared.
				if (sender != this && e.Indikator.ID == Indikator.ID)
					PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Checked)));
			}

			public event PropertyChangedEventHandler PropertyChanged;

			#region IDisposable Support
			private bool disposedValue = false; // So ermitteln Sie überflüssige Aufrufe

			public FormularIndikator()
			{
				FormularIndikatorConverter.IndikatorChanged += this.IndikatorChanged;
			}

			protected virtual void Dispose(bool disposing)
			{
				if (!disposedValue)
				{
					if (disposing)
					{
						// Until this handler is removed, the static event keeps a reference to the
						// wrapper. The disposedValue flag turns a second Dispose into a no-op.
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

		public class IndikatorChangedEventArgs
		{
			public ProfilingVorlagenIndikatoren Indikator;
		}

		public delegate void IndikatorChangedEventHandler(object sender, IndikatorChangedEventArgs e);
		public static event IndikatorChangedEventHandler IndikatorChanged;
		public static void RaiseIndikatorChanged(object sender, IndikatorChangedEventArgs Args)
		{
			IndikatorChanged?.Invoke(sender, Args);
		}

		public static readonly FormularIndikatorConverter Instance = new FormularIndikatorConverter();
		private FormularIndikatorConverter() { }

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// Anything other than exactly an indicator followed by a form yields null.
			if (values.Length == 2 && values[0] is ProfilingVorlagenIndikatoren && values[1] is ProfilingVorlagenFormulare)
				return new FormularIndikator() { Indikator = (ProfilingVorlagenIndikatoren)values[0], Formular = (ProfilingVorlagenFormulare)values[1] };

			return null;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			return new object[0];
		}
	}
}
