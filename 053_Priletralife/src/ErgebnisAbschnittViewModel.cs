/*
 * Loads, shows and maps the stored result of one section of a participation. LoadData takes the
 * section and the participation from the navigation parameter, empties both reason lists and then
 * runs LoadDataAsync. LoadDataAsync reads the stored result and the order's reason-type settings,
 * builds the lists and copies the record into the view model. WeiteresVorgehen is the one field
 * this class adds to the base read and write.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Enums;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

namespace Priletra.life;

public class ErgebnisAbschnittViewModel : ErgebnisViewModelBase
{
	#region Constructors

	public ErgebnisAbschnittViewModel()
	{
	}

	#endregion

	#region Properties

	public WeitereVorgehensweise WeiteresVorgehen
	{
		get => GetValue<WeitereVorgehensweise>();
		set => SetValue(value);
	}

	public override string Title => $"Ergebnis {Abschnitt?.Name}";
	public override string ZielerreichungBeschreibung => "das Abschnittsziel wurde erreicht";

	/// <summary>
	/// Setting it also raises a change for Title, which reads Abschnitt.Name: a section named A1
	/// gives "Ergebnis A1", and a null section gives "Ergebnis ".
	/// </summary>
	public AuftragsabschnittModel Abschnitt
	{
		get => GetValue<AuftragsabschnittModel>();
		set
		{
			SetValue(value);
			RaisePropertyChanged(nameof(Title));
		}
	}

	#endregion

	#region Eventhandler

	#endregion
	
	#region Methods

	public override async void LoadData(LoadEventMessage data)
	{
		// Without a parameter, Abschnitt and Teilnahmeverlauf keep their earlier values, and
		// LoadDataAsync needs both to be set. The cast throws if the parameter has another type.
		if (NavigationParameter != null)
		{
			var para = (ErgebnisNavigationParameter)NavigationParameter;
			Abschnitt = para.AssociatedAbschnitt;
			Teilnahmeverlauf = para.AssociatedTeilnahmeverlauf;
		}
		
		Beendigungsgründe.Clear();
		Verbleibsgründe.Clear();

		await LoadDataAsync();
	}
	
	async Task LoadDataAsync()
	{
		await using var dc=ConnectionManager.NewDataContext();

		// SingleOrDefaultAsync gives null when the section has no stored result and throws when it
		// has more than one.
		var current = await dc.Massnahmeergebnisse.AsNoTracking()
		                      .Where(a => a.TeilnahmeverlaufAbschnittID == Abschnitt.TnvAbschnittID).SingleOrDefaultAsync();

		var data = await dc.AuftraegeKonfig.Where(d => d.AuftragID == Teilnahmeverlauf.Auftrag.ID)
		                                  .Select(d => new
		                                               {
			                                               d.BeendigungsgründeType, d.VerbleibsgründeType
		                                               }).AsNoTracking().SingleOrDefaultAsync();

		// current is passed by reference, so the later steps use whatever record this call leaves
		// in the variable. When no settings row exists, both reason types fall back to DropOut.
		CheckOrCreateErgebnis(ref current,Abschnitt.TnvAbschnittID);
		InitializeLists((GründeTypen?)data?.BeendigungsgründeType ?? GründeTypen.DropOut, (GründeTypen?)data?.VerbleibsgründeType ?? GründeTypen.DropOut, current);
		
		UpdateDaten();
		//Daten aus dem Item in das Viewmodel übernehmen
		ReadValues(current);
	}

	/// <summary>
	/// Auftrag.TypID and AuftragID must both have values, because .Value throws on an empty
	/// nullable.
	/// </summary>
	void InitializeLists(GründeTypen BeendigungsgründeType, GründeTypen VerbleibsgründeType, Massnahmeergebnisse Ergebnis)
		=> InitializeLists(Teilnahmeverlauf.Auftrag.TypID.Value,
		                   Teilnahmeverlauf.AuftragID.Value,
		                   Abschnitt.AbschnittID,
		                   BeendigungsgründeType,
		                   VerbleibsgründeType,
		                   Ergebnis);

	public override void ReadValues(Massnahmeergebnisse DbItem)
	{
		// A missing stored value becomes the type's default before the base class reads its own
		// fields.
		WeiteresVorgehen = DbItem.WeiteresVorgehen ?? default;
		base.ReadValues(DbItem);
	}

	public override void WriteCurrentValues(Massnahmeergebnisse DbItem)
	{
		DbItem.WeiteresVorgehen = WeiteresVorgehen;

		base.WriteCurrentValues(DbItem);
	}

	#endregion
}
