/*
 * Wraps a Kontingente entity for editing with a caller-chosen UE factor and an optional preloaded
 * product, and converts the stored Anzahl into the unit named by AnzahlEinheit. The constructor
 * chains to the base's parameterless constructor, which reads nothing. It then stores the factor
 * and product before ReadValues copies the entity's fields, so the UE values and the product-based
 * group texts are already right when the read finishes. UpdateDisplayValues adds the derived
 * quantity properties to the notifications the base raises, and GetConvertedQuantity returns one
 * of those derived values.
 */
#nullable enable
#pragma warning disable IDE1006
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Priletra.life;
using System.Windows.Threading;
using System.Xaml;
using Raldero.Types.Enums;
using Priletra.life.Shared;
using DevExpress.Xpf.Data;
using Priletra.life.Cosmos.SpecialRequests;
using Priletra.life.AdoTables;
using Raldero.Components.UI.Dialogs;
using Priletra.life.Services;
using Priletra.life.Components.Dialogs;

using static Priletra.life.Content.Auftrag.Stammdaten.KontingentViewModel;
using DevExpress.Xpf.Core.RuntimeThemeKeys;
using DevExpress.Mvvm.ViewModel;
using Raldero.Types;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Services.Object;
using Priletra.life.Services.Ui;
using Priletra.life.data;
using Priletra.life.Content;
using System.Data.SqlTypes;
using Raldero.Components.MailMerge;
using Priletra.life.Mail;
using DevExpress.Data.Utils.GraphControls;
using System.IO.Packaging;
using Raldero.Components.UI;
using Raldero.Components.FileServices;
using Raldero.Components.Miscellaneous;
using Priletra.life.Content.Berater;
using DevExpress.Spreadsheet;
using Priletra.life.KSC;
using Priletra.life.Content.Spezial.StmViewModel;
using Raldero.Components.Window;
using Priletra.life.Content.Stammdaten.StandardSchulungVM;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Microsoft.OData;
using Raldero.Types;
using DevExpress.Xpf.Editors.Helpers;
using System.Runtime.CompilerServices;
using DevExpress.Data.Async;
using System.ComponentModel.DataAnnotations.Schema;
using DevExpress.Xpf.Grid.Native;
using Microsoft.Win32.SafeHandles;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors.Filtering;
using DevExpress.Data.Extensions;
using DevExpress.Xpf.PivotGrid;
using Priletra.life.SerienBrief;
using Priletra.life.SerienBrief.Klasses;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using Priletra.life.Services.PersonenRegNr;
using Priletra.life.Services.Plan;
using Priletra.life.Ui.PersonenRegNr;
using Priletra.life.Spezial.Statistik;
using DevExpress.It.Resources.Main;
using Priletra.life.Content.Auswertungen.Lehrgangs_und_Dozentenplanung.Plan.Rückmeldung;
using DevExpress.Xpf.Editors;
using Emaw.Core.Cosmos.CosmosLogging.CosmosDB;
using Emaw.Core.Cosmos.Model;
using Priletra.life.Content.Spezial;
using DevExpress.Spreadsheet.Charts;
using DevExpress.Xpf.Scheduling;
using Priletra.Navigator;
using Priletra.life.Loggin;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class KontingentViewModel : KontingentViewModelBase
    {
        /// <summary>
        /// UeFaktor must be set before ReadValues because KontingentUE divides by it. Storing
        /// produkt first matters when the entity has no loaded Produkt: setting ProduktId can then
        /// start LoadProduktAsync, which skips its query if the passed product's ID already
        /// matches. A factor of 0 makes every UE value 0.
        /// </summary>
        public KontingentViewModel(Kontingente Item, int UeFaktor, Priletra.life.data.EntityClasses.Produkte produkt = null)
        {
            this.UeFaktor = UeFaktor;
            Produkt = produkt;
            TechDaten = new();
            OriginalItem = Item;
            ReadValues(Item);
        }

        /// <summary>
        /// KontingentMinuten, KontingentStunden, KontingentUE and KontingentStundenKalk are
        /// computed from Anzahl, UeFaktor and State with no stored value, so views only refresh
        /// them when these names are raised. The base then raises the period, group and state
        /// names.
        /// </summary>
        public override void UpdateDisplayValues()
        {
            RaisePropertiesChanged(new string[] { nameof(KontingentMinuten), nameof(KontingentStunden), nameof(KontingentUE), nameof(KontingentStundenKalk) });
            base.UpdateDisplayValues();
        }

        /// <summary>
        /// Returns Anzahl in the unit selected by AnzahlEinheit. Example: Anzahl 5400 gives 90 for
        /// Minuten, 1.5 for Stunden and, with a factor of 45, 2 for UE. Any other unit value
        /// returns 0 rather than a converted figure.
        /// </summary>
        internal decimal GetConvertedQuantity()
        {
            switch (AnzahlEinheit)
            {
                case AufwandEinheiten.UE:
                    return KontingentUE;
                case AufwandEinheiten.Minuten:
                    return KontingentMinuten;
                case AufwandEinheiten.Stunden:
                    return KontingentStunden;
                default:
                    return 0;
            }
        }

    }
}
