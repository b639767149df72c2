using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using Priletra.life.Content.Allgemein.TokenizerControls;

namespace Priletra.life.Documents;

/// <summary>
/// Contract for documents that can be produced as a form letter for each entry in Recipients.
/// IsFormLetter marks whether the current document is in that mode.
/// </summary>
public interface ISupportsFormLetter
{
   ObservableCollection<RecipientsViewModel> Recipients { get; }

   bool IsFormLetter { get; set; }

   Task CreateFormLetter(TokenReferenceModel TokenReference, bool CreateIndividualDocuments, bool MultiDocumentMode, System.Action<object> ProgressCallback, ISupportsTokenizerReference tokenizerReference);


   /// <summary>
   /// Fügt die in Streams enthaltenen Dokumente im aktuellen Dokument ein, d.h. ES WIRD AKTUELLER DOKUMENTINHALT VERWORFEN. Wenn CloseStreams true
   /// ist, dann werden die übergebenen Streams geschlossen (nach dem Mergen).
   /// </summary>
   void MergeDocuments(IEnumerable<Stream> Streams, bool CloseStreams);
}

public interface ISupportsFormLetter<T> : ISupportsFormLetter
{
   /// <summary>
   /// Fills the tokens of one document of type T for a single recipient. IgnoreFormLetterTokens
   /// defaults to false and tokenizerReference to null, so callers may leave both out.
   /// </summary>
   Task ReplaceTokens(T Document, RecipientsViewModel Recipient, bool IgnoreFormLetterTokens = false, ISupportsTokenizerReference tokenizerReference = null);
}
