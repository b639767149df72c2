/*
 * Chooses a WPF data template for a service edit view model by its runtime type, returning one of
 * the four templates assigned through the properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Leistungserfassung {
	public class LeistungTemplateSelector : DataTemplateSelector {
		public DataTemplate StandardTemplate { get; set; }

		public DataTemplate RehaTemplate { get; set; }

		public DataTemplate GruppeTemplate { get; set; }

		public DataTemplate GsGruppeTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			// A null item gets no template rather than an exception.
			if (item is null) return null;
			switch (item) {
			case GsLeistungGroupEditViewModel gsGroup:
				return GsGruppeTemplate;
			case GsLeistungPersonEditViewModel gsLeistung:
				return StandardTemplate;
			case LbrLeistungGroupEditViewModel stdGroup:
				return GruppeTemplate;
			case LbrLeistungPersonEditViewModel drvLeistung:
				// An LBR person entry uses the Reha template only when its service type is
				// LbrLeistung; any other type falls back to the standard template.
				return drvLeistung.Leistung.Art is Raldero.Types.Enums.Leistungsart.LbrLeistung ? RehaTemplate : StandardTemplate;
			case StdLeistungGroupEditViewModel stdGroup:
				return GruppeTemplate;
			case StdLeistungPersonEditViewModel stdLeistung:
				return StandardTemplate;
			// AsA flex items and every unlisted type throw NotSupportedException, so they must not
			// reach this selector.
			case AsaFlexLeistungGroupEditViewModel flexGroup:
			case AsaFlexLeistungEditViewModel flexMember:
				throw new NotSupportedException("AsA flex nutzt diese View nicht.");
			default:
				throw new NotSupportedException();
			}
		}
	}
}
