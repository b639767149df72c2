/*
 * Base for the education token: loads the participant's single Schuldaten row by participant ID,
 * without change tracking, into Data for subclasses to read.
 */
#region

using System.Linq;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Raldero.Tokens.Attributes;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

#endregion

namespace Raldero.Tokens.TokenModel;

[DataType("Schuldaten")]
public abstract class SchuldatenBaseToken : TokenBase
{
    internal Priletra.life.data.EntityClasses.Schuldaten Data;

    [DontShowInReport] public override bool SupportsLoadData => true;

    [DontShowInReport] public override bool IsRootToken => false;

    public override async Task LoadData(object PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;
        await using var db = Tokenizer.NewDataContext();
        // SingleOrDefaultAsync yields null when the participant has no row and throws if more than
        // one row matches.
        Data = await db.Schuldaten.AsNoTracking().SingleOrDefaultAsync(x => x.TeilnehmerID == PrimaryKeyInt);
    }

    [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

    protected SchuldatenBaseToken(Tokenizer Tokenizer) : base(Tokenizer) { }
}
