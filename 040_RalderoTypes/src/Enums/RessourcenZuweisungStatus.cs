using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// 0 "ZUGEWIESEN" 
    /// In der Map werden FRGRÜ, FRGRT, FRGRV,
    /// 1 "RESERVIERT" 
    /// In der Map wird "FRGRR" in der Klasse RESSOURCENZUWEISUNGStatus aufgerufen.
    /// 2 "GEBUCHT" 
    /// In der Map wird "FRGRB" in der Klasse RESSOURCENZUWEISUNGStatus aufgerufen.
    /// 3 "STORNIERT" 
    /// In der Map wird "FRGRS" in der Klasse RESSOURCENZUWEISUNGStatus aufgerufen.
    /// 4 "ABGERECHNET" 
    /// In der Map wird "FRGRA" in der Klasse RESSOURCENZUWEISUNGStatus aufgerufen.
    /// </summary>
    public enum RessourcenZuweisungStatus
    {
        /// <summary>
        /// Display names come from nameof, so renaming a member changes what users see. All entries
        /// share one icon and differ only by brush.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "V", Name = nameof(Vorgemerkt))]
        [EnumIcon("user-blue", IconBrushRessourceKey = EnumIconAttribute.QlYellowDark)]
        Vorgemerkt = 0,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "R", Name = nameof(Reserviert))]
        [EnumIcon("user-blue", IconBrushRessourceKey = EnumIconAttribute.QlGrayLight)]
        Reserviert = 1,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "GB", Name = nameof(Gebucht))]
        [EnumIcon("user-blue", IconBrushRessourceKey = EnumIconAttribute.QlGreenLight)]
        Gebucht = 2,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "S", Name = nameof(Storniert))]
        [EnumIcon("user-blue", IconBrushRessourceKey = EnumIconAttribute.QlRedDark)]
        Storniert = 3,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "A", Name = nameof(Abgerechnet))]
        [EnumIcon("user-blue", IconBrushRessourceKey = EnumIconAttribute.QlPurpleLight)]
        Abgerechnet = 4
    }
}
