/*
 * Print models that bundle a list of entries to delete and a list to restore; the three-type form
 * adds batch-edit entries wrapped in BatchEditWrapper. The non-generic DesignPrintModel only
 * provides Create factories, so callers get the type arguments inferred from the lists they pass.
 * The two-type model implements IDataManagerDeleteEntries and IDataManagerRestoreEntries. The
 * three-type model derives from it and adds IDataManagerBatchEditEntries.
 */
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Managers.Data.Models.PrintModels;

public class DesignPrintModel
{
    public static DesignPrintModel<TDeleteModel, TRestoreModel, TBatchEditModel> Create<TDeleteModel, TRestoreModel, TBatchEditModel>(
        List<TDeleteModel> deleteModels, 
        List<TRestoreModel> restoreModels, 
        List<BatchEditWrapper<TBatchEditModel>> batchEditModels)
    {
        return new DesignPrintModel<TDeleteModel, TRestoreModel, TBatchEditModel>(deleteModels, restoreModels, batchEditModels);
    }
    public static DesignPrintModel<TDeleteModel, TRestoreModel> Create<TDeleteModel, TRestoreModel>(
        List<TDeleteModel> deleteModels, 
        List<TRestoreModel> restoreModels)
    {
        return new DesignPrintModel<TDeleteModel, TRestoreModel>(deleteModels, restoreModels);
    }
}

public class DesignPrintModel<TDeleteModel, TRestoreModel>
    : IDataManagerDeleteEntries<TDeleteModel>, IDataManagerRestoreEntries<TRestoreModel>
{
    public DesignPrintModel(IEnumerable<TDeleteModel> deleteModels, IEnumerable<TRestoreModel> restoreModels)
    {
        // ToList copies each sequence, so later changes to the caller's lists do not appear here.
        // A null sequence throws.
        DeleteEntries = deleteModels.ToList();
        RestoreEntries = restoreModels.ToList();
    }

    public List<TDeleteModel> DeleteEntries { get; }
    public List<TRestoreModel> RestoreEntries { get; }
}


public class DesignPrintModel<TDeleteModel, TRestoreModel, TBatchEditModel>
    : DesignPrintModel<TDeleteModel, TRestoreModel>, IDataManagerBatchEditEntries<TBatchEditModel>
{
    public DesignPrintModel(
        IEnumerable<TDeleteModel> deleteModels, 
        IEnumerable<TRestoreModel> restoreModels, 
        IEnumerable<BatchEditWrapper<TBatchEditModel>> batchEditModels) 
        : base(deleteModels, restoreModels)
    {
        // The base constructor has already filled DeleteEntries and RestoreEntries. Only the
        // batch-edit list is copied here.
        BatchEditEntries = batchEditModels.ToList();
    }

    public List<BatchEditWrapper<TBatchEditModel>> BatchEditEntries { get; }
}
