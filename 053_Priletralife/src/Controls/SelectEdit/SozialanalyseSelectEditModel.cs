/*
 * A selectable social-analysis profile with an id and a name, displayed as the name or as empty
 * text.
 */
using Raldero.Components.Editors;

namespace Priletra.life.Controls.SelectEdit;

public class SozialanalyseSelectEditModel : SelectEditBaseModel
{
    public long Id { get; set; }
    public string Bezeichnung { get; set; }

    public override string ToString() => Bezeichnung ?? "";
}
