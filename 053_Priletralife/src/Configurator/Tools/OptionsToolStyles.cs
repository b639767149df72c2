/*
 * Chooses whether an options field allows picking one option (radio list) or several (check box
 * list).
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Configurator.Tools;

public enum OptionsToolStyles
{
    [Display(Name = "Auswahl einer Option")]
    RadioList = 0,
    [Display(Name="Auswahl mehrerer Optionen")]
    CheckBoxList = 1,
}
