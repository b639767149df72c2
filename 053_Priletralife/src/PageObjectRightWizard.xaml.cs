/*
 * Runs the page-by-page navigation of a wizard that picks a client (Mandant), group,
 * responsibility and measure type before editing page rights. The wizard calls these handlers with
 * OnSelecting when a page change is requested, where a handler may redirect through
 * NewSelectedPage or set Cancel, and again with OnSelected once a page is shown. Choices are
 * written into the shared Data object and announced with Data.Changed("Settings"), and several
 * pages clear their own ID on OnSelected so an earlier pick does not linger. The group and
 * responsibility counts are computed when the client is settled, and the Selecting handlers use
 * them to skip a page, hide its list or show it.
 */
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;

namespace Priletra.life;

public partial class ChangePageRightsWizard : ThemedWindow
{
    /// <summary>
    /// Leaving the client page: the Mandant branch fills the group and responsibility sources for
    /// the chosen client, the other branch fills them for client-independent data, and both then
    /// redirect to MandantNextPage.
    /// </summary>
    void MandantUnSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            if (e.NewSelectedPage == Mandant)
            {
                // Must yield a value, because the filters below read MandantenID.Value and would
                // throw InvalidOperationException on null.
                Data.MandantenID = MainModule.GetIdFromAnonymousType(MandantLB.SelectedItem);
                Data.Changed("Settings");

                // Keeps groups with no client restriction or one that lists this client, then
                // merges entries sharing InternID and GruppenArt. For example, two rows with
                // InternID 3 and the same art become one entry whose GruppenList holds both.
                var gruppen = Gruppen
                    .Where(z => !z.MandantIDs.Any() || z.MandantIDs.Contains(Data.MandantenID.Value))
                    .GroupBy(z => new {z.InternID, z.GruppenArt})
                    .Select(Gruppen => new {GruppenArt = Gruppen.Key.GruppenArt, GruppenList = Gruppen})
                    .ToArray();

                var zuständigkeiten = Zuständigkeiten
                    .Where(z => !z.MandantIDs.Any() || z.MandantIDs.Contains(Data.MandantenID.Value))
                    .OrderBy(z => z.Bezeichnung)
                    .ToList();

                // These counts drive the later Selecting handlers, so they must be set before the
                // group or responsibility pages are entered.
                GruppenCount = gruppen.Length;
                ZuständigkeitenCount = zuständigkeiten.Count;

                ((CollectionViewSource)FindResource("Gruppen")).Source = gruppen;
                ((CollectionViewSource)FindResource("Zuständigkeiten")).Source = zuständigkeiten;

                // Preselects the first group type, or clears the combo box when no group matched.
                GruppenArtCB.SelectedItem = gruppen.FirstOrDefault();
            }
            else
            {
                Data.MandantenID = null;
                Data.Changed("Settings");

                // Without a client, only groups free of any client restriction remain.
                var gruppen = Gruppen
                    .Where(z => !z.MandantIDs.Any())
                    .GroupBy(z => new {z.InternID, z.GruppenArt })
                    .Select(Gruppen => new {GruppenArt = Gruppen.Key.GruppenArt, GruppenList = Gruppen})
                    .ToArray();

                // Only internal responsibilities are offered, and FirstOrDefault keeps one per
                // InternID. For example, three rows with InternID 7 become a single entry.
                var zuständigkeiten = Zuständigkeiten
                        .Where(z => z.IstIntern)
                        .GroupBy(z => z.InternID)
                        .Select(zs => zs.FirstOrDefault())
                        .OrderBy(z => z.Bezeichnung)
                        .ToArray();

                GruppenCount = gruppen.Length;
                ZuständigkeitenCount = zuständigkeiten.Length;

                ((CollectionViewSource)FindResource("Gruppen")).Source = gruppen;
                ((CollectionViewSource)FindResource("Zuständigkeiten")).Source = zuständigkeiten;

                GruppenArtCB.SelectedItem = gruppen.FirstOrDefault();
            }
            // Both branches end here, so leaving the client page always lands on MandantNextPage.
            e.NewSelectedPage = MandantNextPage;
        }
        else if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelected) == WizardSelectedPageFlags.OnSelected)
            if (((RightsGuard)MainWindow.PageManager.RightManager).User.IsGlobalAdmin)
                Data.MandantenID = null;
    }
    void MandantSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            // A non-admin with exactly one client never sees the client list. The lists are built
            // from the MandantenID already in Data, which must hold a value, and the page is
            // skipped.
            if (!((RightsGuard)MainWindow.PageManager.RightManager).User.IsGlobalAdmin && MandantenCount == 1)
            {
                    var gruppen = Gruppen
                    .Where(z => !z.MandantIDs.Any() || z.MandantIDs.Contains(Data.MandantenID.Value))
                    .GroupBy(z => new {z.InternID, z.GruppenArt})
                    .Select(Gruppen => new {GruppenArt = Gruppen.Key.GruppenArt, GruppenList = Gruppen})
                    .ToList();

                    var zuständigkeiten = Zuständigkeiten
                    .Where(z => !z.MandantIDs.Any() || z.MandantIDs.Contains(Data.MandantenID.Value))
                    .OrderBy(z => z.Bezeichnung)
                    .ToList();


                GruppenCount = gruppen.Count;
                ZuständigkeitenCount = zuständigkeiten.Count;

                ((CollectionViewSource)FindResource("Zuständigkeiten")).Source = zuständigkeiten;

                ((CollectionViewSource)FindResource("Gruppen")).Source = gruppen;

                GruppenArtCB.SelectedItem = gruppen.FirstOrDefault();
                e.NewSelectedPage = MandantNextPage;
            }
        }
        else if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelected) == WizardSelectedPageFlags.OnSelected)
        {
            // Entering the client page resets every narrower choice, so a changed client cannot
            // keep a group, responsibility or measure type from another client.
            if (((RightsGuard)MainWindow.PageManager.RightManager).User.IsGlobalAdmin)
                Data.MandantenID = null;
            Data.GroupID = null;
            Data.ZuständigkeitID = null;
            Data.AuftragTypID = null;
            Data.Changed("Settings");
        }
    }
    /// <summary>
    /// Raises the rights notifications for any flag, unlike ConfigurationSelecting, which reacts
    /// only to OnSelecting.
    /// </summary>
    void Configuration_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        Data.Changed("PageRights");
        Data.Changed("PageCommandRights");
    }

    void GruppeUnSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {

        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            if (e.NewSelectedPage == Gruppe)
            {
                // Assumes GruppeLB has a selected item, because the cast and .ID would throw on
                // null.
                Data.GroupID = ((AuswahlClass)GruppeLB.SelectedItem).ID;
                Data.Changed("Settings");
                // After a group is chosen, navigation jumps straight to the configuration page.
                e.NewSelectedPage = Configuration;
            }
            else
            {
                Data.GroupID = null;
                Data.Changed("Settings");
            }
        }
    }
    void GruppeSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            // With no groups for the current scope, the group page is skipped and the group ID is
            // stored as null.
            if (GruppenCount == 0)
            {
                Data.GroupID = null;
                Data.Changed("Settings");
                e.NewSelectedPage = Configuration;
            }
            else
                GruppeLB.Visibility = Visibility.Visible;
        }
        else if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelected) == WizardSelectedPageFlags.OnSelected)
        {
            Data.GroupID = null;
            Data.Changed("Settings");
        }
    }

    void MaßnahmetypUnSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            // Stores the listed measure type only when the target is this page, and clears it
            // otherwise.
            if (e.NewSelectedPage == Maßnahmetyp)
                Data.AuftragTypID = MainModule.GetIdFromAnonymousType(MaßnahmetypLB.SelectedItem);
            else
                Data.AuftragTypID = null;
            Data.Changed("Settings");
            // Person-scoped rights skip the group page and continue to configuration, while other
            // rights go on to the group choice.
            if (Data.PersonID.HasValue)
                e.NewSelectedPage = Configuration;
            else
                e.NewSelectedPage = Gruppe;
        }
    }
    void MaßnahmetypSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            // With zero types the page is skipped as if none were chosen, with one type the list
            // is hidden, and with more it is shown.
            if (AuftragstypenCount == 0)
            {
                Data.AuftragTypID = null;
                Data.Changed("Settings");
                if (Data.PersonID.HasValue)
                    e.NewSelectedPage = Configuration;
                else
                    e.NewSelectedPage = Gruppe;
            }
            else if (AuftragstypenCount == 1)
                MaßnahmetypLB.Visibility = Visibility.Collapsed;
            else
                MaßnahmetypLB.Visibility = Visibility.Visible;
        }
        else if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelected) == WizardSelectedPageFlags.OnSelected)
        {
            Data.AuftragTypID = null;
            Data.Changed("Settings");
        }
    }

    void ZuständigkeitUnSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            // Without a client the responsibility is stored by InternID, matching the list
            // deduplicated by InternID, and with a client it is stored by ID.
            if (!Data.MandantenID.HasValue)
                Data.ZuständigkeitID = ((AuswahlClass)ZuständigkeitLB.SelectedItem).InternID;
            else
                Data.ZuständigkeitID = ((AuswahlClass)ZuständigkeitLB.SelectedItem).ID;
            Data.Changed("Settings");
        }
    }
    void ZuständigkeitSelecting(object sender, WizardSelectedPageChangeEventArgs e)
     {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            // With no responsibility to choose, navigation onto this page is cancelled and the
            // wizard stays where it is.
            if (ZuständigkeitenCount == 0)
                e.Cancel = true;
            else if (ZuständigkeitenCount == 1)
            {
                // A single responsibility is taken automatically from the list's selected item,
                // and the wizard moves straight on to the measure type page.
                if (!Data.MandantenID.HasValue)
                    Data.ZuständigkeitID = ((AuswahlClass)ZuständigkeitLB.SelectedItem).InternID;
                else
                    Data.ZuständigkeitID = ((AuswahlClass)ZuständigkeitLB.SelectedItem).ID;
                Data.Changed("Settings");
                e.NewSelectedPage = Maßnahmetyp;
            }
        }
        else if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelected) == WizardSelectedPageFlags.OnSelected)
        {
            Data.ZuständigkeitID = null;
            Data.Changed("Settings");
        }
    }

    void ZuständigkeitPersonUnSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            // The person variant records its choice only when moving on to Maßnahmetyp, and any
            // other target clears it.
            if (e.NewSelectedPage == Maßnahmetyp)
            {
                if (!Data.MandantenID.HasValue)
                    Data.ZuständigkeitID = ((AuswahlClass)ZuständigkeitPersonLB.SelectedItem)
                    .InternID;
                else
                    Data.ZuständigkeitID = ((AuswahlClass)ZuständigkeitPersonLB.SelectedItem).ID;
            }
            else
                Data.ZuständigkeitID = null;
            Data.Changed("Settings");
        }
    }
    void ZuständigkeitPersonSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            // With no responsibilities the person path skips directly to configuration.
            if (ZuständigkeitenCount == 0)
            {
                Data.ZuständigkeitID = null;
                Data.Changed("Settings");
                e.NewSelectedPage = Configuration;
            }
            else if (ZuständigkeitenCount == 1)
                ZuständigkeitPersonLB.Visibility = Visibility.Collapsed;
            else
                ZuständigkeitPersonLB.Visibility = Visibility.Visible;
        }
        else if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelected) == WizardSelectedPageFlags.OnSelected)
        {
            Data.ZuständigkeitID = null;
            Data.Changed("Settings");
        }
    }
    void ConfigurationSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            Data.Changed("PageRights");
            Data.Changed("PageCommandRights");
        }
    }

    void OverviewSelecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardSelectedPageFlags.OnSelecting) == WizardSelectedPageFlags.OnSelecting)
        {
            // The rights tree is rebuilt only when Data reports changed rights.
            if (Data.RightsChanged)
                Data.Changed("PageRightsTree");
        }
    }

    /// <summary>
    /// Preselects the list entry whose ID equals IdentityManager.ClientId, but only while the list
    /// has no selection or still sits on its first entry, so a user's own pick is kept.
    /// </summary>
    private void SelectMandant()
    {
        var Mandant = (IEnumerable<object>)((CollectionViewSource)FindResource("Mandanten")).Source;
        if (Mandant != null)
        {
            if (Mandant.Any())
            {
                if (MandantLB.SelectedItem == null || MandantLB.SelectedItem == Mandant.First())
                    Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                    {
                        // If no entry matches the client ID, FirstOrDefault returns null and the
                        // selection is cleared.
                        MandantLB.SelectedItem = Mandant.FirstOrDefault(m => MainModule.GetIdFromAnonymousType(m) == IdentityManager.ClientId);
                        // Scrolling is queued at ContextIdle so it runs after the new selection
                        // has been laid out.
                        Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                        {
                            MandantLB.ScrollIntoView(MandantLB.SelectedItem);
                        }));
                    }));
            }
        }
    }
}
