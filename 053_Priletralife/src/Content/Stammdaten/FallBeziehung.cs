/*
 * Groups a named set of relationship display rows by their relationship label and joins each
 * group's names into one readable string. GroupBeziehungen is rebuilt from Beziehungen on every
 * read and nothing is cached.
 */
using Priletra.life.Content.ViewModels.Items;
using System.Collections.Generic;
using System.Linq;
namespace Priletra.life.Content.Stammdaten;

public class FallBeziehung
{
    public string Name { get; set; }
    public IEnumerable<BeziehungDisplayData> Beziehungen { get; set; }

    public IEnumerable<GroupBeziehung> GroupBeziehungen
    {
        get
        {
            var result = new List<GroupBeziehung>();
            var groups = (from x in Beziehungen
                          group x.Name by x.Beziehung into g
                          select new { Names = g, Beziehung = g.Key }).ToArray();
            foreach (var j in groups)
            {
                var item = new GroupBeziehung { Beziehung = j.Beziehung };
                // A single name is used as it is.
                if (j.Names.Count() == 1)
                {
                    item.Namen = j.Names.First();
                }
                else
                {
                    // All names except the last are joined with ", ", then " und " and the last
                    // name follow, so Anna, Ben, Carl gives "Anna, Ben und Carl". If the joined
                    // head is shorter than two characters, only the last name is shown.
                    var rest = j.Names.ToList();
                    rest.Remove(rest.Last());
                    var z = string.Join(", ", rest);
                    item.Namen = (z.Length >= 2 ? z + " und " : "") + j.Names.Last();
                }
                result.Add(item);
            }
            return result;
        }
    }

    public record GroupBeziehung
    {
        public string Namen { get; set; }
        public string Beziehung { get; set; }
    }
}
