// Stand-in for Aspose.Pdf's embedded files (FileSpecification, EmbeddedFileCollection): the catalog's EmbeddedFiles
// name tree and the associated files (/AF) of a PDF, read and written with PDFsharp's object model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Aspose.Pdf
{
    public enum AFRelationship { None, Source, Data, Alternative, Supplement, EncryptedPayload, FormData, Schema, Unspecified }

    public enum FileEncoding { None, Zip }

    public class FileParams
    {
        public FileParams() { }

        public FileParams(FileSpecification spec) { }

        public DateTime CreationDate { get; set; }
        public DateTime ModDate { get; set; }
        public int Size { get; set; }
        public string CheckSum { get; set; }
    }

    public class FileSpecification : IDisposable
    {
        public string FileSystem { get; set; }

        public void Dispose() => Contents?.Dispose();

        public FileSpecification() { }

        public FileSpecification(string file) : this(file, "") { }

        public FileSpecification(string file, string description)
        {
            Name = Path.GetFileName(file);
            Description = description;
            Contents = new MemoryStream(File.ReadAllBytes(file));
            Params = new FileParams(this) { CreationDate = File.GetCreationTime(file), ModDate = File.GetLastWriteTime(file), Size = (int)Contents.Length };
        }

        public FileSpecification(Stream contents, string name) : this(contents, name, "") { }

        public FileSpecification(Stream contents, string name, string description)
        {
            var data = new MemoryStream();
            contents.CopyTo(data);
            data.Position = 0;
            Contents = data;
            Name = name;
            Description = description;
            Params = new FileParams(this) { Size = (int)data.Length };
        }

        public string Name { get; set; }
        public string UnicodeName { get => Name; set => Name = value; }
        public string Description { get; set; }
        public string MIMEType { get; set; }
        public AFRelationship AFRelationship { get; set; } = AFRelationship.Unspecified;
        public bool IncludeContents { get; set; } = true;
        public FileEncoding Encoding { get; set; }
        public FileParams Params { get; set; }

        /// <summary>The file's data.</summary>
        public Stream Contents { get; set; }

        public Stream StreamContents => Contents == null ? null : new BufferedStream(Contents);
    }

    public class EmbeddedFileCollection : IEnumerable<FileSpecification>
    {
        private readonly Document _doc;
        // The object number of each file specification, as the PDF holds it.
        private readonly Dictionary<int, FileSpecification> _objIdValues = new();
        private readonly List<(string Key, FileSpecification Spec, PdfDictionary Dict)> _items = new();

        internal EmbeddedFileCollection(Document doc)
        {
            _doc = doc;
            var names = NameArray(false);
            if (names == null)
                return;
            for (int i = 0; i + 1 < names.Elements.Count; i += 2)
            {
                var key = (names.Elements[i] as PdfString)?.Value ?? names.Elements[i].ToString();
                var dict = Deref(names.Elements[i + 1]) as PdfDictionary;
                if (dict == null) continue;
                var spec = Read(dict);
                _items.Add((key, spec, dict));
                if (dict.Reference != null)
                    _objIdValues[dict.Reference.ObjectNumber] = spec;
            }
        }

        private static PdfItem Deref(PdfItem item) => item is PdfReference r ? r.Value : item;

        private PdfArray NameArray(bool create)
        {
            var catalog = _doc.Pdf.Internals.Catalog;
            var names = Deref(catalog.Elements["/Names"]) as PdfDictionary;
            if (names == null)
            {
                if (!create) return null;
                names = new PdfDictionary(_doc.Pdf);
                catalog.Elements["/Names"] = names;
            }
            var tree = Deref(names.Elements["/EmbeddedFiles"]) as PdfDictionary;
            if (tree == null)
            {
                if (!create) return null;
                tree = new PdfDictionary(_doc.Pdf);
                names.Elements["/EmbeddedFiles"] = tree;
            }
            if (Deref(tree.Elements["/Names"]) is PdfArray array)
                return array;
            // A tree with kids is flattened into one name array.
            var flat = new PdfArray(_doc.Pdf);
            void Collect(PdfDictionary node)
            {
                if (Deref(node.Elements["/Names"]) is PdfArray n)
                    foreach (var e in n.Elements) flat.Elements.Add(e);
                if (Deref(node.Elements["/Kids"]) is PdfArray kids)
                    foreach (var k in kids.Elements)
                        if (Deref(k) is PdfDictionary kid) Collect(kid);
            }
            Collect(tree);
            if (flat.Elements.Count == 0 && !create)
                return null;
            tree.Elements.Remove("/Kids");
            tree.Elements["/Names"] = flat;
            return flat;
        }

        private static FileSpecification Read(PdfDictionary dict)
        {
            var spec = new FileSpecification
            {
                Name = dict.Elements.GetString("/UF") is { Length: > 0 } uf ? uf : dict.Elements.GetString("/F"),
                Description = dict.Elements.GetString("/Desc"),
                Params = new FileParams(),
            };
            var relationship = dict.Elements.GetName("/AFRelationship")?.TrimStart('/');
            if (Enum.TryParse<AFRelationship>(relationship, out var af))
                spec.AFRelationship = af;
            var ef = Deref(dict.Elements["/EF"]) as PdfDictionary;
            var file = ef == null ? null : Deref(ef.Elements["/F"] ?? ef.Elements["/UF"]) as PdfDictionary;
            if (file?.Stream != null)
            {
                spec.Contents = new MemoryStream(file.Stream.UnfilteredValue);
                spec.MIMEType = file.Elements.GetName("/Subtype")?.TrimStart('/').Replace("#2F", "/");
                spec.Params.Size = (int)spec.Contents.Length;
            }
            else
                spec.Contents = new MemoryStream();
            return spec;
        }

        public int Count => _items.Count;

        public IList<string> Keys => _items.Select(i => i.Key).ToList();

        /// <summary>
        /// Both indexers of this stub count from 0, by position in the name tree, unlike
        /// Aspose.Pdf's EmbeddedFiles, whose integer index starts at 1.
        /// </summary>
        public FileSpecification this[string key] => _items.FirstOrDefault(i => i.Key == key).Spec;

        /// <summary>0-based, in the order of the name tree.</summary>
        public FileSpecification this[int index] => _items[index].Spec;

        public void Add(FileSpecification file) => Add(file.Name, file);

        /// <summary>Embeds the file under the key, as an associated file of the document as well.</summary>
        public void Add(string key, FileSpecification file)
        {
            var pdf = _doc.Pdf;
            var data = new MemoryStream();
            if (file.Contents != null)
            {
                if (file.Contents.CanSeek) file.Contents.Position = 0;
                file.Contents.CopyTo(data);
                if (file.Contents.CanSeek) file.Contents.Position = 0;
            }
            var stream = new PdfDictionary(pdf);
            stream.Elements["/Type"] = new PdfName("/EmbeddedFile");
            if (!string.IsNullOrEmpty(file.MIMEType))
                stream.Elements["/Subtype"] = new PdfName("/" + file.MIMEType.Replace("/", "#2F"));
            var parameters = new PdfDictionary(pdf);
            parameters.Elements["/Size"] = new PdfInteger((int)data.Length);
            if (file.Params != null && file.Params.ModDate != default)
                parameters.Elements["/ModDate"] = new PdfDate(file.Params.ModDate);
            if (file.Params != null && file.Params.CreationDate != default)
                parameters.Elements["/CreationDate"] = new PdfDate(file.Params.CreationDate);
            stream.Elements["/Params"] = parameters;
            stream.CreateStream(data.ToArray());
            pdf.Internals.AddObject(stream);

            var spec = new PdfDictionary(pdf);
            spec.Elements["/Type"] = new PdfName("/Filespec");
            spec.Elements["/F"] = new PdfString(file.Name ?? key);
            spec.Elements["/UF"] = new PdfString(file.Name ?? key, PdfStringEncoding.Unicode);
            if (!string.IsNullOrEmpty(file.Description))
                spec.Elements["/Desc"] = new PdfString(file.Description, PdfStringEncoding.Unicode);
            spec.Elements["/AFRelationship"] = new PdfName("/" + file.AFRelationship);
            var ef = new PdfDictionary(pdf);
            ef.Elements["/F"] = stream.Reference;
            ef.Elements["/UF"] = stream.Reference;
            spec.Elements["/EF"] = ef;
            pdf.Internals.AddObject(spec);

            var names = NameArray(true);
            // The name tree keeps its keys in order.
            int at = 0;
            while (at + 1 < names.Elements.Count && string.CompareOrdinal((names.Elements[at] as PdfString)?.Value, key) < 0)
                at += 2;
            names.Elements.Insert(at, new PdfString(key));
            names.Elements.Insert(at + 1, spec.Reference);

            var catalog = pdf.Internals.Catalog;
            if (Deref(catalog.Elements["/AF"]) is not PdfArray af)
            {
                af = new PdfArray(pdf);
                catalog.Elements["/AF"] = af;
            }
            af.Elements.Add(spec.Reference);

            _items.Insert(at / 2, (key, file, spec));
            _objIdValues[spec.Reference.ObjectNumber] = file;
        }

        public void DeleteByKey(string key)
        {
            var names = NameArray(false);
            if (names == null) return;
            for (int i = 0; i + 1 < names.Elements.Count; i += 2)
            {
                if (((names.Elements[i] as PdfString)?.Value ?? names.Elements[i].ToString()) != key) continue;
                var specRef = names.Elements[i + 1] as PdfReference;
                names.Elements.RemoveAt(i + 1);
                names.Elements.RemoveAt(i);
                if (specRef != null && Deref(_doc.Pdf.Internals.Catalog.Elements["/AF"]) is PdfArray af)
                    for (int j = af.Elements.Count - 1; j >= 0; j--)
                        if (af.Elements[j] is PdfReference r && r.ObjectNumber == specRef.ObjectNumber)
                            af.Elements.RemoveAt(j);
                break;
            }
            _items.RemoveAll(item => item.Key == key);
        }

        public void Delete()
        {
            foreach (var key in Keys)
                DeleteByKey(key);
        }

        public IEnumerator<FileSpecification> GetEnumerator() => _items.Select(i => i.Spec).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
