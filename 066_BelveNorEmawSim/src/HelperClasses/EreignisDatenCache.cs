/*
 * Keeps fetched documents in memory, either as raw XML text or as a parsed XML structure, so
 * repeated requests skip the fetch. A static Dictionary maps each document id to an index in one
 * shared TimeSortedList. Every list entry is a Data object that may link, through Alternative, to
 * a second entry holding the same document in the other form. The Get...Async methods load missing
 * text through LoadEreignis and build the other form on demand, while the Try... methods only
 * answer from what is already cached. The public lookups and the periodic sweep run under
 * LockDictionary, and ReadString with CheckXmlEncoding turns a fetched stream into text.
 */
using BelveNor.EmawSim.ViewModels;
using Raldero.emaw.dyn.EditViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BelveNor.EmawSim.HelperClasses
{
    class EreignisDatenCache
    {
        /// <summary>
        /// Passed to the sweep as an age limit of five minutes; a sweep at minute 10 hands
        /// RemoveBefore minute 5 as the cutoff.
        /// </summary>
        private static readonly TimeSpan CHECK_AGE = new TimeSpan(0, 5, 0);
        /// <summary>
        /// Pause between sweeps in milliseconds, so 30000 gives one sweep every 30 seconds.
        /// </summary>
        private const int CHECK_DELAY = 30000;
        /// <summary>
        /// Maps a document id to the list index of its current entry; the index is replaced
        /// whenever the list returns a new one, and Data.Dispose may point it at the entry's
        /// alternative.
        /// </summary>
        private static readonly Dictionary<int, TimeSortedList<Data>.IIndex> Dictionary = new();
        /// <summary>
        /// An initial and maximum count of 1 makes this a mutual-exclusion lock, shared by the
        /// blocking Wait callers and the WaitAsync callers.
        /// </summary>
        private static readonly SemaphoreSlim LockDictionary = new (1, 1);
        /// <summary>
        /// Holds every cached entry, text and structure alike, including alternatives that have no
        /// Dictionary key of their own.
        /// </summary>
        private static readonly TimeSortedList<Data> List = new ();

        /// <summary>
        /// Empties the cache: each keyed entry is removed together with its alternative, then the
        /// list is reset and the map cleared. The sweep task also calls this once it is cancelled.
        /// </summary>
        public static async Task RemoveAllAsync()
        {
            await LockDictionary.WaitAsync();
            try
            {
                foreach (TimeSortedList<Data>.IIndex Index in Dictionary.Values)
                {
                    // The callback also removes the linked alternative, which has no key of its
                    // own in Dictionary.
                    await List.Remove(Index, async Data => await Data.RemoveAlternatives());
                }
                
                List.Reset();
                Dictionary.Clear();
            }
            finally
            {
                LockDictionary.Release();
            }
        }

        /// <summary>
        /// Answers only from the cache and never loads. It returns null when the id is unknown, its
        /// index is marked deleted, the list yields nothing, or only a structure is cached without
        /// a text alternative. It blocks the calling thread while waiting for the lock.
        /// </summary>
        public static string? TryGetXmlText(int DokumentId)
        {
            LockDictionary.Wait();
            try
            {
                if (Dictionary.ContainsKey(DokumentId) && !Dictionary[DokumentId].IndexDeleted)
                {
                    var Value = List.TryGetAndUpdate(Dictionary[DokumentId]);

                    if (Value != null)
                    {
                        var (Index, Data) = Value.Value;
                        // Store the index the list hands back, so later lookups use it instead of
                        // the old one.
                        Dictionary[DokumentId] = Index;
                        return Data.TryGetXmlText();
                    }
                }

                return null;
            }
            finally
            {
                LockDictionary.Release();
            }
        }

        /// <summary>
        /// Drops one document and its alternative; an unknown id is ignored.
        /// </summary>
        public static async Task RemoveAsync(int DokumentId)
        {
            await LockDictionary.WaitAsync();
            try
            {
                if (Dictionary.ContainsKey(DokumentId))
                {
                    await List.Remove(Dictionary[DokumentId], async Data => await Data.RemoveAlternatives());
                    Dictionary.Remove(DokumentId);
                }
            }
            finally
            {
                LockDictionary.Release();
            }
        }

        /// <summary>
        /// Same lookup as TryGetXmlText but for the parsed form, which a text entry only has after
        /// GetXmlStructureAsync has built its alternative.
        /// </summary>
        public static Raldero.emaw.dyn.xmlDocument.XmlDocument? TryXmlStructure(int DokumentId)
        {
            LockDictionary.Wait();
            try
            {
                if (Dictionary.ContainsKey(DokumentId) && !Dictionary[DokumentId].IndexDeleted)
                {
                    var Value = List.TryGetAndUpdate(Dictionary[DokumentId]);

                    if (Value != null)
                    {
                        var (Index, Data) = Value.Value;
                        Dictionary[DokumentId] = Index;
                        return Data.TryGetXmlStructure();
                    }
                }

                return null;
            }
            finally
            {
                LockDictionary.Release();
            }
        }

        /// <summary>
        /// Reads the whole stream into a string. The encoding comes from a byte order mark in the
        /// first four bytes, or else from CheckXmlEncoding. The stream must be seekable, since it
        /// is rewound before the mark is read and again before the final read.
        /// </summary>
        public static async Task<string> ReadString(Stream Stream)
        {
            Stream.Seek(0, SeekOrigin.Begin);

            int Read = 0;
            List<byte> bom;

            // Streams shorter than four bytes get an empty list, so none of the mark checks match
            // and the content scan decides.
            if (Stream.Length >= 4)
            {
                byte[] help = new byte[4];

                do
                {
                    Read += await Stream.ReadAsync(help, Read, 4 - Read);
                }
                while (Read < 4);

                bom = help.ToList();
            }
            else
            {
                bom = new();
            }

            Encoding xmlEncoding;

            // These are the standard byte order marks for UTF-7, UTF-8, UTF-32 little endian,
            // UTF-16 little endian, UTF-16 big endian and UTF-32 big endian. The UTF-32 little
            // endian test must stay ahead of the UTF-16 one, because FF FE 00 00 also begins with
            // FF FE.
            if (bom.Count >= 3 && bom[0] == 43 && bom[1] == 47 && bom[2] == 118)
            {
                xmlEncoding = Encoding.UTF7;
            }
            else if (bom.Count >= 3 && bom[0] == 239 && bom[1] == 187 && bom[2] == 191)
            {
                xmlEncoding = Encoding.UTF8;
            }
            else if (bom.Count >= 4 && bom[0] == 255 && bom[1] == 254 && bom[2] == 0 && bom[3] == 0)
            {
                xmlEncoding = Encoding.UTF32;
            }
            else if (bom.Count >= 4 && bom[0] == 255 && bom[1] == 254)
            {
                xmlEncoding = Encoding.Unicode;
            }
            else if (bom.Count >= 2 && bom[0] == 254 && bom[1] == 255)
            {
                xmlEncoding = Encoding.BigEndianUnicode;
            }
            else if (bom.Count >= 4 && bom[0] == 0 && bom[1] == 0 && bom[2] == 254 && bom[3] == 255)
            {
                xmlEncoding = new UTF32Encoding(true, true);
            }
            else
            {
                xmlEncoding = await CheckXmlEncoding(Stream);
            }

            // Rewind so the reader starts at byte 0; a StreamReader built this way detects and
            // skips a byte order mark itself.
            Stream.Seek(0, SeekOrigin.Begin);

            return await new StreamReader(Stream, xmlEncoding).ReadToEndAsync();
        }

        /// <summary>
        /// Loads the document if needed and returns its text; for a cached structure, the text is
        /// serialized from it and kept as an alternative.
        /// </summary>
        public static async Task<string?> GetXmlTextAsync(int DokumentId, CancellationToken CancellationToken)
        {
            var Data = await GetData(DokumentId, CancellationToken);
            return Data == null ? null : await Data.GetXmlText(CancellationToken);
        }

        /// <summary>
        /// Loads the document if needed and returns its parsed structure; a text entry is parsed
        /// once and the result kept as an alternative.
        /// </summary>
        public static async Task<Raldero.emaw.dyn.xmlDocument.XmlDocument?> GetXmlStructureAsync(int DokumentId,
            CancellationToken CancellationToken)
        {
            var Data = await GetData(DokumentId, CancellationToken);
            return Data == null ? null : await Data.GetXmlStructure(CancellationToken);
        }

        /// <summary>
        /// Fetches the content as a stream and wraps its decoded text in a TextData bound to the
        /// index the list supplies. It returns null when no stream arrives, when cancellation was
        /// requested before decoding, or when the fetch throws TaskCanceledException. A returned
        /// stream is disposed in each of these paths.
        /// </summary>
        private static async Task<Data?> LoadEreignis(int DokumentId, TimeSortedList<Data>.IIndex Index, CancellationToken CancellationToken)
        {
            try
            {
                var textStream = (await EmawSimModule.NorsaZa.GetReadonlyFileAsync(CancellationToken, EmawSimModule.LoginService.GetNewDataClient("Lade EMAW-Ereignis"), DokumentId)).Data;
                try
                {
                    if (textStream != null && !CancellationToken.IsCancellationRequested)
                    {
                        return new TextData(Index, DokumentId, await ReadString(textStream));
                    }
                }
                finally
                {
                    if (textStream != null)
                    {
                        await textStream.DisposeAsync();
                    }
                }
            }
            catch (TaskCanceledException)
            { }

            return null;
        }

        /// <summary>
        /// Looks up or loads the entry for an id while holding the lock. A known id goes through
        /// Update with the loader, a new id through AddNew, and in both cases the index the list
        /// returns is stored in Dictionary.
        /// </summary>
        private static async Task<Data> GetData(int DokumentId, CancellationToken CancellationToken)
        {
            await LockDictionary.WaitAsync(CancellationToken);
            try
            {
                Data Result;

                if (Dictionary.ContainsKey(DokumentId))
                {
                    var (NewIndex, Data) = await List.Update(Dictionary[DokumentId], async Index => await LoadEreignis(DokumentId, Index, CancellationToken));
                    Dictionary[DokumentId] = NewIndex;
                    Result = Data;
                }
                else
                {
                    var (NewIndex, Data) = await List.AddNew(async Index => await LoadEreignis(DokumentId, Index, CancellationToken));
                    Result = Data;
                    Dictionary.Add(DokumentId, NewIndex);
                }

                // If the token fired meanwhile, the entry and its alternative are dropped so a
                // cancelled load is not cached, yet the result already obtained is still returned.
                if (CancellationToken.IsCancellationRequested)
                {
                    await List.Remove(Dictionary[DokumentId], async Data => await Data.RemoveAlternatives());
                    Dictionary.Remove(DokumentId);
                }

                return Result;
            }
            finally
            { LockDictionary.Release(); }
        }

        /// <summary>
        /// Guesses the encoding of a stream that has no byte order mark by scanning all of it. The
        /// first invalid UTF-8 byte sequence returns Latin1. A complete encoding="..." inside a
        /// leading &lt;? ... ?&gt; returns Encoding.GetEncoding of that name. If neither happens,
        /// UTF-8 is returned.
        /// </summary>
        private static async Task<Encoding> CheckXmlEncoding(Stream Stream)
        {
            StringBuilder xmlEncoding = new StringBuilder();
            // In states 254 and 255 no encoding name can be found any more, because the name cases
            // below require states 1 to 10.
            byte xmlDeklaration = 0; // 0 -> nichts | 1 -> '<?' | 2 -> 'en' | 3 -> 'enc' | 4 -> 'enco' | 5 -> 'encod' | 6 -> 'encodi'
                                     // | 7 -> 'encodin' | 8 -> 'encoding' | 9 -> 'encoding=' | 10 -> 'encoding="' | 254 -> '?>' | 255 -> keine Deklaration
            byte lastbyte = 0;
            // Continuation bytes still expected for the current UTF-8 sequence; 0 means the next
            // byte must start a new character.
            int FollowBytes = 0;

            Stream.Seek(0, SeekOrigin.Begin);

            byte[] buffer = new byte[1024];

            int Read;

            while ((Read = await Stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
            {
                foreach (byte b in buffer.Take(Read))
                {
                    // Inside the quotes, each ASCII byte other than the quote is collected as part
                    // of the name; because this runs before the switch, the closing quote is never
                    // appended.
                    if (xmlDeklaration == 10)
                    {
                        if (b != 34 && b < 128)
                        {
                            xmlEncoding.Append(Encoding.UTF8.GetString(new byte[] { b }));
                        }
                    }

                    switch (b)
                    {
                        // Bytes 192, 193 and 245 to 255 never occur in valid UTF-8, so meeting one
                        // means a single-byte encoding.
                        case 192 or 193 or > 244:
                            return Encoding.Latin1;

                        // Here 60, 63, 62, 61 and 34 are <, ?, >, = and the double quote, and the
                        // letter cases accept both cases of e, n, c, o, d, i and g. For example,
                        // <?xml version="1.0" encoding="ISO-8859-1"?> goes to state 1, then 2 to
                        // 8, then 9 and 10, collects ISO-8859-1 and returns that encoding at the
                        // closing quote.
                        case < 128:
                            switch (b)
                            {
                                // A ? right after < opens a declaration, but only while no other
                                // tag has been seen (state 0).
                                case 63 when FollowBytes == 0 && xmlDeklaration == 0 && lastbyte == 60:
                                    xmlDeklaration = 1;
                                    break;

                                case 62 when FollowBytes == 0 && xmlDeklaration > 0 && lastbyte == 63:
                                    xmlDeklaration = 254;
                                    break;

                                // An e followed by n starts a match. Each later letter advances
                                // the state only when the previous byte was the letter before it,
                                // and otherwise falls back to state 1.
                                case 110 or 78 when FollowBytes == 0 && xmlDeklaration == 1 && lastbyte is 101 or 69:
                                    xmlDeklaration = 2;
                                    break;

                                case 110 or 78 when FollowBytes == 0 && xmlDeklaration == 6:
                                    xmlDeklaration = lastbyte is 105 or 73 ? (byte)7 : (byte)1;
                                    break;

                                case 99 or 67 when FollowBytes == 0 && xmlDeklaration == 2:
                                    xmlDeklaration = lastbyte is 110 or 78 ? (byte)3 : (byte)1;
                                    break;

                                case 111 or 79 when FollowBytes == 0 && xmlDeklaration == 3:
                                    xmlDeklaration = lastbyte is 99 or 67 ? (byte)4 : (byte)1;
                                    break;

                                case 100 or 68 when FollowBytes == 0 && xmlDeklaration == 4:
                                    xmlDeklaration = lastbyte is 111 or 79 ? (byte)5 : (byte)1;
                                    break;

                                case 105 or 73 when FollowBytes == 0 && xmlDeklaration == 5:
                                    xmlDeklaration = lastbyte is 100 or 68 ? (byte)6 : (byte)1;
                                    break;

                                case 103 or 71 when FollowBytes == 0 && xmlDeklaration == 7:
                                    xmlDeklaration = lastbyte is 110 or 78 ? (byte)8 : (byte)1;
                                    break;

                                // Other bytes between encoding and =, or between = and the quote,
                                // take the default branch and leave the state unchanged, so spaces
                                // around = do not break the match.
                                case 61 when FollowBytes == 0 && xmlDeklaration == 8:
                                    xmlDeklaration = 9;
                                    break;

                                case 34 when FollowBytes == 0 && xmlDeklaration == 9:
                                    xmlDeklaration = 10;
                                    break;

                                case 34 when FollowBytes == 0 && xmlDeklaration == 10:
                                    return Encoding.GetEncoding(xmlEncoding.ToString());

                                // An ASCII byte while continuation bytes are still pending breaks
                                // a UTF-8 sequence.
                                default:
                                    if (FollowBytes > 0)
                                    {
                                        return Encoding.Latin1;
                                    }
                                    break;
                            }
                            break;

                        // Bytes 128 to 191 are invalid without a pending lead byte; otherwise each
                        // one uses up one expected byte.
                        case < 192: // Folgebyte
                            if (FollowBytes == 0)
                            {
                                return Encoding.Latin1;
                            }
                            if (b > 128 && lastbyte == 244 && FollowBytes == 3)
                            {
                                return Encoding.Latin1;
                            }

                            FollowBytes--;
                            break;

                        // Lead bytes 194 to 223, 224 to 239 and 240 to 244 announce one, two and
                        // three continuation bytes; a lead byte arriving mid-sequence is invalid.
                        case < 224: // ein folgendes Byte
                            if (FollowBytes > 0)
                            {
                                return Encoding.Latin1;
                            }

                            FollowBytes = 1;
                            break;

                        case < 240: // zwei folgende Bytes
                            if (FollowBytes > 0)
                            {
                                return Encoding.Latin1;
                            }

                            FollowBytes = 2;
                            break;

                        default: // drei folgende Bytes
                            if (FollowBytes > 0)
                            {
                                return Encoding.Latin1;
                            }

                            FollowBytes = 3;
                            break;
                    }


                    // If the byte after < did not open a declaration, the document has none, and
                    // the state is fixed at 255.
                    if (lastbyte == '<' && xmlDeklaration == 0)
                    {
                        xmlDeklaration = 255;
                    }

                    lastbyte = b;
                }
            }

            // At the end of the stream, a sequence cut short counts as invalid UTF-8; otherwise
            // UTF-8 is returned, also when a declaration's name never got its closing quote.
            return FollowBytes > 0 ? Encoding.Latin1 : Encoding.UTF8;
        }

        /// <summary>
        /// Cancelling this ends the sweep loop, after which the task empties the whole cache. It
        /// must stay declared above the task field, because static initializers run in text order
        /// and the task reads it.
        /// </summary>
        public static CancellationTokenSource CleanTaskCancel = new CancellationTokenSource();

        /// <summary>
        /// Sweep task started with the static fields. Every CHECK_DELAY milliseconds it takes the
        /// lock and hands RemoveBefore the cutoff of now minus CHECK_AGE. A cancelled delay throws
        /// TaskCanceledException, which is caught so that the task goes on to RemoveAllAsync.
        /// </summary>
        private static Task _ = Task.Run(async () =>
        {
            try
            {
                while (!CleanTaskCancel.IsCancellationRequested)
                {
                    await Task.Delay(CHECK_DELAY, CleanTaskCancel.Token);

                    await LockDictionary.WaitAsync(CleanTaskCancel.Token);
                    try
                    {
                        await List.RemoveBefore(DateTime.Now.Subtract(CHECK_AGE), CleanTaskCancel.Token);
                    }
                    finally
                    {
                        LockDictionary.Release();
                    }
                }
            }
            catch (TaskCanceledException)
            { }

            await RemoveAllAsync();
        });

        /// <summary>
        /// Entry holding decoded XML text; its structure form is built on demand and kept as a
        /// separate list entry linked through Alternative.
        /// </summary>
        private class TextData : Data
        {
            private string Text;

            public TextData(TimeSortedList<Data>.IIndex index, int DokumentId, string Text) : base(index, DokumentId)
            {
                this.Text = Text;
            }

            public override string TryGetXmlText()
            {
                return Text;
            }

            public override Raldero.emaw.dyn.xmlDocument.XmlDocument? TryGetXmlStructure()
            {
                // Returns only an already parsed alternative; no parsing happens here.
                return Alternative?.TryGetXmlStructure();
            }

            public override Task<string?> GetXmlText(CancellationToken CancellationToken)
            {
                return Task.FromResult<string?>(Text);
            }

            /// <summary>
            /// Parses the text once into a StructData that is added to the shared list and kept as
            /// Alternative for later calls. This runs after GetData has already released
            /// LockDictionary.
            /// </summary>
            public override async Task<Raldero.emaw.dyn.xmlDocument.XmlDocument?> GetXmlStructure(CancellationToken CancellationToken)
            {
                // Copied to a local because Clear sets Text to null; the null check and the parse
                // lambda both use this copy.
                var text = Text;

                if (text == null)
                {
                    return null;
                }

                if (Alternative == null)
                {
                    var (_, data) = await List.AddNew(async Index =>
                    {
                        Raldero.emaw.dyn.xmlDocument.XmlDocument? xmlData = null;

                        var version = await EmawEreignisViewModel.GetVersion(text, CancellationToken);

                        // The version read from the text picks a parser from
                        // EmawViewModel.Schemas. An unknown version falls back to the wizard's
                        // schema, and an exception there leaves xmlData null, so a null structure
                        // is cached.
                        if(EmawViewModel.Schemas.ContainsKey(version))
                        {
                            xmlData = await EmawViewModel.Schemas[version].ParseXml(text, CancellationToken);
                        }
                        else
                        {
                            try
                            {
                                xmlData = await BelveNor.EmawSim.Wizards.CreateEmawWizard.Schema.ParseXml(text, CancellationToken);
                            }
                            catch (Exception)
                            { }
                        }

                        return new StructData(Index, DokumentId, xmlData);
                    });
                    
                    Alternative = data;
                }

                return await Alternative.GetXmlStructure(CancellationToken);
            }

            /// <summary>
            /// After this, GetXmlText and TryGetXmlText return null and GetXmlStructure returns
            /// null unless an alternative already exists.
            /// </summary>
            protected override void Clear()
            {
                Text = null!;
            }
        }

        /// <summary>
        /// Entry holding the parsed structure; its text form is produced on demand by serializing
        /// it and kept as a linked TextData entry.
        /// </summary>
        private class StructData : Data
        {
            private Raldero.emaw.dyn.xmlDocument.XmlDocument? _data;

            public StructData(TimeSortedList<Data>.IIndex index, int DokumentId, Raldero.emaw.dyn.xmlDocument.XmlDocument? data) : base(index, DokumentId)
            {
                _data = data;
            }

            public override string? TryGetXmlText()
            {
                return Alternative?.TryGetXmlText();
            }

            public override Raldero.emaw.dyn.xmlDocument.XmlDocument? TryGetXmlStructure()
            {
                return _data;
            }

            public override async Task<string?> GetXmlText(CancellationToken CancellationToken)
            {
                if (Alternative == null)
                {
                    // Serializes the stored structure once into a new TextData list entry, which
                    // later calls reuse.
                    var (_, data) = await List.AddNew(Index => Task.FromResult<Data>(new TextData(Index, DokumentId, _data!.GetXmlText())));
                    Alternative = data;
                }

                return await Alternative.GetXmlText(CancellationToken);
            }

            public override Task<Raldero.emaw.dyn.xmlDocument.XmlDocument?> GetXmlStructure(CancellationToken CancellationToken)
            {
                return Task.FromResult(_data);
            }

            protected override void Clear()
            {
                _data = null;
            }
        }

        /// <summary>
        /// Base of both entry kinds: it knows its own list index and document id, and through
        /// Alternative the entry holding the same document in the other form.
        /// </summary>
        private abstract class Data : IDisposable
        {
            private readonly TimeSortedList<Data>.IIndex Index;

            protected readonly int DokumentId;
            protected Data? Alternative;

            public abstract string? TryGetXmlText();

            public abstract Raldero.emaw.dyn.xmlDocument.XmlDocument? TryGetXmlStructure();

            public abstract Task<string?> GetXmlText(CancellationToken CancellationToken);

            public abstract Task<Raldero.emaw.dyn.xmlDocument.XmlDocument?> GetXmlStructure(CancellationToken CancellationToken);

            protected Data(TimeSortedList<Data>.IIndex index, int DokumentId)
            {
                this.DokumentId = DokumentId;
                Index = index;
            }

            /// <summary>
            /// If an alternative exists, the document's key is moved to the alternative's index so
            /// the other form stays reachable, and the alternative's link back is cleared.
            /// Otherwise the key is removed. Clear then drops the payload.
            /// </summary>
            public void Dispose()
            {
                if (Alternative != null)
                {
                    if (Dictionary.ContainsKey(DokumentId))
                    {
                        Dictionary[DokumentId] = Alternative.Index;
                    }

                    Alternative.Alternative = null;
                }
                else if (Dictionary.ContainsKey(DokumentId))
                {
                    Dictionary.Remove(DokumentId);
                }

                Clear();
            }

            /// <summary>
            /// The link is cleared before the await, so this entry no longer refers to the
            /// alternative while its removal runs.
            /// </summary>
            public async Task RemoveAlternatives()
            {
                if (Alternative != null)
                {
                    var Index = Alternative.Index;
                    Alternative = null;
                    await List.Remove(Index);
                }
            }

            /// <summary>
            /// Each subclass drops its own payload here when the entry is disposed.
            /// </summary>
            protected abstract void Clear();
        }

    }
}
