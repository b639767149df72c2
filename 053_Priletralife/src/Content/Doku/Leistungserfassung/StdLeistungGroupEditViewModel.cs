/*
 * Edit model for a Std group entry that reuses the person edit model as is.
 */
using System.Collections.ObjectModel;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class StdLeistungGroupEditViewModel(StdLeistungGroupViewModel Item, ObservableCollection<StdLeistungGroupViewModel> Gruppen)
                           : StdLeistungPersonEditViewModel(Item, Gruppen);
