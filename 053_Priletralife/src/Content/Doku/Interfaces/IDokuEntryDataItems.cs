// Gap: the two kinds of documentation items the data controllers are constrained to (entries
// stored as EntryBase and as EintraegeBase); written from their implementers and constraints.
namespace Priletra.life.Content.Doku.Interfaces;

public interface IDokuEntryBaseDataItem : IDokuDataItem { }

public interface IDokuEintraegeBaseDataItem : IDokuDataItem { }
