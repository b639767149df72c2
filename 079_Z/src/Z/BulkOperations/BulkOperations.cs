/*
 * Translates per-column option lists on the bulk operation into state on the column mappings held
 * in Context.PendingBatch36, matching entries by Name. The Apply and Mark methods set a flag on,
 * or add to a context collection, every mapping whose name is listed. The Resolve methods rebuild
 * a context collection from the non-key mappings minus the listed names. The Validate methods
 * check each listed name against PendingBatch36 and a second mapping source, throwing on the first
 * bad name, and then flag every mapping that was not listed; the Has methods report whether those
 * lists are non-null and non-empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace Z.BulkOperations
{
  public partial class BulkOperation : System.IDisposable
  {
    /// <summary>
    /// Every mapping whose Name equals a listed name gets IsVisible set, so a name that occurs
    /// twice in PendingBatch36 flags both entries, and a listed name with no match is silently
    /// ignored. A null names list throws NullReferenceException when the foreach starts.
    /// </summary>
    void ApplyCoalesceDestinationOnSynchronizeUpdate()
    {
      foreach (string name in this.CoalesceDestinationOnSynchronizeUpdateNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          p.IsVisible = true;
        }
      }
    }
    /// <summary>
    /// Unlike the Apply and Validate loops, these four checks tolerate a null list and report it as
    /// having no inputs, the same as an empty list.
    /// </summary>
    bool HasOnMergeInsertInputs()
    {
      return this.OnMergeInsertInputNames != null && this.OnMergeInsertInputNames.Count > 0;
    }
    bool HasOnSynchronizeUpdateInputs()
    {
      return this.OnSynchronizeUpdateInputNames != null && this.OnSynchronizeUpdateInputNames.Count > 0;
    }
    bool HasOnSynchronizeInsertInputs()
    {
      return this.OnSynchronizeInsertInputNames != null && this.OnSynchronizeInsertInputNames.Count > 0;
    }
    bool HasOnMergeUpdateInputs()
    {
      return this.OnMergeUpdateInputNames != null && this.OnMergeUpdateInputNames.Count > 0;
    }
    /// <summary>
    /// Same lookup as above, but this one sets IsCoalesceDestinationOnMergeUpdate instead of a
    /// generic flag.
    /// </summary>
    void ApplyCoalesceDestinationOnMergeUpdate()
    {
      foreach (string name in this.CoalesceDestinationOnMergeUpdateNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          p.IsCoalesceDestinationOnMergeUpdate = true;
        }
      }
    }
    /// <summary>
    /// Flags matches with IsLocked; flags are only ever set to true here, so running it twice has
    /// the same effect as once.
    /// </summary>
    void ApplyCoalesceDestinationOnUpdate()
    {
      foreach (string name in this.CoalesceDestinationOnUpdateNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          p.IsLocked = true;
        }
      }
    }
    /// <summary>
    /// Sets IsHidden on each PendingBatch36 entry whose name is listed.
    /// </summary>
    void ApplyCoalesceOnSynchronizeUpdate()
    {
      foreach (string name in this.CoalesceOnSynchronizeUpdateNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          p.IsHidden = true;
        }
      }
    }
    /// <summary>
    /// Sets IsFlagged on each PendingBatch36 entry whose name is listed.
    /// </summary>
    void ApplyCoalesceOnMergeUpdate()
    {
      foreach (string name in this.CoalesceOnMergeUpdateNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          p.IsFlagged = true;
        }
      }
    }
    /// <summary>
    /// Sets IsDirty on each PendingBatch36 entry whose name is listed.
    /// </summary>
    void ApplyCoalesceOnUpdate()
    {
      foreach (string name in this.CoalesceOnUpdateNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          p.IsDirty = true;
        }
      }
    }
    /// <summary>
    /// Appends matches to PendingBatch19 without checking whether they are already present.
    /// ResolveIgnoreOnDeleteMatchedAndCondition clears PendingBatch19, so whichever of the two runs
    /// last decides its contents.
    /// </summary>
    void MarkDeleteMatchedAndCondition()
    {
      foreach (string name in this.DeleteMatchedAndConditionNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          this.Context.PendingBatch19.Add(p);
        }
      }
    }
    /// <summary>
    /// Appends matches to PendingBatch20. ResolveIgnoreOnDeleteMatchedAndOneNotCondition clears
    /// that same collection, so the order of calls matters.
    /// </summary>
    void MarkDeleteMatchedAndOneNotCondition()
    {
      foreach (string name in this.DeleteMatchedAndOneNotConditionNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          this.Context.PendingBatch20.Add(p);
        }
      }
    }
    /// <summary>
    /// Removes listed mappings from PendingBatch14 rather than adding. A name whose mapping is not
    /// in PendingBatch14 has nothing to remove.
    /// </summary>
    void UnmarkIgnoreColumnOutput()
    {
      foreach (string name in this.IgnoreColumnOutputNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          this.Context.PendingBatch14.Remove(p);
        }
      }
    }
    /// <summary>
    /// Sets IsNotNull on each listed mapping.
    /// </summary>
    void ApplyIgnoreOnInsert()
    {
      foreach (string name in this.IgnoreOnInsertNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          p.IsNotNull = true;
        }
      }
    }
    /// <summary>
    /// Sets IsIncluded on each listed mapping. ValidateOnMergeInsertInputs sets the same flag, but
    /// on the mappings that are not listed.
    /// </summary>
    void ApplyIgnoreOnMergeInsert()
    {
      foreach (string name in this.IgnoreOnMergeInsertNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          p.IsIncluded = true;
        }
      }
    }
    /// <summary>
    /// Rebuilds PendingBatch19 from scratch as all non-key mappings minus the listed names. For
    /// example, mappings Id (key), A and B with names {B} leave PendingBatch19 as {A}.
    /// </summary>
    void ResolveIgnoreOnDeleteMatchedAndCondition()
    {
      var names = this.IgnoreOnDeleteMatchedAndConditionNames;
      // Clearing first discards anything added earlier, including entries from
      // MarkDeleteMatchedAndCondition.
      this.Context.PendingBatch19.Clear();
      this.Context.PendingBatch19.AddRange(this.Context.PendingBatch36.Where(arg => !arg.IsKey));
      foreach (string name in names)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          this.Context.PendingBatch19.Remove(p);
        }
      }
    }
    /// <summary>
    /// Same rebuild as above, applied to PendingBatch15: non-key mappings, minus the listed names.
    /// </summary>
    void ResolveIgnoreOnMergeMatchedAndCondition()
    {
      var names = this.IgnoreOnMergeMatchedAndConditionNames;
      this.Context.PendingBatch15.Clear();
      this.Context.PendingBatch15.AddRange(this.Context.PendingBatch36.Where(arg => !arg.IsKey));
      foreach (string name in names)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          this.Context.PendingBatch15.Remove(p);
        }
      }
    }
    /// <summary>
    /// Same rebuild, applied to PendingBatch20; it replaces whatever
    /// MarkDeleteMatchedAndOneNotCondition added.
    /// </summary>
    void ResolveIgnoreOnDeleteMatchedAndOneNotCondition()
    {
      var names = this.IgnoreOnDeleteMatchedAndOneNotConditionNames;
      this.Context.PendingBatch20.Clear();
      this.Context.PendingBatch20.AddRange(this.Context.PendingBatch36.Where(arg => !arg.IsKey));
      foreach (string name in names)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          this.Context.PendingBatch20.Remove(p);
        }
      }
    }
    /// <summary>
    /// Same rebuild, applied to PendingBatch16.
    /// </summary>
    void ResolveIgnoreOnMergeMatchedAndOneNotCondition()
    {
      var names = this.IgnoreOnMergeMatchedAndOneNotConditionNames;
      this.Context.PendingBatch16.Clear();
      this.Context.PendingBatch16.AddRange(this.Context.PendingBatch36.Where(arg => !arg.IsKey));
      foreach (string name in names)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          this.Context.PendingBatch16.Remove(p);
        }
      }
    }
    /// <summary>
    /// Each listed name must match at least one PendingBatch36 entry and also appear in
    /// GetOutputMappings. Any failure throws before any flag is set, because the flagging happens
    /// only after the loop.
    /// </summary>
    void ValidateOnMergeInsertInputs()
    {
      var list = new List<ColumnMappingState>();
      foreach (string name in this.OnMergeInsertInputNames)
      {
        var matches = this.Context.PendingBatch36.Where(arg => arg.Name == name).ToList();
        var field = this.GetOutputMappings().FirstOrDefault(arg => arg.Name == name);
        // The not-found check is made before the invalid check, so a name absent from both sources
        // reports as not found.
        if (matches.Count == 0)
        {
          throw new Exception("Oops! a column `" + name + "` has been specified but was not found for the option 'OnMergeInsertInputNames'.");
        }
        if (field == null)
        {
          throw new Exception("Oops! a column `" + name + "` has been specified but was invalid  for the option 'OnMergeInsertInputNames'.");
        }
        foreach (var item in matches)
        {
          list.Add(item);
        }
      }
      // Key mappings are not excluded here. With Id (key), A and B and inputs {A}, both Id and B
      // get IsIncluded. The List.Contains lookup is linear, so the cost grows with mappings times
      // listed matches.
      foreach (var p in this.Context.PendingBatch36.Where(arg => !list.Contains(arg)))
      {
        p.IsIncluded = true;
      }
    }
    /// <summary>
    /// Validates names against GetInsertableMappings rather than GetOutputMappings, and then skips
    /// key mappings when flagging.
    /// </summary>
    void ValidateOnSynchronizeUpdateInputs()
    {
      var list = new List<ColumnMappingState>();
      foreach (string name in this.OnSynchronizeUpdateInputNames)
      {
        var matches = this.Context.PendingBatch36.Where(arg => arg.Name == name).ToList();
        var field = this.GetInsertableMappings().FirstOrDefault(arg => arg.Name == name);
        if (matches.Count == 0)
        {
          throw new Exception("Oops! a column `" + name + "` has been specified but was not found for the option 'OnSynchronizeUpdateInputNames'.");
        }
        if (field == null)
        {
          throw new Exception("Oops! a column `" + name + "` has been specified but was invalid  for the option 'OnSynchronizeUpdateInputNames'.");
        }
        foreach (var item in matches)
        {
          list.Add(item);
        }
      }
      // With Id (key), A and B and inputs {A}, only B gets IsGenerated; Id is left untouched.
      foreach (var p in this.Context.PendingBatch36.Where(arg => !list.Contains(arg) && !arg.IsKey))
      {
        p.IsGenerated = true;
      }
    }
    /// <summary>
    /// Validates against GetOutputMappings, like the merge insert variant.
    /// </summary>
    void ValidateOnSynchronizeInsertInputs()
    {
      var list = new List<ColumnMappingState>();
      foreach (string name in this.OnSynchronizeInsertInputNames)
      {
        var matches = this.Context.PendingBatch36.Where(arg => arg.Name == name).ToList();
        var field = this.GetOutputMappings().FirstOrDefault(arg => arg.Name == name);
        if (matches.Count == 0)
        {
          throw new Exception("Oops! a column `" + name + "` has been specified but was not found for the option 'OnSynchronizeInsertInputNames'.");
        }
        if (field == null)
        {
          throw new Exception("Oops! a column `" + name + "` has been specified but was invalid  for the option 'OnSynchronizeInsertInputNames'.");
        }
        foreach (var item in matches)
        {
          list.Add(item);
        }
      }
      // Sets IsKey on every mapping not listed, including ones that were not keys before. Any
      // later filter on !IsKey therefore sees only the listed mappings.
      foreach (var p in this.Context.PendingBatch36.Where(arg => !list.Contains(arg)))
      {
        p.IsKey = true;
      }
    }
    /// <summary>
    /// Mirrors ValidateOnSynchronizeUpdateInputs, but its flag is IsSkipped.
    /// </summary>
    void ValidateOnMergeUpdateInputs()
    {
      var list = new List<ColumnMappingState>();
      foreach (string name in this.OnMergeUpdateInputNames)
      {
        var matches = this.Context.PendingBatch36.Where(arg => arg.Name == name).ToList();
        var field = this.GetInsertableMappings().FirstOrDefault(arg => arg.Name == name);
        if (matches.Count == 0)
        {
          throw new Exception("Oops! a column `" + name + "` has been specified but was not found for the option 'OnMergeUpdateInputNames'.");
        }
        if (field == null)
        {
          throw new Exception("Oops! a column `" + name + "` has been specified but was invalid  for the option 'OnMergeUpdateInputNames'.");
        }
        foreach (var item in matches)
        {
          list.Add(item);
        }
      }
      // With Id (key), A and B and inputs {A}, B gets IsSkipped and Id is unaffected.
      foreach (var p in this.Context.PendingBatch36.Where(arg => !list.Contains(arg) && !arg.IsKey))
      {
        p.IsSkipped = true;
      }
    }
    /// <summary>
    /// Sets the same IsSkipped flag as ValidateOnMergeUpdateInputs, but on listed mappings. Because
    /// flags only become true, running both leaves the union of the two sets skipped.
    /// </summary>
    void ApplyIgnoreOnMergeUpdate()
    {
      foreach (string name in this.IgnoreOnMergeUpdateNames)
      {
        foreach (ColumnMappingState p in this.Context.PendingBatch36.Where(arg => arg.Name == name))
        {
          p.IsSkipped = true;
        }
      }
    }
  }
}
