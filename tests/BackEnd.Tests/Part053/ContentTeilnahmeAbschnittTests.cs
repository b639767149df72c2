using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life.Content.Personen.Teilnahme.ViewModels;
using Priletra.life.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// A participation's stage (Teilnahme, Abschnitt bearbeiten): TeilnahmeAbschnittEditViewModel
/// (whose constructor needs WPF, so it is made with its MVVM base's constructor) reads the stage
/// and writes the edited values back into it when the dialog is confirmed.
/// </summary>
public class ContentTeilnahmeAbschnittTests
{
    [Fact]
    public void A_stage_without_a_name_is_saved_without_a_name()
    {
        var stufe = new TeilnahmeverlaufsStufen { Status = (int)Teilnahmestatus.Wartet, Bemerkungen = "", Eigenschaften = "", GeplanterZeitraum = new ZeitraumType(), RealerZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() };
        var abschnitt = (TeilnahmeAbschnittEditViewModel)RuntimeHelpers.GetUninitializedObject(typeof(TeilnahmeAbschnittEditViewModel));
        typeof(DevExpress.Mvvm.ViewModelBase).GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)!.Invoke(abschnitt, null);
        abschnitt.ReadValues(stufe);

        abschnitt.WriteValues(stufe);

        Assert.Null(stufe.GrundKeineStufe);
    }

    // An approved participation whose last stage has not begun yet takes its end from the order
    // (TeilnahmeManager.GenerateTnZeitraum), while that stage keeps an open real period.
    [Fact]
    public void A_stage_that_has_not_begun_gets_no_real_end_from_the_order()
    {
        var stufe = new TeilnahmeverlaufsStufen { Status = (int)Teilnahmestatus.Wartet, Bemerkungen = "", Eigenschaften = "", GrundKeineStufe = "Teilnahme", GeplanterZeitraum = new ZeitraumType(new DateTime(2026, 3, 2), null), RealerZeitraum = new ZeitraumType(), TechDaten = new TechDatenType() };
        var teilnahme = new Teilnahmeverlauf { ID = 11, TeilnehmerID = 5, AuftragID = 3, Status = (int)Teilnahmestatus.Bewilligt, Zeitraum = new ZeitraumType(), FoerderZeitraum = new ZeitraumType(),
            Auftrag = new Auftraege { ID = 3, Zeitraum = new ZeitraumType(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)) }, Qualifizierungsstufen = { stufe } };

        // stages and order are in memory, so no database is read
        TeilnahmeManager.GenerateTnZeitraum(teilnahme, null!);

        Assert.Equal(((DateTime?)null, (DateTime?)null), (stufe.RealerZeitraum.Von, stufe.RealerZeitraum.Bis));
        Assert.Equal(((DateTime?)new DateTime(2026, 3, 2), (DateTime?)new DateTime(2026, 12, 31)), (teilnahme.Zeitraum.Von, teilnahme.Zeitraum.Bis));
    }
}
