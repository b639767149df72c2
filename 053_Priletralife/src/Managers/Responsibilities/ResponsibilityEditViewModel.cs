/*
 * Backs the dialog that edits one responsibility entry of type T. The constructor copies the
 * offered types, then sets Data and evaluates the Kursform visibility, the selected type and the
 * Zeitraum visibility, in that order. Choosing a type writes it into Data.Type, which in turn
 * updates Data's ZuständigkeitId.
 */
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;
using System.Windows;
using Raldero.Components.UI;
namespace Priletra.life.Managers.Responsibilities;

public class ResponsibilityEditViewModel<T> : ViewModelBase
    where T : ZustaendigkeitenBase
{
    public ResponsibilityEditViewModel()
    {
        ResponsibilityTypes = [];
        KursformVisibility = Visibility.Collapsed;
    }

    #region Constructor

    /// <summary>
    /// The type list must not be empty, because both the change handler and
    /// EvaluateZeitraumVisibility need a non-null selection. EvaluateSelectedResponsibilityType has
    /// to run before EvaluateZeitraumVisibility for the same reason.
    /// </summary>
    public ResponsibilityEditViewModel(ResponsibilityEntryViewModelBase<T> Responsibility,
        IEnumerable<ResponsibilityTypeViewModel> ResponsibilityTypes)
        : this()
    {
        foreach (var res in ResponsibilityTypes)
        {
            this.ResponsibilityTypes.Add(res);
        }

        Data = Responsibility;
        EvaluateKursformVisibility();
        EvaluateSelectedResponsibilityType();
        EvaluateZeitraumVisibility();
    }

    #endregion

    #region Data

    public ResponsibilityEntryViewModelBase<T> Data { get; }

    #endregion

    #region ResponsibilityTypes

    public ObservableCollection<ResponsibilityTypeViewModel> ResponsibilityTypes { get; private set; }

    #endregion

    #region KontaktId

    public int KontaktId
    {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }

    #endregion

    #region SelectedResponsibilityType

    public ResponsibilityTypeViewModel SelectedResponsibilityType
    {
        get { return GetValue<ResponsibilityTypeViewModel>(); }
        set { SetValue(value, OnSelectedResponsibilityTypeChanged); }
    }

    private void OnSelectedResponsibilityTypeChanged()
    {
        // Rejects clearing the selection, since Data.Type and the Zeitraum check below both need a
        // type.
        if (SelectedResponsibilityType == null) throw new ArgumentNullException();
        Data.Type = SelectedResponsibilityType;
        EvaluateZeitraumVisibility();
    }

    private void EvaluateSelectedResponsibilityType()
    {
        var zustId = Data.ZuständigkeitId;
        // SingleOrDefault throws if two offered types share the entry's ID. If no type matches,
        // the first offered type is selected, which also changes Data's ZuständigkeitId.
        var selectedType = ResponsibilityTypes.SingleOrDefault(x => x.ID == zustId);
        if (selectedType != null)
        {
            SelectedResponsibilityType = selectedType;
        }
        else
        {
            SelectedResponsibilityType = ResponsibilityTypes.FirstOrDefault();
        }
    }

    #endregion

    /// <summary>
    /// True only for saved entries (Id not 0) whose selected type is ZUST_INTERN.
    /// </summary>
    public bool IsTypeReadOnly =>
        Data.Id != 0 && SelectedResponsibilityType.Typ == Raldero.Types.Enums.Zuständigkeitsarten.ZUST_INTERN;

    #region ZeitraumVisibility

    public Visibility ZeitraumVisibility
    {
        get { return GetValue<Visibility>(); }
        set { SetValue(value); }
    }

    private void EvaluateZeitraumVisibility()
    {
        // The flag is true for every type other than ZUST_INTERN, including a null Typ.
        ZeitraumVisibility = (SelectedResponsibilityType.Typ != Raldero.Types.Enums.Zuständigkeitsarten.ZUST_INTERN)
            .ToVisibility();
    }

    #endregion

    #region KursformVisibility

    public Visibility KursformVisibility
    {
        get { return GetValue<Visibility>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Applies only to order responsibilities and only while AuftragContainer holds an order;
    /// otherwise the field stays Collapsed, as set in the constructor.
    /// </summary>
    private void EvaluateKursformVisibility()
    {
        if (Data is ResponsibilityEntryViewModelBase<AuftraegeZustaendigkeiten> &&
            AuftragContainer.HasAuftrag)
            KursformVisibility = AuftragContainer.IsAuftragstyp(Raldero.Types.Enums.Auftragstyp.Kurs).ToVisibility();
    }

    #endregion

    protected override bool ChangeTrackingEnabled => false;
}
