/*
 * Provides the edit view model for a per-person ASA Flex service entry. It adds two commands,
 * SETSBB and SETSUF, to the generic edit base. Each command looks up the order behind the entry's
 * participation, assigns that order's SBB or SUF product and clears the incorrect-product flag.
 * The product list and whether product selection is offered both come from the parent product view
 * model.
 */
using System.Windows.Media.Animation;

using HKD.ASA.Flex.Core;

using Microsoft.EntityFrameworkCore;

using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Teilnahme;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Management;
using Priletra.life.Managers;
using Priletra.life.Reporting.PDFCreator;
using Priletra.life.Types.Enums;

using Raldero.Components.Disposables;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class AsaFlexLeistungEditViewModel : LeistungEditBaseViewModel<AsaFlexLeistungPersonViewModel, AsaFlexLeistungGroupViewModel>
{
	public AsaFlexLeistungEditViewModel(AsaFlexLeistungPersonViewModel item) : base(item)
	{
	}

	public AsaFlexLeistungEditViewModel(AsaFlexProductBaseViewModel parent, AsaFlexLeistungPersonViewModel item) : this(item)
	{
		Parent = parent;
		Produkte = parent.Produkte;
		// Product selection is offered only when the parent's SpecificParent is IsAsaFlex2024.
		HasProductSelection = Parent.SpecificParent.IsAsaFlex2024;
	}

	public AsaFlexProductBaseViewModel Parent { get; }

	public bool HasProductSelection { get; }

	public ProduktViewModel[] Produkte { get; }

	/// <summary>
	/// Groups are not supported here: both accessors throw NotSupportedException. Base members that
	/// read Gruppen, such as GroupObjects or setting GruppeId to a value, throw as well.
	/// </summary>
	public override System.Collections.ObjectModel.ObservableCollection<AsaFlexLeistungGroupViewModel> Gruppen { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

	internal override bool ActionCommandCanExecute(object Parameter)
	{
		// Both product commands can always run; any other parameter is judged by the base.
		switch (Parameter as string)
		{
			case "SETSBB":
			case "SETSUF":
				return true;
		}

		return base.ActionCommandCanExecute(Parameter);
	}

	/// <summary>
	/// Each product command awaits the database lookup before writing ProduktId, so the change
	/// lands after the round trip. Other parameters go to the base handler.
	/// </summary>
	internal override async void ActionCommandExecuted(object Parameter)
	{
		switch (Parameter as string)
		{
			case "SETSBB":
				var X1 = await GetEnhancedProjectPropsAsync();
				Leistung.ProduktId = X1.AsaProductSbb;
				Leistung.HasIncorrectProduct = false;
				break;

			case "SETSUF":
				var X2 = await GetEnhancedProjectPropsAsync();
				Leistung.ProduktId = X2.AsaProductSuf;
				Leistung.HasIncorrectProduct = false;
				break;

			default:
				base.ActionCommandExecuted(Parameter);
				break;
		}
	}

	private async Task<AuftraegeEnhancedProperties> GetEnhancedProjectPropsAsync()
	{
		// The context is disposed asynchronously when the method ends, after the enhanced
		// properties have been fetched.
		await using var db = ConnectionManager.NewDataContext();

		// Reads the participation row untracked and projects only its AuftragID. SingleAsync
		// throws unless exactly one row matches.
		var ProjectID = await db.Teilnahmeverlauf.AsNoTracking().Where(x => x.ID == Leistung.Teilnahme.ID).Select(x => x.AuftragID.Value).SingleAsync().ConfigureAwait(false); // Wir brauchen nur Produkt-ID und haben somit nur Modelldaten
		return await AufträgeManager.GetEnhancedPropertiesAsync(ProjectID);
	}
}
