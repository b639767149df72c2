/*
 * Holds one responsibility type read from a Zustaendigkeiten entity for selection lists.
 * ReadValues maps Bezeichnung to DisplayName, IstVertragZust to IstVertrag and InternArt to the
 * nullable Typ. WriteValues throws NotImplementedException, so instances only carry values that
 * were read in.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
namespace Priletra.life.Managers.Responsibilities;

public class ResponsibilityTypeViewModel : SingleDbDataItemViewModel<Zustaendigkeiten>
{
    public ResponsibilityTypeViewModel(Zustaendigkeiten Item) : base(Item)
    {
    }

    #region DisplayName

    public string DisplayName
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    #endregion

    #region ID

    /// <summary>
    /// The edit view model matches this value against an entry's ZuständigkeitId to preselect the
    /// type.
    /// </summary>
    public int ID
    {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }

    #endregion
    #region IstBenutzer

    public bool IstBenutzer
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    #endregion

    #region IstVertrag

    public bool IstVertrag
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    #endregion

    #region IstInstitut

    public bool IstInstitut
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    #endregion

    #region IstKontakt

    public bool IstKontakt
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    #endregion

    #region KontaktkategorieID

    public int? KontaktkategorieID
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }

    #endregion

    #region Typ

    /// <summary>
    /// Compared with ZUST_INTERN to decide read-only state and Zeitraum visibility; a null
    /// InternArt gives a null Typ.
    /// </summary>
    public Zuständigkeitsarten? Typ
    {
        get { return GetValue<Zuständigkeitsarten?>(); }
        set { SetValue(value); }
    }

    #endregion

    #region IstIntern

    public bool IstIntern
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    #endregion

    /// <summary>
    /// Unlike responsibility entries, types carry no technical data.
    /// </summary>
    public override bool SupportsTechDaten => false;

    public override void ReadValues(Zustaendigkeiten Item)
    {
        // A null entity leaves every property at its previous value.
        if (Item == null)
        {
            return;
        }

        ID = Item.ID;
        DisplayName = Item.Bezeichnung;
        IstBenutzer = Item.IstBenutzer;
        IstInstitut = Item.IstInstitut;
        IstKontakt = Item.IstKontakt;
        IstVertrag = Item.IstVertragZust;
        Typ = (Zuständigkeitsarten?)Item.InternArt;
        IstIntern = Item.IstIntern;
        KontaktkategorieID = Item.KontaktkategorieID;
    }

    public override void WriteValues(Zustaendigkeiten Item)
    {
        throw new NotImplementedException();
    }
}
