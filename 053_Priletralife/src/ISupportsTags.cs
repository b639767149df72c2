/*
 * Extends the tag list contract with the object's own tag links and a settable callback for
 * updating tags, so implementers also expose AvailableTags.
 */
using System;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
namespace Priletra.life
{
    public interface ISupportsTags : ISupportsTagsList
  {
    IList<EntryBaseCategoryLinks> TagLinks { get; set; }

    Action UpdateTagsAction { get; set; }
  }
}
