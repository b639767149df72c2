using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;
using static BackEnd.Tests.Part053.PageLoadsAdministrationTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The participant and case lists (TnFilterListe): the filter panel stores the chosen filter as a number
/// (TeilnehmerFilter: 1 my participants, 2 all, 3 location/order, 4 occupation, 5 legal framework,
/// 6 migration, 7 rehabilitation, 100 deleted); the list casts it to the person type's filter kind and its
/// query switches on the panel's names of the kinds. The list itself stands on a view model that needs
/// WindowsBase, so its query runs on a list of the same base that is never constructed.
/// </summary>
public class TnFilterListeTests
{
    [Theory]
    [InlineData(1, FilterModeTn.MeineTeilnehmer_01, FilterModeFl.MeineFälle_01)]
    [InlineData(2, FilterModeTn.Alle_02, FilterModeFl.Alle_02)]
    [InlineData(3, FilterModeTn.MeineMassnahmen_03, FilterModeFl.MeineMassnahmen_03)]
    [InlineData(4, FilterModeTn.NachAusbildungsberuf_04, null)]
    [InlineData(5, FilterModeTn.NachRechtskreis_05, null)]
    [InlineData(6, FilterModeTn.NachMigrationshintergrund_06, null)]
    [InlineData(7, FilterModeTn.NachReha_07, null)]
    [InlineData(100, FilterModeTn.Abwesend_100, FilterModeFl.Abwesend_100)]
    public void A_stored_filter_number_is_the_filter_kind_the_list_query_switches_on(int Stored, FilterModeTn Tn, FilterModeFl? Fall)
    {
        var participants = new TnFilterListe.FilterSettings { FilterMode = (FilterModeTn)Stored };
        var cases = new TnFilterListe.FilterSettings { FilterMode = (FilterModeFl)Stored };

        Assert.Equal((PersonenFilterMode.Teilnehmer, (object)Tn), (participants.Modus, participants.FilterMode));
        Assert.Equal(PersonenFilterMode.Fälle, cases.Modus);
        if (Fall != null)
            Assert.Equal(Fall, cases.FilterMode as FilterModeFl?);
    }

    /// <summary>The list's query over the members of client 1; the program's list reads the client from MainModule.</summary>
    private sealed class Mitgliederliste : TnFilterListeBase<Mitgliederliste>
    {
        protected override QlDataContext NewDb() => null;
        protected override int UserId => 0;
        protected override bool UserIsClientAdmin => false;
        protected override bool UserIsGlobalAdmin => false;
        protected override Mandanten GetActMandant => new() { ID = 1 };
        protected override bool MandantDbSettingsEnableSecurity => false;
        protected override bool MandantDbSettingsUseGroupResponsibilities => false;

        public int[] IDs(QlDataContext db, FilterModeMG Mode)
        {
            var settings = new FilterSettings { FilterMode = Mode };
            var query = (Tuple<IQueryable<TnFilterListInternObject>, IQueryable<Teilnahmeverlauf>>)typeof(TnFilterListeBase<Mitgliederliste>)
                .GetMethod("BuildQueryDo", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(this, [db, settings.Filterstatus, settings, false, false, null])!;
            return query.Item1.Select(x => x.ID).ToArray();
        }
    }

    [Fact]
    public void A_membership_type_filter_with_both_statuses_keeps_the_members_of_that_type_active_or_not()
    {
        using var connection = Database(db =>
        {
            void Mitglied(int ID, int Art, bool Aktiv)
            {
                var person = new Mitglieder { ID = ID, MandantID = 1, Name = new NameType { Nachname = "M" + ID } };
                db.AddRange(person, new Mitgliedschaften { MitgliedPerson = person, MandantKontaktID = 1, Mitgliedschaftsart = Art, IstAktiv = Aktiv, Zeitraum = new ZeitraumType() });
            }
            Mitglied(11, (int)Mitgliedschaftsarten.Pate, false);
            Mitglied(12, (int)Mitgliedschaftsarten.MitStA, true);
        });
        using var db = Db(connection);
        var liste = (Mitgliederliste)RuntimeHelpers.GetUninitializedObject(typeof(Mitgliederliste));

        Assert.Equal([11], liste.IDs(db, FilterModeMG.TL_PATE_STATUS_MG));
    }
}
