/*
 * Supplies the band, bands-layout and info-column types used by the vacancy grid. Bands create
 * VacancyColumn children and nested VacancyControlBand instances. The header constructor is used
 * for the month bands, and VacancyInfoColumn marks the columns listed in PredefinedColumns.
 */
using System.Windows.Markup;
using DevExpress.Xpf.Grid;
namespace Raldero.Components.VacancyControl;

/// <summary>
/// Lets XAML place columns directly inside a band element.
/// </summary>
[ContentProperty(nameof(Columns))]
public class VacancyControlBand : GridControlBand
{
    public VacancyControlBand() : base()
    {
    }
    public VacancyControlBand(object header) : this()
    {
        Header = header;
    }

    protected override ColumnBase CreateColumn() => new VacancyColumn();

    protected override BandBase CreateBand() => new VacancyControlBand();
}

public class VacancyControlBandsLayout : GridControlBandsLayout
{
    public VacancyControlBandsLayout() :
        base()
    {
    }
}
public class VacancyInfoColumn : VacancyColumn
{
    public VacancyInfoColumn()
    { }
}
