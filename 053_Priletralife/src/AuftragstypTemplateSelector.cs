/*
 * Picks a DataTemplate for result view models from XAML resource dictionaries. SelectTemplate
 * turns the item's class name into a dictionary name and searches that dictionary when the item
 * implements IAuftragstypAbhängig. Otherwise, or when that search finds nothing, it searches the
 * general dictionary. TryResolveResource builds the key from Vermittlungsart and Zielerreichung,
 * or from the item kind when ZielerreichungSelector is set. Only the most recent specific
 * dictionary is kept.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Utils.Themes;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class AuftragstypTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// {0} takes a view name, e.g. ErgebnisAsaView gives
        /// .../Templates/ErgebnisAsaViewResources.xaml.
        /// </summary>
        private readonly string PathTemplate = @"pack://application:,,,/Priletra.life;component/Pages/Qualifizierung/Ergebnisse/Views/Templates/{0}Resources.xaml";
        private readonly string GeneralPath;

        // Erscheinungsbild des Templates richtet sich nach Zielerreichung aktiv/nicht aktiv und 
        // nach Vermittlungsart, die auf dem Template angezeigt werden muss
        public bool ZielerreichungSelector { get; set; }

        // zuletzt verwendeter Auftragstyp
        private string LastSpecificTypename;

        // auftragstypspezifische Ergebnisresourcen
        private ResourceDictionary SpecificDictionary;
        
        // allgemeine Ergebnisresourcen
        private ResourceDictionary GeneralDictionary;  

        public AuftragstypTemplateSelector()
        {
            GeneralPath = String.Format(PathTemplate, "ErgebnisAllgemeinView");
        }

        private void InitializeGeneralDictionary()
        {
            if (GeneralDictionary == null)
            {
                // Loaded on the first fallback and reused for every later lookup.
                GeneralDictionary = new ResourceDictionary { Source = new Uri(GeneralPath, UriKind.Absolute) };
            }
        }

        private void InitializeSpecificDictionary(string Typename)
        {
            // Any type name other than the last one loads a new dictionary and replaces the cached
            // one.
            if (LastSpecificTypename == null || LastSpecificTypename != Typename)   // wird aktuell gebraucht ...
            {
                var path = String.Format(PathTemplate, Typename);
                SpecificDictionary = new ResourceDictionary {Source = new Uri(path, UriKind.Absolute)};
                LastSpecificTypename = Typename;
            }
        }

        public override DataTemplate SelectTemplate(object Item, DependencyObject Container)
        {
            DataTemplate ReturnValue = null;

            // TryResolveResource casts to ErgebnisViewModelBase and depends on this check.
            if (Item == null || !(Item is ErgebnisViewModelBase ))
                return ReturnValue;

            // E.g. ErgebnisAsaViewModel gives ErgebnisAsaView, and EntwicklungAsaViewModel gives
            // EntwicklungAsaView and then ErgebnisAsaView, so both use one dictionary.
            var Typename = Item.GetType().Name.Replace("Model", String.Empty);
            if (Item is WeitereEntwicklungItemViewModel) // ... weil der so feinen Ärger macht.
                Typename = Typename.Replace("Entwicklung", "Ergebnis");

            if (Item is IAuftragstypAbhängig)
            {
                // versuche Template im Auftragstypenspezifischem Resource Dictionary zu finden
                InitializeSpecificDictionary(Typename);
                ReturnValue = this.TryResolveResource(Item, SpecificDictionary);
            }

            // Reached for items without IAuftragstypAbhängig and when the specific dictionary
            // yields no template.
            if (ReturnValue == null) 
            {
                // falls in Resource Dictionary des Bildungsträgerspezifisches Ergebnis nicht gefunden,
                // versuche im Dictionary der Allgemeingültigen
                InitializeGeneralDictionary();
                ReturnValue = TryResolveResource(Item, GeneralDictionary);
            }

            return ReturnValue;
        }

        private DataTemplate TryResolveResource(object Item, ResourceDictionary Dictionary)
        {
            var Evm = (ErgebnisViewModelBase)Item;

            string ResourceKey;
            if (!ZielerreichungSelector)
            {
                // Enum.GetName returns null for a value that is not a defined Vermittlungsarten
                // member, so that value also takes the next branch.
                ResourceKey = Evm.Vermittlungsart.HasValue ? System.Enum.GetName(typeof(Vermittlungsarten), Evm.Vermittlungsart) : null;
                if (ResourceKey == null)
                {
                    // Without a usable Vermittlungsart, items with a Zielerreichung get
                    // VermittlungNull and the rest get Empty.
                    ResourceKey = Evm.Zielerreichung.HasValue ? "VermittlungNull" : "Empty";
                }
            }
            else
            {
                if (Item is WeitereEntwicklungItemViewModel) 
                    ResourceKey = "ZielerreichungWeitereEntwicklungTemplate"; // ein wenig unsauber ...
                else
                    ResourceKey = "ZielerreichungTemplate";
            }

            // Alle VermittlungResourcekeys durchsuchen nach dem richtigen und dessen key zurückgeben
            var Key = Dictionary.Keys.OfType<VermittlungResourceKey>().Where(x => x.ResourceKeyToString() == ResourceKey).SingleOrDefault();
            // Typed keys win over plain string keys; SingleOrDefault throws if two of them render
            // the same string.
            if (Key != null && Dictionary.Contains(Key))
            {
                return Dictionary[Key] as DataTemplate;
            }

            // oder Enumerationswert
            if (Dictionary.Contains(ResourceKey))
            {
                // A resource that is not a DataTemplate yields null here.
                return Dictionary[ResourceKey] as DataTemplate;
            }

            // From the specific dictionary this sends SelectTemplate on to the general one.
            return null;
        }
    }
}
