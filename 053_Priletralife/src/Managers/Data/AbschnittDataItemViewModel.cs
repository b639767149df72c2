/*
 * Turns one participation stage (TeilnahmeverlaufsStufen) into a display-only model. ReadValues
 * copies the stage's label, its real and planned date ranges and its status into change-notifying
 * properties that a view binds to. WriteValues is empty, so edits to these properties never reach
 * the entity.
 */
using Raldero.Types.Enums;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Managers.Data;

public class AbschnittDataItemViewModel : SingleDbDataItemViewModel<TeilnahmeverlaufsStufen>
{
    #region Properties
    public string DisplayText
    {
        get => this.GetValue<string>();
        set => this.SetValue<string>(value);
    }

    // the below are used to bind to the aggregated data for fancy display. All read-only
    public System.DateTime? Start
    {
        get => this.GetValue<System.DateTime?>();
        set => this.SetValue<System.DateTime?>(value);
    }

    public System.DateTime? End
    {
        get => this.GetValue<System.DateTime?>();
        set => this.SetValue<System.DateTime?>(value);
    }

    public System.DateTime? PlaningStart
    {
        get => this.GetValue<System.DateTime?>();
        set => this.SetValue<System.DateTime?>(value);
    }

    public System.DateTime? PlaningEnd
    {
        get => this.GetValue<System.DateTime?>();
        set => this.SetValue<System.DateTime?>(value);
    }

    public Raldero.Types.Enums.Teilnahmestatus Status
    {
        get => this.GetValue<Raldero.Types.Enums.Teilnahmestatus>();
        set => this.SetValue<Raldero.Types.Enums.Teilnahmestatus>(value);
    }

    #endregion
    #region Inherited
    public override bool SupportsTechDaten => true;

    /// <summary>Display view of a stage: nothing is written back.</summary>
    public override void WriteValues(TeilnahmeverlaufsStufen Item) { }

    /// <inheritdoc />
    public override void ReadValues(TeilnahmeverlaufsStufen Item)
    {
        // Shows the linked stage's Bezeichnung when an Auftragsstufe exists; otherwise shows the
        // item's GrundKeineStufe text instead.
        this.DisplayText = Item.Auftragsstufe is not null ?
            Item.Auftragsstufe.Bezeichnung :
            Item.GrundKeineStufe;

        // The real period fills Start and End, and the planned period fills PlaningStart and
        // PlaningEnd; all four targets are nullable, so an open bound stays empty.
        this.Start = Item.RealerZeitraum.Von;
        this.End = Item.RealerZeitraum.Bis;
        this.PlaningStart = Item.GeplanterZeitraum.Von;
        this.PlaningEnd = Item.GeplanterZeitraum.Bis;
        // Converts Item.Status by numeric value, so both status types must keep matching numbers;
        // a number with no named member is kept as is rather than rejected.
        this.Status = (Raldero.Types.Enums.Teilnahmestatus)Item.Status;

    }
    #endregion
    #region boilerplate
    public AbschnittDataItemViewModel() : base()
    {
    }

    /// <inheritdoc />
    public AbschnittDataItemViewModel(TeilnahmeverlaufsStufen OriginalItem) : base(OriginalItem)
    {
    }
    #endregion
}
