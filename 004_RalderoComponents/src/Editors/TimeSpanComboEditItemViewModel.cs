/*
 * One selectable period entry in a TimeSpanComboEdit list, holding its name, description, group,
 * start and end dates, type and display flags. Each setter stores its value and raises change
 * notifications for itself and for the derived properties that read it, such as
 * TimespanDisplayText and the Visibility properties. ApplyPeriod makes this entry the owning
 * editor's value.
 */
using Raldero.Infrastructure.Extensions;
using System;
using System.Windows;
using System.Windows.Media;
using Raldero.Components.Extensions;
using Raldero.Components.UI;

namespace Raldero.Components.Editors;

public class TimeSpanComboEditItemViewModel : ViewModelBase
{
    private readonly TimeSpanComboEdit InternalEditor;
    private string _Name;
    private string _Description;
    private string _GroupName;
    private DateTime _Startdate;
    private DateTime _Enddate;
    private bool _IsTnvIndepending;
    private bool _IsUserInputIndepending;
    private bool _IsTimespanVisible;
    private PeriodType _Type;

    protected override bool ChangeTrackingEnabled => false;

    public TimeSpanComboEditItemViewModel(TimeSpanComboEdit Editor)
    {
        InternalEditor = Editor;
    }

    public string Name
    {
        get => _Name;
        set
        {
            _Name = value;
            Changed(nameof(Name));
        }
    }

    public string Description
    {
        get => _Description;
        set
        {
            _Description = value;
            Changed(nameof(Description));
            Changed(nameof(DescriptionVisibility));
        }
    }

    public string GroupName
    {
        get => _GroupName;
        set
        {
            _GroupName = value;
            Changed(nameof(GroupName));
        }
    }

    public DateTime Startdate
    {
        get => _Startdate;
        set
        {
            _Startdate = value;
            Changed(nameof(Startdate));
            Changed(nameof(TimespanDisplayText));
        }
    }

    public DateTime Enddate
    {
        get => _Enddate;
        set
        {
            _Enddate = value;
            Changed(nameof(Enddate));
            Changed(nameof(TimespanDisplayText));
        }
    }

    public void ApplyPeriod()
    {
        // Clearing first makes the editor see a value change even when this entry is already
        // selected.
        InternalEditor.EditValue = null;
        InternalEditor.EditValue = this;
    }

    /// <summary>
    /// Uses the current culture's short date pattern for both ends.
    /// </summary>
    public string TimespanDisplayText => Startdate.ToString("d") + " - " + Enddate.ToString("d");

    public bool IsTnvIndepending
    {
        get => _IsTnvIndepending;
        set
        {
            _IsTnvIndepending = value;
            Changed(nameof(IsTnvIndepending));
        }
    }

    /// <summary>
    /// Raises notifications only for the three Visibility properties derived from this flag, not
    /// for the flag itself.
    /// </summary>
    public bool IsUserInputIndepending
    {
        get => _IsUserInputIndepending;
        set
        {
            _IsUserInputIndepending = value;
            Changed(nameof(UserInputVisibility));
            Changed(nameof(NoUserInputVisibility));
            Changed(nameof(TimespanVisibility));
        }
    }

    public bool IsTimespanVisible
    {
        get => _IsTimespanVisible;
        set
        {
            _IsTimespanVisible = value;
            Changed(nameof(TimespanVisibility));
        }
    }

    public Visibility DescriptionVisibility => (!string.IsNullOrEmpty(Description)).ToVisibility();

    /// <summary>
    /// The timespan shows only for entries that are not user-input entries and whose
    /// IsTimespanVisible is set.
    /// </summary>
    public Visibility TimespanVisibility => (!IsUserInputIndepending && IsTimespanVisible).ToVisibility();

    public Visibility UserInputVisibility => IsUserInputIndepending.ToVisibility();

    public Visibility NoUserInputVisibility => (!IsUserInputIndepending).ToVisibility();

    /// <summary>
    /// A plain auto-property with no change notification, so later assignments are not pushed to
    /// bindings.
    /// </summary>
    public SolidColorBrush Background { get; set; }

    public PeriodType Type
    {
        get => _Type;
        set
        {
            _Type = value;
            Changed(nameof(Type));
        }
    }
}
