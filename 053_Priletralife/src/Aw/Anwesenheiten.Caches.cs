using Priletra.life.Enumerations;

namespace Priletra.life.Aw;

// The two members of Anwesenheiten that Anwesenheiten.AbwesendeTn.cs held for the other parts; that file
// (remote time-tracking loader) is left out of the build, its client types exist nowhere.
public static partial class Anwesenheiten
{
    private static readonly AnwesendEmawSchluessel[] EmawAwKeys =
    [
        AnwesendEmawSchluessel.Anwesenheit,
        AnwesendEmawSchluessel.AnwesenheitOnline,
        AnwesendEmawSchluessel.AnwesenheitPraesenz,
        AnwesendEmawSchluessel.keinTermin
    ];

    private static readonly Dictionary<int, IEnumerable<AwVorlage>> VorlageCache = [];
}
