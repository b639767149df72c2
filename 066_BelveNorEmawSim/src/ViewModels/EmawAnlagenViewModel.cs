/*
 * Bindable item holding a type, a readable label and a document id.
 */
using BelveNor.Mvvm;

namespace BelveNor.EmawSim.ViewModels;

public class EmawAnlagenViewModel : ViewModelBase
{
    public string Typ { get; set; }
    public string ReadableBezeichnung { get; set; }
    public int DokumentId;
}
