using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life.Content.Personen.Teilnahme.ViewModels;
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
}
