namespace Priletra.life.Navigation;

/// <summary>
/// IDTyp means the id has two parts; the others are single-part ids.
/// </summary>
public enum IDArt : int
{
    NO = 0,			// Keine ID
    TN = 1,			// TeilnehmerID fuer sich allein
    MA = 2,			// MitarbeiterID fuer sich allein
    MN = 3,			// MitgliedsID fuer sich allein
    MG = 4,			// Maßnahme für sich alleine
    FL = 5,			// Fall für sich alleine
    AU = 6,			// Auftrag für sich alleine
    IDTyp = 7,		// ID besteht aus zwei Teilen
}

/// <summary>
/// Values do not equal the IDArt numbers they correspond to, so the two enums cannot be cast into
/// each other.
/// </summary>
public enum IDTypen
{
    KeineID = 0,
    PersonenID = 112,	// = IDArt.TN
    VerlaufsID = 118,	// = IDArt.MG
    AuftragsID = 97		// = IDArt.AU
}
