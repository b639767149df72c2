/*
 * Data holder for a plan template: id, name, description and section templates.
 */
namespace Priletra.life.Content.Ziele;

public class AblaufplanTemplate
{
    public int Id { get; set; }

    public string? Name { get; set; }

    public string? Description { get; set; }

    public List<AbschnittTemplate>? Abschnitte { get; set; }
}
