/*
 * Holds the data for printing a participant's training record: the Beruflich and Schulisch
 * sub-models plus the active and selected school and vocational entries. Schulpflicht is not
 * stored here but passed through to Schulisch, and SelectedBeruf keeps its own backing field
 * instead of the base class storage. Change tracking is switched off for the whole model.
 */
using Priletra.life.data.EntityClasses;
using System;
using Priletra.life.Global;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;
public class AusbildungsdatenPrintModel
    : ViewModelBase
{
    private CommonEntityBase _SelectedBeruf;

    #region Beruflich

    public BerufsdatenPrintModel Beruflich { get; set; }

    public SchuldatenPrintModel Schulisch { get; set; }

    public SchuldatenBase AktiveSchule
    {
        get => base.GetValue<SchuldatenBase>();
        set => base.SetValue(value);
    }

    /// <summary>
    /// Evaluated on every read from the active participant, not cached.
    /// </summary>
    public Boolean IstMitarbeiter => MainModule.TeilnehmerOperations.GetActive().IsMitarbeiter;

    public BerufsdatenAusbildungen AktiveAusbildung
    {
        get => base.GetValue<BerufsdatenAusbildungen>();
        set => base.SetValue(value);
    }
    #endregion

    #region Teilnehmer Schulpflicht
    /// <summary>
    /// Converts between the enum and the nullable int held on Schulisch, with null staying null
    /// both ways, so Schulisch must be assigned before this property is used.
    /// </summary>
    public SchulpflichtEnum? Schulpflicht
    {
        get
        {
            return Schulisch.Schulpflicht != null ?
                    (SchulpflichtEnum)Schulisch.Schulpflicht :
                     null;
        }
        set
        {
            Schulisch.Schulpflicht = value == null ? null : (Int32)value;
            OnParameterChanged(nameof(Schulpflicht));
        }
    }


    #endregion Teilnehmer Schulpflicht


    #region Selektierter Listeneintrag Berufsdaten

    public SchuldatenBase SelectedSchule
    {
        get => base.GetValue<SchuldatenBase>();
        set => base.SetValue(value);
    }


    public CommonEntityBase SelectedBeruf
    {
        get => _SelectedBeruf;
        // Selecting a BerufsdatenAusbildungen entity writes 0 into its Ausbildungsform when that
        // is null, which changes the entity itself before the notification is raised.
        set
        {
            _SelectedBeruf = value;
            if (_SelectedBeruf is BerufsdatenAusbildungen)
            {
                if (((BerufsdatenAusbildungen)_SelectedBeruf).Ausbildungsform == null)
                {
                    ((BerufsdatenAusbildungen)_SelectedBeruf).Ausbildungsform = 0;
                }
            }

            OnParameterChanged(nameof(SelectedBeruf));
        }
    }
    #endregion Selektierter Listeneintrag Berufsdaten

    protected override Boolean ChangeTrackingEnabled => false;
}
