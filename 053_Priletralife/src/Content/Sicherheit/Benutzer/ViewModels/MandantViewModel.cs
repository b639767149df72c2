namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels;

/// <summary>
/// Einfaches ViewModel für Mandanten Auswahlliste
/// </summary>
class MandantViewModel
{
    /// <summary>
    /// Plain class without change notification; edits to Id or Name after construction do not
    /// update a bound list.
    /// </summary>
    public MandantViewModel(int id, string name)
    {
        this.Id = id;
        this.Name = name;
    }

    public int Id { get; set; }

    public string Name { get; set; }
}
