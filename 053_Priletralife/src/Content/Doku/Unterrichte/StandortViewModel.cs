/*
 * Plain pair of a location id and its label; the empty constructor leaves Id 0 and Bezeichnung
 * null.
 */
namespace Priletra.life.Content.Doku.Unterrichte;

public class StandortViewModel
{
    public StandortViewModel(int id, string bezeichnung)
    {
        Id = id;
        Bezeichnung = bezeichnung;
    }

    public StandortViewModel()
    {
        
    }
    
    public int Id { get; set; }
    public string Bezeichnung { get; set; }
}
