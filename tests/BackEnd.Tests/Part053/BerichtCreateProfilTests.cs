using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Xunit;
using static BackEnd.Tests.Part053.PageLoadsAdministrationTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The report page's profile edit (BerichtCreatePage: EditProfilCommand puts the profile its load tracked in the page's
/// context into the edit content; OK saves the context, Abbrechen rejects the profile's changes) on the SQLite
/// replacement of 050. The page needs WPF, so its context's calls run alone.
/// </summary>
public class BerichtCreateProfilTests
{
    [Fact]
    public void Cancelled_profile_edit_restores_the_stored_names_and_a_later_ok_saves_only_what_was_confirmed()
    {
        using var connection = Database(db => db.Add(new Berichtsprofile { Bezeichnung = "Verlauf", Berichtsbezeichnung = "Verlaufsbericht", TechDaten = new() }));
        using (var db = Db(connection))
        {
            var profil = db.Berichtsprofile.Single();
            profil.Bezeichnung = "Abschluss";
            db.RejectChanges(profil);

            Assert.Equal("Verlauf", profil.Bezeichnung);
            Assert.Equal(EntityState.Unchanged, db.GetState(profil));

            profil.Berichtsbezeichnung = "Abschlussbericht";
            db.SaveChanges();
        }
        using var check = Db(connection);
        Assert.Equal(("Verlauf", "Abschlussbericht"), check.Berichtsprofile.AsNoTracking().Select(x => new { x.Bezeichnung, x.Berichtsbezeichnung }).AsEnumerable().Select(x => (x.Bezeichnung, x.Berichtsbezeichnung)).Single());
    }
}
