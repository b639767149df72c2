/*
 * Declares the four routed commands of FeiertagePage, owned by that type and bound to the action
 * menu and command handlers in the page's code-behind. Each command name joins three parts with
 * '|': an identifier, a German label and a German description.
 */
using Raldero.Components.Dialogs;
using Raldero.Types;
using Priletra.life.Aw;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Priletra.Navigator;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life
{
    public partial class FeiertagePage
    {
        public static readonly RoutedCommand AddCommand = new("AddFEIERTAGE|Feiertag hinzufügen|Erlaubt das Hinzufügen eines neuen Feiertags", typeof(FeiertagePage));
        public static readonly RoutedCommand EditCommand = new("EditFEIERTAGE|Feiertag bearbeiten|Erlaubt das Bearbeiten eines Feiertags", typeof(FeiertagePage));
        public static readonly RoutedCommand DelCommand = new("DelFEIERTAGE|Feiertag löschen|Erlaubt das Löschen eines oder mehrerer Feiertage", typeof(FeiertagePage));
        public static readonly RoutedCommand CalculateCommand = new("CALCFEIERTAGE|Feiertage berechnen|Erlaubt das Starten der Feiertagsberechnung", typeof(FeiertagePage));
    }
}
