/*
 * Holds one person's line in a change protocol: an ID, a name and the participation entries listed
 * beneath it.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Managers.Data;


public class PersonProtocolEntryModel
{
    public PersonProtocolEntryModel()
    {
    }

    public PersonProtocolEntryModel(int PersonID, Priletra.life.data.ValueTypeClasses.NameType Name)
    {
        PersonIdentifier = PersonID;
        this.Name = Name;
    }

    public PersonProtocolEntryModel(int PersonID, Priletra.life.data.ValueTypeClasses.NameType Name, System.Collections.Generic.IEnumerable<TnProtocolEntryModel> Teilnahmeverläufe)
        : this(PersonID, Name)
    {
        this.Teilnahmeverläufe = Teilnahmeverläufe;
    }

    public int PersonIdentifier { get; set; }
    public Priletra.life.data.ValueTypeClasses.NameType Name { get; set; }

    /// <summary>
    /// The null-forgiving initializer still leaves this null; only the three-argument constructor
    /// or the setter fills it.
    /// </summary>
    public System.Collections.Generic.IEnumerable<TnProtocolEntryModel> Teilnahmeverläufe { get; set; } = null!;

    /// <summary>
    /// Yields false both when no list was assigned and when it is empty.
    /// </summary>
    public bool HasTeilnahmeverläufe => this.Teilnahmeverläufe?.Any() ?? false;
}
