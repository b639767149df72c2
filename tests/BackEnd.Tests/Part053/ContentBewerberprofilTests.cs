using System.Collections.ObjectModel;
using System.Reflection;
using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Bewerberprofil.Editing;
using Priletra.life.Content.Bewerberprofil.Models.Printing;
using Priletra.life.Content.Bewerberprofil.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The applicant profile of a participation with its skills (hard skills: knowledge with its
/// level; soft skills: sub-competence with its group), stored on the SQLite replacement of 050 and
/// read back into the profile's print model.
/// </summary>
[Collection("connect.core statics")]
public class ContentBewerberprofilTests
{
    private const int Tv = 7;

    [Fact]
    public void The_profile_of_a_participation_lists_its_skills()
    {
        // one participation only: its foreign keys to the participation's other tables stay unchecked
        using var connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        connection.Open();
        using (var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "TST" })
        {
            db.Database.EnsureCreated();
            db.Add(new Teilnehmerprofil
            {
                TeilnahmeverlaufID = Tv, Bildungsabschluss = "Realschulabschluss", Fuehrerschein = true, Entfernung = 30,
                Hardskills = [new TeilnehmerprofilKenntnisse { Bezeichnung = "Gabelstapler", Auspraegung = "- Schein vorhanden" },
                              new TeilnehmerprofilKenntnisse { Bezeichnung = "MS Office", Auspraegung = "- Word\n- Excel" }],
                Softskills = [new TeilnehmerprofilEigenschaften { Teilkompetenz = "Teamfähigkeit", Gruppe = 2 }],
            });
            db.SaveChanges();
        }

        using var read = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var profil = read.Teilnehmerprofil.Include(x => x.Hardskills).Include(x => x.Softskills).Single(x => x.TeilnahmeverlaufID == Tv);
        var print = new TeilnehmerprofilPrintModel(profil, [], [], profil.Softskills, profil.Hardskills, null);

        Assert.Equal(("Realschulabschluss", true, (int?)30), (print.Bildungsabschluss, print.Fuehrerschein, print.Entfernung));
        Assert.Equal([("Gabelstapler", "- Schein vorhanden"), ("MS Office", "- Word\n- Excel")],
            print.Kenntnisse.Select(x => (x.Bezeichnung, x.Auspraegung)).OrderBy(x => x.Bezeichnung));
        Assert.Equal(("Teamfähigkeit", 2), print.Eigenschaften.Select(x => (x.Teilkompetenz, x.Gruppe)).Single());
    }

    [Fact]
    public void The_add_skill_dialog_of_the_social_group_offers_the_social_skills()
    {
        // the dialog's view model needs the desktop runtime: it is made with its MVVM base's constructor
        var dialog = FinanzenReisekostenTests.ViewModel<AddSkillEditViewModel>();

        typeof(AddSkillEditViewModel).GetMethod("SetAvailableKompetenzen", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(dialog, [KompetenzGruppen.Sozialkompetenz, new ObservableCollection<EigenschaftViewModel>()]);

        Assert.Equal(["Einfuehlungsvermoegen", "Fuehrungsfaehigkeit", "Kommunikationsfaehigkeit", "Kundenorientierung", "Teamfaehigkeit"], dialog.AvailableKompetenzen.Select(x => x.Value));
    }
}
