/*
 * Exposes the logged-in user's master data as the root token "Benutzer". The user id arrives
 * through either the second constructor or LoadData. LoadData first runs the person loading of
 * PersonenTokenBase and then reads the User row into the Benutzer field. Until that happens, every
 * text token here wraps null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.Resources.Library21042015;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Extension;
using Raldero.Types.Helper;
namespace Raldero.Tokens.TokenModel;

using Microsoft.EntityFrameworkCore;

/// <summary>
///     Token-Klasse für Benutzerdaten
/// </summary>
[DataType("Benutzerstammdaten")]
[Description("Enthält die Stammdaten des aktuell angemeldeten Benutzers.")]
public class BenutzerToken : PersonenTokenBase
    {
        private User Benutzer;
        [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Benutzer;

        public BenutzerToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        public BenutzerToken(Tokenizer tokenizer, int UserId) : base(tokenizer)
            => PrimaryKey = UserId;

        [DontShowInReport]
        public override string PrimaryTokenname => "Benutzer";

        [DontShowInReport] public override string[] AliasTokennames => new string [0];

        [DontShowInReport] public override bool IsRootToken => true;

        [Description("Der Benutzername, wie z.B. mustermann.")]
        public TextToken Anmeldename        => new TextToken(Benutzer?.Username);

        [Description("Die global eindeutige Identifikationsnummer des Benutzers.")]
        public TextToken ExterneId       => new TextToken(Benutzer?.ExternalUserID?.ToString());

        /// <summary>
        /// Kürzel is null-checked, so a user with no Kürzel renders as null here.
        /// </summary>
        [Description("Das Kürzel des Benutzers.")]
        public TextToken Kürzel        => new TextToken(Benutzer?.Kürzel?.ToUpper());

        public override async Task LoadData(object PrimaryKey)
        {
            await base.LoadData(PrimaryKey);

            await using var db = Tokenizer.NewDataContext();

            // SingleAsync throws when no user, or more than one, has this ID, and the cast
            // requires PrimaryKey to hold a boxed int. AsNoTracking is enough because the entity
            // is only read, and the context is disposed when the method returns.
            Benutzer = await db.User.AsNoTracking().SingleAsync(x => x.ID == (int)PrimaryKey);

        }
    }
