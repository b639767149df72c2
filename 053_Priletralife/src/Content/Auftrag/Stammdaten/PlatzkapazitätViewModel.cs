/*
 * Kontingent view model created directly from an entity and adding nothing to the base, which
 * reads the item with the default UeFaktor of 45 and no preloaded product.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid.Native;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Windows;
using DevExpress.Spreadsheet.Charts;
using DevExpress.Xpf.Scheduling;
using Priletra.life.Services.Plan;
using Raldero.Types.Enums;
using DevExpress.Xpf.Gauges.Linear.Native;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public class PlatzkapazitätViewModel(Kontingente item) : KontingentViewModelBase(item)
{
}
