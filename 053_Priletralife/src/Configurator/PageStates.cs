/*
 * Enumerates five page states, each with a German display name through the Display attribute; no
 * values are explicit, so Created is the default 0.
 */
using DevExpress.Mvvm;
using Raldero.Enums;
using Priletra.life.Controls.Zielzuordnung;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Configurator
{
    public enum PageStates
    {
        [Display(Name = "Erstellt")]
        Created,

        [Display(Name = "Veröffentlicht")]
        Published,

        [Display(Name = "Unveröffentlicht")]
        Unpublished,

        [Display(Name = "Gesperrt")]
        Locked,

        /// <summary>
        /// As the last member with an implicit value, Edit is 4.
        /// </summary>
        [Display(Name = "In Bearbeitung")]
        Edit
    }
}
