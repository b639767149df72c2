/*
 * Root of the org chart view model. It keeps a tree of nodes under the top-level departments and a
 * flat list of every node, and the diagram shapes are read from that flat list. AddData turns a
 * department, position or employee record into a node, attaches it to its supervisor found in the
 * flat list, and appends it to that list as well, so records have to arrive parent before child.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.Diagram;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

#nullable enable
namespace Priletra.life;

public class OrgaPageViewModel : ViewModelBase
{
	private bool _IsDesigner;

	public bool IsDesigner
	{
		get => _IsDesigner;
		set
		{
			_IsDesigner = value;
			Changed(nameof(IsDesigner));
		}
	}

	private readonly ObservableCollection<OrgaPageDepartmentViewModel> _Children = new();

	public ObservableCollection<OrgaPageDepartmentViewModel> Children => _Children;

	/// <summary>
	/// The tree and the flat list have to change together, since lookups and shapes come only from
	/// the flat list.
	/// </summary>
	public void AddChild(OrgaPageViewModelBase ParentEntry, OrgaPageViewModelBase ChildEntry)
	{
		ParentEntry.Children.Add(ChildEntry);
		FlatObjectList.Add(ChildEntry);
	}

	public void RemoveChild(OrgaPageViewModelBase ParentEntry, OrgaPageViewModelBase ChildEntry)
	{
		ParentEntry?.Children.Remove(ChildEntry);
		FlatObjectList.Remove(ChildEntry);
	}

	public OrgaPageEmployeeViewModel FindEmployee(int EmployeeID)
	{
		return FindEmployeeDo(Children, EmployeeID);
	}

	private OrgaPageEmployeeViewModel FindEmployeeDo(IEnumerable<OrgaPageViewModelBase> Data, int EmployeeID)
	{
		// Searches only the flat list and returns null when no person node has that DbID.
		return (OrgaPageEmployeeViewModel)FlatObjectList.Where(y => y.IsPerson && y.DbID == EmployeeID).FirstOrDefault();
	}

	public void AddData(CommonEntityBase Data)
	{
		FlatObjectList.Add(AddDataDo(Children, Data));
	}

	private OrgaPageViewModelBase AddDataDo(IEnumerable<OrgaPageViewModelBase> Data, CommonEntityBase NewData)
	{
		OrgaPageViewModelBase? @new;
		// On the first add, the top-level departments are copied into the flat list so that
		// records placed under them can find their supervisor.
		if (!FlatObjectList.Any())
			foreach (var child in Children)
				FlatObjectList.Add(child);

		if (NewData is FirmenAbteilungen)
		{
			var Abteilung = (FirmenAbteilungen)NewData;
			// The supervisor is the person node matching VorgesetztePersonID or the non-person
			// node matching VorgesetzteAbteilungID; Single throws unless exactly one node matches,
			// so the supervisor must already have been added.
			var Supervisor = FlatObjectList.Where(y => Abteilung.VorgesetztePersonID.HasValue && y.IsPerson && y.DbID == Abteilung.VorgesetztePersonID.Value || Abteilung.VorgesetzteAbteilungID.HasValue && !y.IsPerson && y.DbID == Abteilung.VorgesetzteAbteilungID.Value).Single();

			if (Abteilung.IstAbteilung)
			{
				@new = new OrgaPageDepartmentViewModel(Supervisor) { ID = Abteilung.ID, DbID = Abteilung.ID, FullName = Abteilung.Bezeichnung };
				Supervisor.Children.Add((OrgaPageDepartmentViewModel)@new);
				return @new;
			}
			else if (Abteilung.IstPosition)
			{
				@new = new OrgaPagePositionViewModel(Supervisor) { ID = Abteilung.ID, DbID = Abteilung.ID, FullName = Abteilung.Bezeichnung };
				Supervisor.Children.Add((OrgaPagePositionViewModel)@new);
				return @new;
			}
		}
		else if (NewData is Mitarbeiter)
		{
			var Person = (Mitarbeiter)NewData;
			var Supervisor = FlatObjectList.Where(y => Person.VorgesetztePersonID.HasValue && y.IsPerson && y.DbID == Person.VorgesetztePersonID.Value || Person.VorgesetzteAbteilungID.HasValue && !y.IsPerson && y.DbID == Person.VorgesetzteAbteilungID.Value).Single();
			// Employee IDs are negated to keep them apart from department and position IDs: person
			// 7 gets ID -7 and DbID 7.
			@new = new OrgaPageEmployeeViewModel(Supervisor) { ID = -1 * Person.ID, DbID = Person.ID, DbEntry = Person };
			Supervisor.Children.Add((OrgaPageEmployeeViewModel)@new);
			return @new;
		}

		// Reached for any other record type and for department records flagged neither
		// IstAbteilung nor IstPosition.
		throw new Exception("Parent not found");
	}

	private readonly ObservableCollection<OrgaPageViewModelBase> _FlatObjectList = new();

	public ObservableCollection<OrgaPageViewModelBase> FlatObjectList => _FlatObjectList;

	public IEnumerable<DiagramItem> FlatShapeList => _FlatObjectList.Select(x => x.Shape);

	public void Reset()
	{
		Children.Clear();
		FlatObjectList.Clear();
	}

	protected override bool ChangeTrackingEnabled => false;
}
