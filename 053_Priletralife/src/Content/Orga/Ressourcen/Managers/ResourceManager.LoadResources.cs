/*
 * Loads the resources that a caller's predicate selects, after a read-permission check, and turns
 * each into a ResourceViewModel. One data context serves every query: resources first, then their
 * types, then, as the LoadParameter flags ask, attribute entries, availabilities, person and
 * company display texts and products, each fetched once for all resources together. These batches
 * are split per resource while the view models are built, and attribute display values are filled
 * in last across all view models.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;

namespace Priletra.life.Content.Orga.Ressourcen.Managers;

public partial class ResourceManager
{
	public async Task<ResourceViewModel[]> LoadResourcesAsync(System.Linq.Expressions.Expression<Func<Priletra.life.data.EntityClasses.Ressourcen, bool>> resourceWherePredicate, Models.LoadParameter parameter)
	{
		// The check comes before any data context is opened, so a caller without read rights never
		// reaches the database.
		if (!CanReadResource)
			throw new PermissionException(@"Sie besitzen nicht die erforderliche Berechtigung zum Lesen einer Ressource.");

		await using var db = ConnectionManager.NewDataContext();

		// Soft-deleted resources and resources whose type is soft-deleted are dropped before the
		// caller's predicate applies. The sort by Bezeichnung also fixes the order of the returned
		// array.
		var resources = await db.Ressourcen
								.AsNoTracking()
								.Where(x => !x.TechDaten.Geloescht && !x.Ressourcenart.TechDaten.Geloescht)
								.Where(resourceWherePredicate)
								.OrderBy(x => x.Bezeichnung)
								.ToArrayAsync();

		// Both ID sequences are deferred projections over the loaded array and feed the Contains
		// filters below. They can hold duplicates, for example when several resources share one
		// type.
		var resourceIds = resources.Select(x => x.ID);
		var resourceTypeIds = resources.Select(x => x.RessourcenartID);

		var resourceTypes = (await db.Ressourcenarten
									 .AsNoTracking()
									 .Include(nameof(Ressourcenarten.Filterfelder))
									 .Where(x => resourceTypeIds.Contains(x.ID))
									 .ToArrayAsync())
							.Select(x => new ResourceTypeViewModel(x))
							.ToArray();

		IEnumerable<FilterfelderRessourcenEinträge>? attributeFields = null;
		if (parameter.LoadAttributes)
		{
			attributeFields = await db.FilterfelderRessourcenEinträge
									  .AsNoTracking()
									  .Where(x => resourceIds.Contains(x.RessourceID))
									  .ToArrayAsync();
		}

		IEnumerable<RessourcenVerfügbarkeiten>? availabilities = null;
		if (parameter.LoadAvailabilities)
		{
			// Ordering by Zeitraum.Von keeps each resource's availabilities in start order,
			// because the per-resource Where below preserves that order.
			availabilities = await db.RessourcenVerfügbarkeiten
									 .AsNoTracking()
									 .Where(x => x.RessourceID.HasValue
												 && resourceIds.Contains(x.RessourceID.Value)
												 && !x.TechDaten.Geloescht)
									 .OrderBy(x => x.Zeitraum.Von)
									 .ToArrayAsync();
		}

		Dictionary<int, string>? personDisplayValues = null;
		Dictionary<int, string>? companyDisplayValues = null;
		if (parameter.LoadLinkedDisplayTexts)
		{
			// IDs from all four person columns are merged. One person can appear several times,
			// since nothing here removes duplicates.
			var personIds = resources.Select(x => x.KreditorAnsprechpartnerID)
									 .Concat(resources.Select(x => x.DebitorAnsprechpartnerID))
									 .Concat(resources.Select(x => x.KreditorPersonID))
									 .Concat(resources.Select(x => x.DebitorPersonID))
									 .Where(x => x.HasValue)
									 .Select(x => x.Value)
									 .ToArray();

			personDisplayValues = await LoadPersonDisplayValues(personIds);

			var companyIds = resources.Select(x => x.KreditorFirmaID)
									  .Concat(resources.Select(x => x.DebitorFirmaID))
									  .Where(x => x.HasValue)
									  .Select(x => x.Value)
									  .ToArray();

			companyDisplayValues = await LoadCompanyDisplayValues(companyIds);
		}

		ProduktViewModel[]? products = null;
		if (parameter.LoadProduct)
		{
			var productIds = resources.Where(x => x.ProduktId.HasValue)
									  .Select(x => x.ProduktId!.Value)
									  .ToArray();

			products = await LoadProductsAsync(productIds);
		}

		var viewModels = new List<ResourceViewModel>();
		foreach (var item in resources)
		{
			// Single throws unless exactly one loaded type matches the resource's RessourcenartID.
			var viewModel = new ResourceViewModel(resourceTypes.Single(x => x.Id == item.RessourcenartID), item);

			if (attributeFields is not null)
				viewModel.ApplyAttributes(attributeFields.Where(x => x.RessourceID == item.ID).ToArray());

			if (availabilities is not null)
				viewModel.ApplyAvailabilities(availabilities.Where(x => x.RessourceID == item.ID).ToArray());

			// Both dictionaries are set only when LoadLinkedDisplayTexts is on. The same
			// dictionaries go to every view model.
			if (companyDisplayValues is not null && personDisplayValues is not null)
				viewModel.ApplyDisplayValues(companyDisplayValues, personDisplayValues);

			if (products is not null)
			{
				if (item.ProduktId is not null)
					viewModel.ApplyProduct(products.Single(x => x.Id == item.ProduktId!.Value));
			}

			viewModels.Add(viewModel);
		}

		// This step reuses db, so it must stay before the method returns and the context is
		// disposed.
		if (attributeFields is not null)
		{
			var attributeIds = attributeFields.Select(x => x.RessourcenartEintragFilterfeldID)
											  .Distinct()
											  .ToArray();

			var attributeColumns = MerkmaleManager.GetAttributeColumns(x => attributeIds.Contains(x.ID) && x.InListenSichtbar);

			MerkmaleManager.LoadAttributeDisplayValues(db,
													   attributeColumns.ToArray(),
													   viewModels.SelectMany(x => x.AttributeFields.ToArray()).ToArray());
		}

		return viewModels.ToArray();
	}
}
