/*
 * Defines the view model for recording Leistungen over a TimeInterval. It loads data either
 * synchronously or asynchronously and builds item and edit view models. It derives
 * LeistungParameters from persons and optional project, leistungserbringer and Tn person ids.
 */
using System.ComponentModel.DataAnnotations;
using DevExpress.XtraScheduler;
using Raldero.Components.EntityCrud;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Doku.ViewModels;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public interface ILeistungenViewModel
{
    string PageTitle { get; }
    string HelpUrl { get; }
    TimeInterval Period { get; set; }
    void LoadData(LoadEventMessage data);
    Task LoadDataAsync(LoadEventMessage data);
    bool CheckLoadPrerequisites();
    void EnsureOrderType();
    LeistungEditBaseViewModel CreateNewEditViewModel(LeistungBaseViewModel item, object? param);
    LeistungBaseViewModel CreateNewLeistungViewModel(Teilnahmeverlauf Tn, Raldero.Types.Enums.Leistungsart Type, LeistungParameters Parameter, Leistungen? TemplateItem = null);
    /// <summary>
    /// The result is nullable, so callers must handle an entity for which no view model is
    /// returned.
    /// </summary>
    LeistungBaseViewModel? GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter);
    IEnumerable<LeistungBaseViewModel> GetItems();
    LeistungParameters GetLeistungVmParameters(PersonenBase[] persons, int? projectId, int? leistungserbringerId, int? tnPersonId);
    LeistungParameters DefaultVmParameters { get; }
}
