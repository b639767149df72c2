// Stand-in for Aspose.Words' document object model (Document, Node, CompositeNode, Paragraph, Run, Table, Row,
// Cell, Range, document properties). Each node stands for an element of the .docx held by DocumentFormat.OpenXml;
// two nodes are equal when they stand for the same element. HTML and RTF are read and written in RichText.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Aspose.Words.Loading;
using Aspose.Words.Saving;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum NodeType
    {
        Any, Document, Section, Body, HeaderFooter, Table, Row, Cell, Paragraph, BookmarkStart, BookmarkEnd, EditableRangeStart,
        EditableRangeEnd, GroupShape, Shape, Comment, Footnote, Run, FieldStart, FieldSeparator, FieldEnd, FormField,
        SpecialChar, SmartTag, StructuredDocumentTag, StructuredDocumentTagRangeStart, StructuredDocumentTagRangeEnd,
        GlossaryDocument, BuildingBlock, CommentRangeStart, CommentRangeEnd, OfficeMath, SubDocument, System, Null,
    }

    public abstract class Node
    {
        internal OpenXmlElement El;
        internal Document Doc;

        private protected Node(Document doc, OpenXmlElement element)
        {
            Doc = doc;
            El = element;
        }

        public abstract NodeType NodeType { get; }

        public Document Document => Doc;

        /// <summary>The containing node the model knows (paragraph, cell, content control, ...); null for a node that is not in a document.</summary>
        public CompositeNode ParentNode
        {
            get
            {
                for (var parent = El.Parent; parent != null; parent = parent.Parent)
                {
                    if (parent is W.SdtContentBlock or W.SdtContentRun or W.SdtContentCell or W.SdtContentRow)
                        continue;
                    if (Wrap(Doc, parent) is CompositeNode node)
                        return node;
                }
                return null;
            }
        }

        public Node NextSibling => Siblings(El.ElementsAfter());

        public Node PreviousSibling => Siblings(El.ElementsBefore().Reverse());

        private Node Siblings(IEnumerable<OpenXmlElement> elements) => elements.Select(e => Wrap(Doc, e)).FirstOrDefault(n => n != null);

        public Range Range => new(this);

        public virtual string GetText() => TextOf(El);

        public Node Clone(bool isCloneChildren) => Wrap(Doc, isCloneChildren ? El.CloneNode(true) : El.CloneNode(false));

        public void Remove()
        {
            if (El.Parent != null)
                El.Remove();
        }

        public override bool Equals(object obj) => obj is Node other && ReferenceEquals(other.El, El);

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(El);

        public static bool operator ==(Node a, Node b) => a is null ? b is null : a.Equals(b);

        public static bool operator !=(Node a, Node b) => !(a == b);

        internal static string TextOf(OpenXmlElement element)
        {
            var text = new StringBuilder();
            void Walk(OpenXmlElement e)
            {
                switch (e)
                {
                    case W.Text t: text.Append(t.Text); return;
                    case W.TabChar: text.Append(ControlChar.Tab); return;
                    case W.Break b: text.Append(b.Type?.Value == W.BreakValues.Page ? ControlChar.PageBreak : ControlChar.LineBreak); return;
                    case W.FieldCode: return;
                    case W.DeletedText: return;
                }
                foreach (var child in e.ChildElements)
                    Walk(child);
                if (e is W.Paragraph) text.Append(ControlChar.ParagraphBreak);
                if (e is W.TableCell) text.Append(ControlChar.Cell);
            }
            Walk(element);
            return text.ToString();
        }

        /// <summary>The model's node for an element, or null for an element the model has no node for.</summary>
        internal static Node Wrap(Document doc, OpenXmlElement element) => element switch
        {
            W.Body => doc,
            W.Paragraph p => new Paragraph(doc, p),
            W.Run r => Drawing.Shape.IsShapeRun(r) ? new Drawing.Shape(doc, r) : new Run(doc, r),
            W.Table t => new Tables.Table(doc, t),
            W.TableRow r => new Tables.Row(doc, r),
            W.TableCell c => new Tables.Cell(doc, c),
            W.SdtElement s => new Markup.StructuredDocumentTag(doc, s),
            W.Header or W.Footer => new HeaderFooter(doc, element),
            _ => null,
        };
    }

    public class NodeCollection : IEnumerable<Node>
    {
        private readonly List<Node> _nodes;

        internal NodeCollection(IEnumerable<Node> nodes) { _nodes = nodes.ToList(); }

        public int Count => _nodes.Count;

        public Node this[int index] => _nodes[index];

        public IEnumerator<Node> GetEnumerator() => _nodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public Node[] ToArray() => _nodes.ToArray();
    }

    public abstract class CompositeNode : Node, IEnumerable<Node>
    {
        private protected CompositeNode(Document doc, OpenXmlElement element) : base(doc, element) { }

        /// <summary>The element that holds the children (a content control's content element).</summary>
        internal virtual OpenXmlElement Container => El;

        internal IEnumerable<Node> Children(OpenXmlElement container)
        {
            foreach (var child in container.ChildElements)
            {
                var node = Wrap(Doc, child);
                if (node != null)
                    yield return node;
                else if (child is W.Hyperlink or W.SimpleField or W.InsertedRun or W.CustomXmlBlock or W.CustomXmlRun)
                    foreach (var inner in Children(child))
                        yield return inner;
            }
        }

        internal IEnumerable<Node> Descendants()
        {
            foreach (var child in Children(Container))
            {
                yield return child;
                if (child is CompositeNode composite)
                    foreach (var inner in composite.Descendants())
                        yield return inner;
            }
        }

        public NodeCollection ChildNodes => new(Children(Container));

        public bool HasChildNodes => Children(Container).Any();

        public Node FirstChild => Children(Container).FirstOrDefault();

        public Node LastChild => Children(Container).LastOrDefault();

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
            => new((isDeep ? Descendants() : Children(Container)).Where(n => nodeType == NodeType.Any || n.NodeType == nodeType));

        public Node GetChild(NodeType nodeType, int index, bool isDeep)
        {
            var nodes = GetChildNodes(nodeType, isDeep);
            if (index < 0) index += nodes.Count;
            return index >= 0 && index < nodes.Count ? nodes[index] : null;
        }

        public void RemoveAllChildren()
        {
            foreach (var child in Container.ChildElements.Where(e => e is not (W.ParagraphProperties or W.TableCellProperties or W.TableRowProperties or W.TableProperties or W.TableGrid or W.SectionProperties)).ToList())
                child.Remove();
        }

        public Node AppendChild(Node newChild)
        {
            Container.AppendChild(Adopt(newChild));
            return newChild;
        }

        public Node PrependChild(Node newChild)
        {
            var first = FirstChild;
            return first == null ? AppendChild(newChild) : InsertBefore(newChild, first);
        }

        public Node InsertAfter(Node newChild, Node refChild)
        {
            if (refChild == null) return PrependChild(newChild);
            refChild.El.InsertAfterSelf(Adopt(newChild));
            return newChild;
        }

        public Node InsertBefore(Node newChild, Node refChild)
        {
            if (refChild == null) return AppendChild(newChild);
            refChild.El.InsertBeforeSelf(Adopt(newChild));
            return newChild;
        }

        public Node RemoveChild(Node oldChild)
        {
            oldChild.Remove();
            return oldChild;
        }

        private OpenXmlElement Adopt(Node node)
        {
            if (node.El.Parent != null)
                node.El.Remove();
            node.Doc = Doc;
            return node.El;
        }

        public IEnumerator<Node> GetEnumerator() => ChildNodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Body : CompositeNode
    {
        internal Body(Document doc, OpenXmlElement element) : base(doc, element) { }

        public override NodeType NodeType => NodeType.Body;

        public IEnumerable<Paragraph> Paragraphs => GetChildNodes(NodeType.Paragraph, false).OfType<Paragraph>();
    }

    public class HeaderFooter : CompositeNode
    {
        internal HeaderFooter(Document doc, OpenXmlElement element) : base(doc, element) { }

        public override NodeType NodeType => NodeType.HeaderFooter;
    }

    public class Paragraph : CompositeNode
    {
        public Paragraph(Document doc) : this(doc, new W.Paragraph()) { }

        internal Paragraph(Document doc, W.Paragraph element) : base(doc, element) { }

        public override NodeType NodeType => NodeType.Paragraph;

        public RunCollection Runs => new(this);

        /// <summary>
        /// This stub always gives false, while Aspose.Words gives true for the last paragraph of a
        /// section's body.
        /// </summary>
        public bool IsEndOfSection => false;

        /// <summary>
        /// This stub ignores fieldCode and leaves the paragraph as it was, because the run it
        /// appends is removed again at once. Aspose.Words inserts the field and returns it.
        /// </summary>
        public void AppendField(string fieldCode) => AppendChild(new Run(Doc, "")).El.Remove();
    }

    public class RunCollection : IEnumerable<Run>
    {
        private readonly Paragraph _paragraph;

        internal RunCollection(Paragraph paragraph) { _paragraph = paragraph; }

        private IEnumerable<Run> Items => _paragraph.GetChildNodes(NodeType.Run, false).OfType<Run>();

        public int Count => Items.Count();

        public Run this[int index] => Items.ElementAt(index);

        public void Add(Run run) => _paragraph.AppendChild(run);

        public void Clear()
        {
            foreach (var run in Items.ToList())
                run.Remove();
        }

        public IEnumerator<Run> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Run : Node
    {
        public Run(Document doc) : this(doc, "") { }

        public Run(Document doc, string text) : base(doc, new W.Run())
        {
            Text = text;
        }

        internal Run(Document doc, W.Run element) : base(doc, element) { }

        public override NodeType NodeType => NodeType.Run;

        /// <summary>The run's text; a line break (ControlChar.LineBreak) is written as a break element, a tab as a tab.</summary>
        public string Text
        {
            get => TextOf(El);
            set
            {
                foreach (var content in El.ChildElements.Where(e => e is W.Text or W.Break or W.TabChar).ToList())
                    content.Remove();
                var parts = (value ?? "").Split('\v');
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0) El.AppendChild(new W.Break());
                    var tabs = parts[i].Split('\t');
                    for (int j = 0; j < tabs.Length; j++)
                    {
                        if (j > 0) El.AppendChild(new W.TabChar());
                        if (tabs[j].Length > 0)
                            El.AppendChild(new W.Text(tabs[j]) { Space = SpaceProcessingModeValues.Preserve });
                    }
                }
            }
        }
    }

    public class Section : CompositeNode
    {
        /// <summary>
        /// This stub has one section over the whole body. Aspose.Words makes a Section for every
        /// section break, so Sections and FirstSection here never see later sections.
        /// </summary>
        internal Section(Document doc) : base(doc, doc.El) { }

        public override NodeType NodeType => NodeType.Section;

        public Body Body => new(Doc, Doc.El);

        public PageSetup PageSetup => new(Doc);
    }

    public enum SectionStart { Continuous, NewColumn, NewPage, EvenPage, OddPage }

    /// <summary>The page setup of the document's (last) section properties.</summary>
    public class PageSetup
    {
        private readonly Document _doc;

        internal PageSetup(Document doc) { _doc = doc; }

        private W.SectionProperties Properties => _doc.El.Elements<W.SectionProperties>().LastOrDefault() ?? _doc.El.AppendChild(new W.SectionProperties());

        public SectionStart SectionStart
        {
            get
            {
                var type = Properties.GetFirstChild<W.SectionType>()?.Val?.Value;
                if (type == null || type == W.SectionMarkValues.NextPage) return SectionStart.NewPage;
                if (type == W.SectionMarkValues.Continuous) return SectionStart.Continuous;
                if (type == W.SectionMarkValues.NextColumn) return SectionStart.NewColumn;
                if (type == W.SectionMarkValues.EvenPage) return SectionStart.EvenPage;
                return SectionStart.OddPage;
            }
            set
            {
                var section = Properties.GetFirstChild<W.SectionType>() ?? Properties.PrependChild(new W.SectionType());
                section.Val = value switch
                {
                    SectionStart.Continuous => W.SectionMarkValues.Continuous,
                    SectionStart.NewColumn => W.SectionMarkValues.NextColumn,
                    SectionStart.EvenPage => W.SectionMarkValues.EvenPage,
                    SectionStart.OddPage => W.SectionMarkValues.OddPage,
                    _ => W.SectionMarkValues.NextPage,
                };
            }
        }
    }

    public class Range
    {
        private readonly Node _node;

        internal Range(Node node) { _node = node; }

        /// <summary>The elements the range covers: a document's body with its headers and footers, else the node itself.</summary>
        internal IEnumerable<OpenXmlElement> Roots
        {
            get
            {
                if (_node is Document doc)
                    return new OpenXmlElement[] { doc.El }.Concat(doc.HeaderFooterRoots);
                return new[] { _node.El };
            }
        }

        public string Text => string.Concat(Roots.Select(Node.TextOf));

        public int Replace(string pattern, string replacement) => Replace(pattern, replacement, new Replacing.FindReplaceOptions());

        public int Replace(string pattern, string replacement, Replacing.FindReplaceOptions options)
        {
            var regexOptions = options?.MatchCase == true ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase;
            var escaped = System.Text.RegularExpressions.Regex.Escape(pattern);
            if (options?.FindWholeWordsOnly == true)
                escaped = @"\b" + escaped + @"\b";
            return Replace(new System.Text.RegularExpressions.Regex(escaped, regexOptions), replacement, options, false);
        }

        public int Replace(System.Text.RegularExpressions.Regex pattern, string replacement) => Replace(pattern, replacement, new Replacing.FindReplaceOptions());

        public int Replace(System.Text.RegularExpressions.Regex pattern, string replacement, Replacing.FindReplaceOptions options)
            => Replace(pattern, replacement, options, options?.UseSubstitutions == true);

        private int Replace(System.Text.RegularExpressions.Regex pattern, string replacement, Replacing.FindReplaceOptions options, bool substitutions)
        {
            int count = 0;
            var doc = _node.Doc;
            foreach (var root in Roots)
            {
                var paragraphs = root is W.Paragraph ? new[] { (W.Paragraph)root } : root.Descendants<W.Paragraph>().ToArray();
                foreach (var paragraph in paragraphs)
                    count += Replacing.ParagraphText.Replace(doc, paragraph, pattern, replacement, options, substitutions);
            }
            return count;
        }

        public Fields.FieldCollection Fields => new(_node.Doc, Roots);

        public Fields.FormFieldCollection FormFields => new(_node.Doc, Roots);

        public Markup.StructuredDocumentTagCollection StructuredDocumentTags => new(_node.Doc, Roots);

        /// <summary>
        /// This stub removes only the text elements, so tabs, breaks, pictures and empty runs and
        /// paragraphs stay. Aspose.Words deletes all the content of the range.
        /// </summary>
        public void Delete()
        {
            foreach (var root in Roots)
                foreach (var text in root.Descendants<W.Text>().ToList())
                    text.Remove();
        }

        /// <summary>
        /// This stub does nothing here, while Aspose.Words recomputes the results of the fields in
        /// the range.
        /// </summary>
        public void UpdateFields() { }

        public void UnlinkFields()
        {
            foreach (var field in Fields.ToList())
                field.Unlink();
        }
    }

    public class BuiltInDocumentProperties
    {
        private readonly Document _doc;

        internal BuiltInDocumentProperties(Document doc) { _doc = doc; }



        public string Author { get => _doc.Package.PackageProperties.Creator; set => _doc.Package.PackageProperties.Creator = value; }
        public string LastSavedBy { get => _doc.Package.PackageProperties.LastModifiedBy; set => _doc.Package.PackageProperties.LastModifiedBy = value; }
        public string Title { get => _doc.Package.PackageProperties.Title; set => _doc.Package.PackageProperties.Title = value; }
        public string Subject { get => _doc.Package.PackageProperties.Subject; set => _doc.Package.PackageProperties.Subject = value; }
        public string Category { get => _doc.Package.PackageProperties.Category; set => _doc.Package.PackageProperties.Category = value; }
        public string Comments { get => _doc.Package.PackageProperties.Description; set => _doc.Package.PackageProperties.Description = value; }
        public string Keywords { get => _doc.Package.PackageProperties.Keywords; set => _doc.Package.PackageProperties.Keywords = value; }
        public DateTime CreatedTime { get => _doc.Package.PackageProperties.Created ?? DateTime.MinValue; set => _doc.Package.PackageProperties.Created = value; }
        public DateTime LastSavedTime { get => _doc.Package.PackageProperties.Modified ?? DateTime.MinValue; set => _doc.Package.PackageProperties.Modified = value; }
        public int RevisionNumber
        {
            get => int.TryParse(_doc.Package.PackageProperties.Revision, out var r) ? r : 0;
            set => _doc.Package.PackageProperties.Revision = value.ToString();
        }
        public int Version
        {
            get => int.TryParse(_doc.Package.PackageProperties.Version, out var v) ? v : 0;
            set => _doc.Package.PackageProperties.Version = value.ToString();
        }
        public string Company { get => _doc.AppProperty("Company"); set => _doc.SetAppProperty("Company", value); }
        public string Template { get => _doc.AppProperty("Template"); set => _doc.SetAppProperty("Template", value); }
        public string NameOfApplication { get => _doc.AppProperty("Application"); set => _doc.SetAppProperty("Application", value); }
    }

    public class DocumentProperty
    {
        internal DocumentProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; set; }

        public override string ToString() => Value?.ToString();
    }

    /// <summary>The custom properties; they are written to the package's custom properties part when the document is saved.</summary>
    public class CustomDocumentProperties : IEnumerable<DocumentProperty>
    {
        internal readonly List<DocumentProperty> Items = new();

        public int Count => Items.Count;

        public DocumentProperty this[string name] => Items.FirstOrDefault(p => p.Name == name);

        public bool Contains(string name) => Items.Any(p => p.Name == name);

        public DocumentProperty Add(string name, object value)
        {
            var property = new DocumentProperty(name, value);
            Items.Add(property);
            return property;
        }

        public void Remove(string name) => Items.RemoveAll(p => p.Name == name);

        public IEnumerator<DocumentProperty> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UserInformation
    {
        public string Name { get; set; }

        public string Initials { get; set; }

        public string Address { get; set; }
    }

    public class FieldOptions
    {
        public string FileName { get; set; }

        public UserInformation CurrentUser { get; set; }
    }

    public class VariableCollection : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Document _doc;

        internal VariableCollection(Document doc) { _doc = doc; }

        private W.DocumentVariables Variables
        {
            get
            {
                var settings = _doc.Package.MainDocumentPart.DocumentSettingsPart ?? _doc.Package.MainDocumentPart.AddNewPart<DocumentSettingsPart>();
                settings.Settings ??= new W.Settings();
                return settings.Settings.GetFirstChild<W.DocumentVariables>() ?? settings.Settings.AppendChild(new W.DocumentVariables());
            }
        }

        public int Count => Variables.Elements<W.DocumentVariable>().Count();

        /// <summary>
        /// This stub compares names case-sensitively, while Aspose.Words treats variable names as
        /// case-insensitive.
        /// </summary>
        public string this[string name]
        {
            get => Variables.Elements<W.DocumentVariable>().FirstOrDefault(v => v.Name == name)?.Val?.Value;
            set => Add(name, value);
        }

        public bool Contains(string name) => Variables.Elements<W.DocumentVariable>().Any(v => v.Name == name);

        public void Add(string name, string value)
        {
            var variable = Variables.Elements<W.DocumentVariable>().FirstOrDefault(v => v.Name == name);
            if (variable == null)
                Variables.AppendChild(new W.DocumentVariable { Name = name, Val = value });
            else
                variable.Val = value;
        }

        public void Remove(string name) => Variables.Elements<W.DocumentVariable>().FirstOrDefault(v => v.Name == name)?.Remove();

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
            => Variables.Elements<W.DocumentVariable>().Select(v => new KeyValuePair<string, string>(v.Name, v.Val)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CustomXmlPart
    {
        internal CustomXmlPart(string id, string data) { Id = id; Data = data; }

        public string Id { get; }

        /// <summary>
        /// This stub keeps the XML as a string, while Aspose.Words exposes CustomXmlPart.Data as a
        /// byte array.
        /// </summary>
        public string Data { get; }
    }

    public class CustomXmlPartCollection : IEnumerable<CustomXmlPart>
    {
        private readonly Document _doc;

        internal CustomXmlPartCollection(Document doc) { _doc = doc; }

        public CustomXmlPart Add(string id, string xml)
        {
            var part = _doc.Package.MainDocumentPart.AddCustomXmlPart(CustomXmlPartType.CustomXml);
            using (var stream = part.GetStream(FileMode.Create))
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
                writer.Write(xml);
            return new CustomXmlPart(id, xml);
        }

        public IEnumerator<CustomXmlPart> GetEnumerator()
            => _doc.Package.MainDocumentPart.CustomXmlParts.Select(p =>
            {
                using var reader = new StreamReader(p.GetStream());
                // This stub reports the part's URI as Id rather than the id given to Add, which is
                // never written to the package. Aspose.Words keeps the part's own Id.
                return new CustomXmlPart(p.Uri.ToString(), reader.ReadToEnd());
            }).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Document : CompositeNode
    {
        private MemoryStream _data;
        internal WordprocessingDocument Package;

        /// <summary>
        /// This stub starts with a body that holds no paragraph; call EnsureMinimum to get one.
        /// Aspose.Words starts a new document with one section, a body and an empty paragraph.
        /// </summary>
        public Document() : base(null, null)
        {
            _data = new MemoryStream();
            Package = WordprocessingDocument.Create(_data, DocumentFormat.OpenXml.WordprocessingDocumentType.Document);
            Package.AddMainDocumentPart().Document = new W.Document(new W.Body());
            Init();
        }

        public Document(string fileName) : this(fileName, null) { }

        public Document(string fileName, LoadOptions loadOptions) : base(null, null)
        {
            using var file = File.OpenRead(fileName);
            Load(file, loadOptions);
        }

        public Document(Stream stream) : this(stream, null) { }

        public Document(Stream stream, LoadOptions loadOptions) : base(null, null)
        {
            Load(stream, loadOptions);
        }

        /// <summary>
        /// This stub ignores LoadOptions.Password and WarningCallback. It rejects .doc, .odt, PDF
        /// and the other formats with UnsupportedFileFormatException, and an encrypted .docx is
        /// detected as Doc, so it ends up there too. Aspose.Words reads these formats and decrypts
        /// with the password.
        /// </summary>
        private void Load(Stream stream, LoadOptions loadOptions)
        {
            _data = new MemoryStream();
            stream.CopyTo(_data);
            _data.Position = 0;
            var format = loadOptions?.LoadFormat is LoadFormat.Html or LoadFormat.Rtf ? loadOptions.LoadFormat : FileFormatUtil.DetectFileFormat(_data).LoadFormat;
            if (format is LoadFormat.Html or LoadFormat.Rtf)
            {
                LoadRichText(format);
                return;
            }
            if (format is not (LoadFormat.Docx or LoadFormat.Docm or LoadFormat.Dotx or LoadFormat.Dotm))
                throw new UnsupportedFileFormatException($"The stand-in reads Office Open XML, HTML and RTF documents only, not {format}.");
            Package = WordprocessingDocument.Open(_data, true);
            if (Package.DocumentType != DocumentFormat.OpenXml.WordprocessingDocumentType.Document)
                Package.ChangeDocumentType(Package.DocumentType is DocumentFormat.OpenXml.WordprocessingDocumentType.MacroEnabledTemplate
                    ? DocumentFormat.OpenXml.WordprocessingDocumentType.MacroEnabledDocument : DocumentFormat.OpenXml.WordprocessingDocumentType.Document);
            Init();
            if (Package.CustomFilePropertiesPart?.Properties is { } properties)
                foreach (var property in properties.Elements<DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty>())
                    CustomDocumentProperties.Add(property.Name, property.FirstChild?.InnerText);
        }

        private void Init()
        {
            Doc = this;
            El = Package.MainDocumentPart.Document.Body ??= new W.Body();
            BuiltInDocumentProperties = new BuiltInDocumentProperties(this);
        }

        public override NodeType NodeType => NodeType.Document;


        internal IEnumerable<OpenXmlElement> HeaderFooterRoots
            => Package.MainDocumentPart.HeaderParts.Select(p => (OpenXmlElement)p.Header).Concat(Package.MainDocumentPart.FooterParts.Select(p => p.Footer)).Where(e => e != null);

        public BuiltInDocumentProperties BuiltInDocumentProperties { get; private set; }

        public CustomDocumentProperties CustomDocumentProperties { get; } = new();

        public FieldOptions FieldOptions { get; } = new();

        public VariableCollection Variables => new(this);

        public CustomXmlPartCollection CustomXmlParts => new(this);

        public Section FirstSection => new(this);

        public IEnumerable<Section> Sections => new[] { FirstSection };

        /// <summary>
        /// This stub gives one plus the number of explicit page breaks, while Aspose.Words lays out
        /// the document and counts the pages it renders.
        /// </summary>
        public int PageCount => 1 + El.Descendants<W.Break>().Count(b => b.Type?.Value == W.BreakValues.Page);

        /// <summary>Makes sure the body holds at least one paragraph.</summary>
        public void EnsureMinimum()
        {
            if (!El.Elements<W.Paragraph>().Any())
                El.AppendChild(new W.Paragraph());
        }

        /// <summary>Field results are kept as the document holds them (computing them is a layout job).</summary>
        public void UpdateFields() { }

        public void UnlinkFields() => Range.UnlinkFields();

        public Document Clone() => (Document)((ICloneable)new DocumentCloner(this)).Clone();

        public void RemoveMacros() => Package.MainDocumentPart.DeletePart(Package.MainDocumentPart.VbaProjectPart);

        /// <summary>Appends the body of the other document (text, tables, content controls; its styles and pictures are not merged).</summary>
        public void AppendDocument(Document srcDoc, ImportFormatMode importFormatMode)
        {
            var sectionProperties = El.Elements<W.SectionProperties>().LastOrDefault();
            foreach (var element in srcDoc.El.ChildElements.Where(e => e is not W.SectionProperties))
            {
                var copy = element.CloneNode(true);
                if (sectionProperties != null)
                    sectionProperties.InsertBeforeSelf(copy);
                else
                    El.AppendChild(copy);
            }
        }

        public void Save(string fileName) => Save(fileName, FileFormatUtil.ExtensionToSaveFormat(Path.GetExtension(fileName)));

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using var file = File.Create(fileName);
            Save(file, saveFormat);
        }

        public void Save(string fileName, SaveOptions saveOptions) => Save(fileName, saveOptions.SaveFormat);

        /// <summary>
        /// This stub uses only SaveFormat from the options, so settings such as those of
        /// PdfSaveOptions have no effect. Aspose.Words applies them.
        /// </summary>
        public void Save(Stream stream, SaveOptions saveOptions) => Save(stream, saveOptions.SaveFormat);

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            switch (saveFormat)
            {
                case SaveFormat.Docx or SaveFormat.Docm or SaveFormat.Dotx or SaveFormat.Dotm:
                    WriteCustomProperties();
                    var type = saveFormat switch
                    {
                        SaveFormat.Docm => DocumentFormat.OpenXml.WordprocessingDocumentType.MacroEnabledDocument,
                        SaveFormat.Dotx => DocumentFormat.OpenXml.WordprocessingDocumentType.Template,
                        SaveFormat.Dotm => DocumentFormat.OpenXml.WordprocessingDocumentType.MacroEnabledTemplate,
                        _ => DocumentFormat.OpenXml.WordprocessingDocumentType.Document,
                    };
                    Package.Save();
                    var bytes = _data.ToArray();
                    if (Package.DocumentType == type)
                    {
                        stream.Write(bytes, 0, bytes.Length);
                        break;
                    }
                    var data = new MemoryStream();
                    data.Write(bytes, 0, bytes.Length);
                    using (var copy = WordprocessingDocument.Open(data, true))
                        copy.ChangeDocumentType(type);
                    data.WriteTo(stream);
                    break;
                case SaveFormat.Text:
                    var text = Encoding.UTF8.GetBytes(Range.Text.Replace("\r", Environment.NewLine).Replace("\v", Environment.NewLine).Replace("\a", "\t"));
                    stream.Write(text, 0, text.Length);
                    break;
                case SaveFormat.Html:
                    WriteHtml(stream);
                    break;
                case SaveFormat.Rtf:
                    WriteRtf(stream);
                    break;
                // This stub throws here for PDF, XPS, DOC, images and every other format not
                // handled above, all of which Aspose.Words can write.
                default:
                    throw new NotSupportedException($"Saving as {saveFormat} (a layout or conversion job) is not rebuilt by the stand-in.");
            }
        }

        private void WriteCustomProperties()
        {
            if (CustomDocumentProperties.Count == 0)
                return;
            var part = Package.CustomFilePropertiesPart ?? Package.AddCustomFilePropertiesPart();
            var properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
            int id = 2;
            foreach (var property in CustomDocumentProperties)
            {
                var custom = new DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty
                {
                    FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}",
                    PropertyId = id++,
                    Name = property.Name,
                };
                custom.AppendChild<OpenXmlElement>(property.Value switch
                {
                    bool b => new DocumentFormat.OpenXml.VariantTypes.VTBool(b ? "true" : "false"),
                    int i => new DocumentFormat.OpenXml.VariantTypes.VTInt32(i.ToString()),
                    DateTime d => new DocumentFormat.OpenXml.VariantTypes.VTFileTime(d.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ")),
                    _ => new DocumentFormat.OpenXml.VariantTypes.VTLPWSTR(property.Value?.ToString() ?? ""),
                });
                properties.AppendChild(custom);
            }
            part.Properties = properties;
        }

        internal string AppProperty(string name)
            => Package.ExtendedFilePropertiesPart?.Properties?.ChildElements.FirstOrDefault(e => e.LocalName == name)?.InnerText;

        internal void SetAppProperty(string name, string value)
        {
            var part = Package.ExtendedFilePropertiesPart ?? Package.AddExtendedFilePropertiesPart();
            part.Properties ??= new DocumentFormat.OpenXml.ExtendedProperties.Properties();
            part.Properties.ChildElements.FirstOrDefault(e => e.LocalName == name)?.Remove();
            OpenXmlElement element = name switch
            {
                "Company" => new DocumentFormat.OpenXml.ExtendedProperties.Company(value ?? ""),
                "Template" => new DocumentFormat.OpenXml.ExtendedProperties.Template(value ?? ""),
                _ => new DocumentFormat.OpenXml.ExtendedProperties.Application(value ?? ""),
            };
            part.Properties.AppendChild(element);
        }

        private sealed class DocumentCloner : ICloneable
        {
            private readonly Document _source;

            public DocumentCloner(Document source) { _source = source; }

            public object Clone()
            {
                var stream = new MemoryStream();
                _source.Save(stream, SaveFormat.Docx);
                stream.Position = 0;
                var clone = new Document(stream);
                return clone;
            }
        }
    }
}
