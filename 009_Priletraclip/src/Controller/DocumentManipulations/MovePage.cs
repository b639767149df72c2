/*
 * Moves one page of the PDF from OldIndex to NewIndex as an undoable step. Indexes are zero-based,
 * and the one-based Aspose page numbers are derived from them. CommitAsync inserts the page at the
 * target and deletes it from its old slot. RevertAsync applies the mirror-image steps. Between the
 * insert and the delete, link annotations, go-to actions and named destinations that pointed at
 * the old page are retargeted to the inserted page. The commited flag makes repeated commits or
 * reverts do nothing.
 */
using Aspose.Pdf;
using Aspose.Pdf.Annotations;
using Priletra.clip.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.clip.Controller.DocumentManipulations;

public record MovePage(int OldIndex, int NewIndex) : IDocumentManipulation
{
    /// <summary>
    /// Reports where the page currently sits: the target after a commit, the source otherwise.
    /// </summary>
    public int[] ManipulatedIndexes => new[] { commited ? NewIndex : OldIndex };

    private bool commited;

    private int NewPageIndex => NewIndex + 1;
    private int OldPageIndex => OldIndex + 1;

    public Task CommitAsync(IDocumentProcessor proc)
    {
        if (commited) return Task.CompletedTask;

        var doc = proc.InternalDocument;
        var page = doc.Pages[OldPageIndex];

        // Moving forward, the insert happens after the target so the later delete of the source
        // shifts it into place: Old 0, New 2 gives insert at page 4, then delete page 1, leaving
        // the page at page 3.
        if (OldPageIndex < NewPageIndex)
        {
            doc.Pages.Insert(NewPageIndex + 1, page);
            UpdateLinks(doc, page, doc.Pages[NewPageIndex + 1]);
            doc.Pages.Delete(OldPageIndex);
        }
        else
        {
            // Moving backward, the insert at the target pushes the source down by one, hence
            // deleting OldPageIndex + 1: Old 2, New 0 inserts at page 1 and deletes page 4.
            doc.Pages.Insert(NewPageIndex, page);
            UpdateLinks(doc, page, doc.Pages[NewPageIndex]);
            doc.Pages.Delete(OldPageIndex + 1);
        }

        commited = true;
        return Task.CompletedTask;
    }

    public Task RevertAsync(IDocumentProcessor proc)
    {
        if (!commited) return Task.CompletedTask;

        var doc = proc.InternalDocument;
        var page = doc.Pages[NewPageIndex];

        // Mirrors CommitAsync with the roles swapped: the page now at NewPageIndex goes back to
        // OldPageIndex, using the same +1 offset rules.
        if (OldPageIndex > NewPageIndex)
        {
            doc.Pages.Insert(OldPageIndex + 1, page);
            UpdateLinks(doc, page, doc.Pages[OldPageIndex + 1]);
            doc.Pages.Delete(NewPageIndex);
        }
        else
        {
            doc.Pages.Insert(OldPageIndex, page);
            UpdateLinks(doc, page, doc.Pages[OldPageIndex]);
            doc.Pages.Delete(NewPageIndex + 1);
        }

        commited = false;
        return Task.CompletedTask;
    }

    void UpdateLinks(Document doc, Page oldPage, Page newPage)
    {
        // Distinct keeps each annotation from being retargeted twice when it is reached through
        // more than one page.
        foreach (LinkAnnotation distinct in doc.Pages.SelectMany(x => x.Annotations).OfType<LinkAnnotation>().Distinct())
        {
            var destination = GetDestination(doc, distinct, out var updateAction);
            if (destination == null || destination.PageNumber != oldPage.Number)
                continue;

            updateAction.Invoke(newPage);
        }
    }

    /// <summary>
    /// Resolves a link to an explicit destination and returns, through updateAction, the way to
    /// rewrite whichever object held it. The link's own destination is checked first, then a
    /// GoToAction's destination; a named destination is looked up in the document. Null means the
    /// link has no explicit target and is skipped.
    /// </summary>
    ExplicitDestination? GetDestination(Document doc, LinkAnnotation link, out Action<Page> updateAction)
    {
        updateAction = x => UpdateLink(x, link);

        var destination = link.Destination;
        if (destination == null)
        {
            var action = link.Action;
            if (action is GoToAction goToAction)
            {
                destination = goToAction.Destination;
                updateAction = x => UpdateAction(x, goToAction);
            }
        }

        if (destination is NamedDestination nd)
        {
            destination = doc.NamedDestinations[nd.Name];
            updateAction = x => UpdateNamed(x, doc, nd.Name);
        }

        return destination as ExplicitDestination;
    }

    /// <summary>
    /// Every rewritten target becomes an XYZ destination on the new page.
    /// </summary>
    void UpdateLink(Page newPage, LinkAnnotation link) => link.Destination = ExplicitDestination.CreateDestination(newPage, ExplicitDestinationType.XYZ);
    void UpdateNamed(Page newPage, Document doc, string name)
    {
        // The entry is removed and added again under the same name, which replaces its target
        // while other links using that name keep working.
        doc.NamedDestinations.Remove(name);
        doc.NamedDestinations.Add(name, ExplicitDestination.CreateDestination(newPage, ExplicitDestinationType.XYZ));
    }
    void UpdateAction(Page newPage, GoToAction action) => action.Destination = ExplicitDestination.CreateDestination(newPage, ExplicitDestinationType.XYZ);

}
