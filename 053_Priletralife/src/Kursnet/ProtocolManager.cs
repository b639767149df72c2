using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Kursnet
{
    /// <summary>
    /// Library and Serializer start as null and are created on first use by the two Initialize
    /// methods; every method that needs them calls those first.
    /// </summary>
    public class ProtocolManager
    {
        const string CatalogFileIdentifier = "File";
        const string ProtocolFileIdentifier = "Protokoll";

        OnlineDokumentenBibliothek? Library;

        XmlSerializer? Serializer;

        void InitializeLibrary()
        {
            Library ??= new InterneDokumentenBibliothek(
                    InterneBibliotheksarten.KursNetKatalog);
        }

        void InitializeSerializer()
        {
            Serializer ??= new XmlSerializer(typeof(KursProtocolModel));
        }

        #region Transfer-Protokolle laden

        /// <summary>
        /// Loads all year and month files, then deserializes the protocols; both steps run on
        /// thread-pool threads.
        /// </summary>
        public async Task<IEnumerable<KursProtocolModel>> GetTransferProtocols()
        {
            InitializeLibrary();
            InitializeSerializer();

            List<OnlineDirectoryEntryFile> FileList = await LoadFilesAsync();

            return await Task.Run(() => SerializeFiles(FileList));
        }

        private List<KursProtocolModel> SerializeFiles(List<OnlineDirectoryEntryFile> FileList)
        {
            List<KursProtocolModel> protocolList = [];

            // Only files whose Bezeichnung contains "Protokoll" are read as protocols; catalog
            // files carry "File" instead. Single throws unless exactly one loaded file has the ID
            // stored in the protocol.
            foreach (var file in FileList.Where(x => x.Bezeichnung.Contains(ProtocolFileIdentifier)))
            {
                // Protokoll laden
                var protokol = ReadFromStream(file.GetStream());

                // Katalog-Datei ermitteln
                protokol.CatalogFile = FileList
                    .Where(x => x.ID.HasValue && x.ID.Value == protokol.CatalogFileID)
                    .Single();

                protokol.GenerateAufträgeDisplayText();
                protokol.ApplyDisplayStatus();

                protocolList.Add(protokol);
            }

            return protocolList;
        }

        #endregion

        #region Transfer-Protokoll hinzufügen

        /// <summary>
        /// Schreibt den übergegebenen Katalog sowie dessen Protokoll in die einschlägige Bibliothek
        /// </summary>
        /// <param name="XmlCatalogStream">Stream des zu speichernden Katalogs</param>
        public void AddTransferProtocol(
            bool Success,
            string TransferDetails,
            Stream XmlCatalogStream,
            KursModel[] Aufträge)
        {
            InitializeLibrary();
            InitializeSerializer();

            // Files go into a four-digit year folder with a two-digit month folder under it, which
            // are created if missing; LoadFiles reads back exactly these two levels.
            var year = Library!.DirectoryRootTreeNode.GetOrCreateChildDirectory(DateTime.Now.ToString("yyyy"));
            var month = year.GetOrCreateChildDirectory(DateTime.Now.ToString("MM"));

            // The catalog is stored first because the protocol needs its library ID. The ID is
            // read with !.Value, so a file without an ID throws.
            var catalogFile = Library.CreateFile(XmlCatalogStream, month, $"Catalog {DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss")} {CatalogFileIdentifier}.xml");

            KursProtocolModel newProtocol = new(
                Success,
                DateTime.Now,
                TransferDetails,
                MainModule.ActUser.Acronym,
                catalogFile.ID!.Value,
                Aufträge);

            MemoryStream stream = new();

            // WriteToStream rewinds the stream, so CreateFile reads the protocol from its start.
            WriteToStream(newProtocol, stream);

            // Protocol and catalog share the same timestamp pattern and differ only in the
            // identifier before the extension.
            Library.CreateFile(stream, month, $"Catalog {DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss")} {ProtocolFileIdentifier}.xml");
        }

        #endregion

        #region Hilfemethoden

        private KursProtocolModel ReadFromStream(MemoryStream Stream)
        {
            XmlReaderSettings settings = new();

            using XmlReader reader = XmlReader.Create(Stream, settings);
            // The XmlReader uses default settings, and the result is cast without a null check.
            return (KursProtocolModel)Serializer!.Deserialize(reader)!;
        }

        private void WriteToStream(KursProtocolModel NewProtocol, MemoryStream Stream)
        {
            XmlWriterSettings settings = new()
            {
                Indent = true
            };

            // The writer is disposed before rewinding, which flushes all buffered XML into the
            // stream.
            using (XmlWriter writer = XmlWriter.Create(Stream, settings))
                Serializer!.Serialize(writer, NewProtocol);

            Stream.Position = 0;
        }

        private async Task<List<OnlineDirectoryEntryFile>> LoadFilesAsync()
        {
            return await Task.Run(() => LoadFiles());
        }

        private List<OnlineDirectoryEntryFile> LoadFiles()
        {
            List<OnlineDirectoryEntryFile> FileList = [];

            // Files lying directly in a year folder are collected as well as those in its month
            // folders; deeper folders are not visited.
            foreach (var year in Library!.DirectoryRootTreeNode.GetChildDirectorys())
            {
                FileList.AddRange(Library!.GetFileList(year.TreeNode).OfType<OnlineDirectoryEntryFile>());

                foreach (var month in year.TreeNode.GetChildDirectorys())
                    FileList.AddRange(Library!.GetFileList(month.TreeNode).OfType<OnlineDirectoryEntryFile>());
            }

            return FileList;
        }

        #endregion
    }
}
