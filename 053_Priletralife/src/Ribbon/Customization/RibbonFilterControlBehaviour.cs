/*
 * A DevExpress filter behaviour that, once attached to a FilterEditorControl, fills its field list
 * with filters for person type, order type, order flags and staff groups, and publishes an action
 * that applies the current filter. OnAttached sets a one-item ItemsSource, builds the fields
 * through InitializeFilterColumns and stores ApplyFilterAction; OnDetaching clears that action
 * again. Both order type fields share a DataTemplate that is looked up in resources once and then
 * cached. The groups field depends on a database query and is added asynchronously, after the
 * other fields already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Core.FilteringUI;
using DevExpress.Xpf.Core.Native;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using FilterEditorControl = DevExpress.Xpf.Core.FilteringUI.FilterEditorControl;

namespace Priletra.life.Ribbon.Customization;

public class RibbonFilterControlBehaviour : FilterBehavior
{
    /// <summary>
    /// Bindable action that is null before attaching, set in OnAttached to call ApplyFilter on the
    /// control, and reset to null in OnDetaching, so invokers have to handle null.
    /// </summary>
    public Action ApplyFilterAction
    {
        get => (Action)GetValue(ApplyFilterActionProperty);
        set => SetValue(ApplyFilterActionProperty, value);
    }   

    public static readonly DependencyProperty ApplyFilterActionProperty = DependencyProperty.Register(
        nameof(ApplyFilterAction), typeof(Action), typeof(RibbonFilterControlBehaviour), new PropertyMetadata(null));

    /// <summary>
    /// Cache filled by ResolveOrderTypeTemplate; stays null until a DataTemplate resource is
    /// actually found.
    /// </summary>
    DataTemplate OrderTypeItemTemplate;

    /// <summary>
    /// Call order is the order the fields appear in Fields; AddGroupsFilterColumn is async void, so
    /// this method returns before the groups field exists, and that field is appended once the
    /// group query completes.
    /// </summary>
    void InitializeFilterColumns()
    {
        AddActualPersonTypeFilterColumn();
        AddActualTnOrderTypeFilterColumn();
        AddActualTnOrderEmawFilterColumn();
        AddActualTnOrderLBRFilterColumn();
        AddActualTnOrderInGeFilterColumn();
        AddActualTnOrderKurnetFilterColumn();
        AddActualOrderTypeFilterColumn();
        AddActualOrderEmawFilterColumn();
        AddActualOrderLBRFilterColumn();
        AddActualOrderInGeFilterColumn();
        AddActualOrderKurnetFilterColumn();
        AddGroupsFilterColumn();
    }

    void AddActualPersonTypeFilterColumn()
    {
        // Turns every PersonenFilterMode member into an EnumMemberInfo entry in default sort
        // order.
        var itemSource = new Raldero.Components.Miscellaneous.EnumItemsSource()
        {
            EnumType = typeof(Raldero.Types.Enums.PersonenFilterMode),
            SortMode = Raldero.Components.Miscellaneous.EnumItemsSortModes.Default,
        }.ProvideValue(null) as IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo>;

        // Egal is always dropped and Zuschauer only stays when the club module is licensed; for
        // example, without that licence the combo lists every mode except those two. The Id is
        // cast to int so the filter value is the enum's integer, not the enum itself.
        var items = itemSource
            .Where(x => (Raldero.Types.Enums.PersonenFilterMode)x.Id != Raldero.Types.Enums.PersonenFilterMode.Egal && (Licensing.IsLicensed(Licensing.Modules.club) || (Raldero.Types.Enums.PersonenFilterMode)x.Id != Raldero.Types.Enums.PersonenFilterMode.Zuschauer))
            .Select(x => new { ID = (int)x.Id, x.Name })
            .ToArray();

        var editor = new DevExpress.Xpf.Editors.Settings.ComboBoxEditSettings
        {
            ItemsSource = items,
            ValueMember = "ID",
            DisplayMember = "Name"
        };

        Fields.Add(new FilterField
        {
            FieldName = "ActualPersonType",
            Caption = "Person.Art",
            EditSettings = editor,
        });
    }

    void AddActualTnOrderTypeFilterColumn()
    {
        // Each order type field gets its own settings instance from CreateOrderTypeFieldSettings,
        // sharing only the cached template.
        var editor = CreateOrderTypeFieldSettings();

        Fields.Add(new FilterField
        {
            FieldName = "ActualTnOrderType",
            Caption = "Tn.Auftrag.Typ",
            EditSettings = editor,
        });
    }

    /// <summary>
    /// Boolean flag fields use a check box editor; the other InGe, eMaw, LBR and KURSNET fields
    /// below repeat this pattern for the participant order and the order.
    /// </summary>
    void AddActualTnOrderKurnetFilterColumn()
    {
        Fields.Add(new FilterField
        {
            FieldName = "ActualTnOrderUseKursnet",
            Caption = "Tn.Auftrag.KURSNET",
            EditSettings = new CheckEditSettings()
        });
    }

    void AddActualTnOrderInGeFilterColumn()
    {
        Fields.Add(new FilterField
        {
            FieldName = "ActualTnOrderUseInGe",
            Caption = "Tn.Auftrag.InGe",
            EditSettings = new CheckEditSettings()
        });
    }

    void AddActualTnOrderEmawFilterColumn()
    {
        Fields.Add(new FilterField
        {
            FieldName = "ActualTnOrderUseEmaw",
            Caption = "Tn.Auftrag.eMaw",
            EditSettings = new CheckEditSettings()
        });
    }

    void AddActualTnOrderLBRFilterColumn()
    {
        Fields.Add(new FilterField
        {
            FieldName = "ActualTnOrderUseLBR",
            Caption = "Tn.Auftrag.LBR",
            EditSettings = new CheckEditSettings()
        });
    }

    void AddActualOrderTypeFilterColumn()
    {
        var editor = CreateOrderTypeFieldSettings();

        Fields.Add(new FilterField
        {
            FieldName = "ActualOrderType",
            Caption = "Auftrag.Typ",
            EditSettings = editor,
        });
    }

    DataTemplate ResolveOrderTypeTemplate()
    {
        // The lookup runs only while nothing is cached and a control is attached; if the resource
        // is missing, the result stays null and the next call looks again.
        if (OrderTypeItemTemplate == null && AssociatedObject != null)
        {
            // TryFindResource searches the control's resource scope and returns null instead of
            // throwing when the key is absent.
            var resource = AssociatedObject.TryFindResource("OrderTypeItemTemplate");
            if (resource is DataTemplate template)
            {
                OrderTypeItemTemplate = template;
            }
        }
        return OrderTypeItemTemplate;
    }

    void AddActualOrderKurnetFilterColumn()
    {
        Fields.Add(new FilterField
        {
            FieldName = "ActualOrderUseKursnet",
            Caption = "Auftrag.KURSNET",
            EditSettings = new CheckEditSettings()
        });
    }

    void AddActualOrderInGeFilterColumn()
    {
        Fields.Add(new FilterField
        {
            FieldName = "ActualOrderUseInGe",
            Caption = "Auftrag.InGe",
            EditSettings = new CheckEditSettings()
        });
    }

    void AddActualOrderEmawFilterColumn()
    {
        Fields.Add(new FilterField
        {
            FieldName = "ActualOrderUseEmaw",
            Caption = "Auftrag.eMaw",
            EditSettings = new CheckEditSettings()
        });
    }

    void AddActualOrderLBRFilterColumn()
    {
        Fields.Add(new FilterField
        {
            FieldName = "ActualOrderUseLBR",
            Caption = "Auftrag.LBR",
            EditSettings = new CheckEditSettings()
        });
    }

    /// <summary>
    /// The field is added only after the awaited query resumes.
    /// </summary>
    async void AddGroupsFilterColumn()
    {
        var editor = await CreateGroupsFieldSettings();

        Fields.Add(new FilterField
        {
            FieldName = "ActualGroupId",
            Caption = "Ma.Gruppe",
            EditSettings = editor,
        });
    }

    /// <summary>
    /// The filter value is the group Id, while the combo shows DisplayName.
    /// </summary>
    async Task<ComboBoxEditSettings> CreateGroupsFieldSettings()
    {
        var items = await LoadAvailableGroups();
        return new ComboBoxEditSettings
        {
            ItemsSource = items,
            ValueMember = "Id",
            DisplayMember = "DisplayName"
        };
    }

    async Task<List<GroupSelectionEntryViewModel>> LoadAvailableGroups()
    {
        // When dynamic groups are disabled, the query below excludes every group flagged as a
        // dynamic filter.
        bool showDynamicGroups = App.ClientDbSettings.DynamicGroupsEnabled;
        int clientId = IdentityManager.ClientId;
        // await using disposes the context when the method ends, after ToArrayAsync has already
        // loaded the results.
        await using var db = ConnectionManager.NewDataContext(nameof(LoadAvailableGroups));

        // A group qualifies when it is not deleted or archived, has KategorieArt 1 and passes the
        // dynamic check, and also belongs to the current client: either its MandantID is the
        // client, or MandantID is null and it either has no assignment to any client, order or
        // site (a global group) or has an assignment to this client directly, to an order of this
        // client, or to a site whose FirmaId is this client. Example: a group without MandantID
        // whose only assignment is to another client's order is excluded.
        var ownedGroups = await db.Teilnehmerfilter
            .Where(g => !g.TechDaten.Geloescht
                     && !g.TechDaten.Archiviert
                     && g.KategorieArt == 1
                     && (showDynamicGroups || !g.IstDynamischerFilter)
                     && ((g.MandantID != null && g.MandantID == clientId)
                         || (g.MandantID == null
                             && (!db.TeilnehmerFilterzuordnung.Any(z =>
                                     z.TeilnehmerfilterID == g.ID
                                     && (z.MandantID != null || z.AuftragID != null || z.StandortID != null))
                                 || db.TeilnehmerFilterzuordnung.Any(z =>
                                     z.TeilnehmerfilterID == g.ID
                                     && z.MandantID == clientId)
                                 || db.TeilnehmerFilterzuordnung.Any(z =>
                                     z.TeilnehmerfilterID == g.ID
                                     && z.Auftrag!.MandantenID == clientId)
                                 || db.TeilnehmerFilterzuordnung.Any(z =>
                                     z.TeilnehmerfilterID == g.ID
                                     && z.Standort!.FirmaId == clientId)))))
            .Select(g => new
            {
                Gruppe = g,
                Zuordnungen = db.TeilnehmerFilterzuordnung
                    .Where(z => z.TeilnehmerfilterID == g.ID
                             && (z.MandantID != null || z.AuftragID != null || z.StandortID != null))
                    .ToList()
            })
            .ToArrayAsync();

        // Each group becomes an entry with an empty first argument, its Bezeichnung as name and
        // its ID.
        return ownedGroups
            .Select(x => new GroupSelectionEntryViewModel("", x.Gruppe.Bezeichnung, x.Gruppe.ID))
            .ToList();
    }

    /// <summary>
    /// When the resource template exists, items are rendered with it; otherwise KürzelAnzeige is
    /// shown as plain text. The value is always the ID.
    /// </summary>
    ComboBoxEditSettings CreateOrderTypeFieldSettings()
    {
        var itemTemplate = ResolveOrderTypeTemplate();

        var result = new ComboBoxEditSettings
        {
            ItemsSource = Priletra.life.Enumerations.Listings.Auftragstypen,
            ValueMember = "ID"
        };
        if (itemTemplate != null)
        {
            result.ItemTemplate = itemTemplate;
        }
        else
        {
            result.DisplayMember = "KürzelAnzeige";
        }
        return result;
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        // The fields and the action are set up only for a FilterEditorControl; on any other
        // control, Fields stays untouched and ApplyFilterAction stays null.
        if (AssociatedObject != null && AssociatedObject is FilterEditorControl)
        {
            var FilterControl = (FilterEditorControl)AssociatedObject;
            // A single RibbonPresentationInfo instance is assigned as the items source before the
            // fields are built.
            ItemsSource = new object[] { new RibbonPresentationInfo() };
            InitializeFilterColumns();
            // The lambda captures the control, so invoking the action applies the filter on
            // exactly this control.
            ApplyFilterAction = new Action(() => FilterControl.ApplyFilter());
        }
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        // Clearing the action after detaching stops it from reaching the control it captured.
        ApplyFilterAction = null;
    }
}
