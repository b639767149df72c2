/*
 * Edit model for an Lbr group entry that reuses the person edit model unchanged.
 */
using System.Collections.ObjectModel;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class LbrLeistungGroupEditViewModel(LbrLeistungGroupViewModel Item, ObservableCollection<LbrLeistungGroupViewModel> Gruppen)
                        : LbrLeistungPersonEditViewModel(Item, Gruppen);
