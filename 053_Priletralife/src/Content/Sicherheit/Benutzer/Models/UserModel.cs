/*
 * Holds a person's name, user entity and optional client data for display, and validates user
 * names entered in WPF bindings. UserModel is filled through its constructors or init setters, and
 * it derives UserId and a formatted client label from what was set. UsernameValidationRule rejects
 * non-string and empty input, then checks the name by turning it into a mail address with a fixed
 * domain.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Globalization;
using System.Windows.Controls;
using Raldero.Infrastructure.Extensions;
using Priletra.life.fixups.Utilities;

namespace Priletra.life.Content.Sicherheit.Benutzer.Models;

public class UserModel
{
    public UserModel()
    {
    }

    public UserModel(int personId, NameType name, User user)
    {
        PersonId = personId;
        Name = name;
        User = user;
    }
    public UserModel(int personId, NameType name, User user, Mandanten mandant)
    {
        PersonId = personId;
        Name = name;
        User = user;
        MandantId = mandant.ID;
        MandantAnzeigename = mandant.Anzeigename;
    }

    public int PersonId { get; init; }
    public NameType Name { get; init; }
    /// <summary>
    /// Yields 0 when no User is set, so a missing user and a user with ID 0 look the same here.
    /// </summary>
    public int UserId => User?.ID ?? 0;
    public User User { get; init; }
    public int? MandantId { get; init; }
    /// <summary>
    /// The getter is private, so the raw display name is read only through MandantName.
    /// </summary>
    public string? MandantAnzeigename { private get; init; }
    /// <summary>
    /// Pads the ID to four digits: ID 7 with display name "Nord" gives "#0007: Nord"; a null ID
    /// formats as empty, giving "#: Nord".
    /// </summary>
    public string MandantName => $"#{MandantId:0000}: {MandantAnzeigename}";
    public DeBeVUsers DeBeVUser { get; set; }
}

public class UsernameValidationRule : ValidationRule
{
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        var benutzerName = value as string;

        // A null value or any non-string value skips these checks and falls to the "Ungültiger
        // Wert" branch.
        if (benutzerName is not null)
        {
            // Because the value is known to be non-null here, this catches only the empty string.
            if (string.IsNullOrEmpty(benutzerName))
                return new ValidationResult(false, "Diese Angabe ist zwingend erforderlich!");

            // Reuses the mail-address check on the name as the part before the "@", so the rules
            // for that part decide which characters a user name may contain.
            if (!$"{benutzerName}@mailhost.example".IsValidMailAddress())
                return new ValidationResult(false, "Der Benutzername enthält unzulässige Zeichen. Verwenden Sie nur Buchstaben, Zahlen und/oder folgende Sonderzeichen: .!#$%&*+-=?_|. Jedoch darf das letzte Zeichen nur ein Buchstabe oder eine Zahl sein.");
        }
        else
        {
            return new ValidationResult(false, "Ungültiger Wert");
        }

        return ValidationResult.ValidResult;
    }
}
