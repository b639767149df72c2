/*
 * Fills Word templates with data and either shows the result or saves it, using Aspose.Words for
 * server-side work and a DevExpress RichEditControl for the interactive preview. UpdateDataPreview
 * is the main path. It resolves each content item's formula and content through the tokenizer,
 * then sends each item to a merge-field record, a document variable, a form field, a content
 * control or a repeating section in the Aspose Document. Repeating sections are walked
 * recursively: the first item is cloned up to the resolved count, and a LevelCounter holds the
 * index at each nesting depth. tagRefMapping and SdtItemsMapping tie every clone back to its
 * template tag and to a per-instance view model whose counter indexes are rewritten. In UI mode
 * the filled Aspose document is written into DocumentSource and reloaded into the control; the
 * other methods save, convert formats and link selections in the control back to content items.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Markup;
using Aspose.Words.Saving;
using Aspose.Words.Tables;
using Raldero.Components.RichEdit;
using Priletra.life.Content.Library.Templates;
using Priletra.life.data.EntityClasses;
using Priletra.life.Documents;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.API.Native.Implementation;
using Raldero.Reporting.Pdf;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Document = Aspose.Words.Document;
using Field = DevExpress.XtraRichEdit.API.Native.Field;
using FormField = Aspose.Words.Fields.FormField;
using Paragraph = Aspose.Words.Paragraph;
using Shape = Aspose.Words.Drawing.Shape;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;

public partial class WordTemplateDocument : TemplateDocumentBase
{
    /// <summary>
    /// One entry per tag met while walking a repeating section, in walk order: the nesting depth, a
    /// snapshot of the level counter from that depth, the tag, and a copy of its view model whose
    /// content carries this instance's indexes. It is cleared at the start of each root walk.
    /// ReplaceReferenceTokens resolves all entries, and ProcessTags writes the non-section ones
    /// into the document.
    /// </summary>
    private readonly List<(int ParentLevel, int[] LevelVector, StructuredDocumentTag tag, TemplateContentViewModel vm)>
        tagRefMapping = [];

    /// <summary>
    /// Maps each tag inside a repeating section item to its counterpart in the first (template)
    /// item. The template item and its descendants map to themselves, and clones map to the
    /// template. ResolveTokens uses it to find the content item stored for the template tag,
    /// because clones get their own IDs.
    /// </summary>
    private readonly Dictionary<StructuredDocumentTag, StructuredDocumentTag> SdtItemsMapping = new();

    public WordTemplateDocument(bool ServerMode, TemplateViewModel TemplateItem, TemplateManagerPageViewModel PageVm) :
        base(ServerMode, TemplateItem, PageVm)
    {
    }

    /// <summary>
    /// Null while no control is attached; SetUiControl only ever stores a RichEditControl.
    /// </summary>
    internal RichEditControl RichEdit => (RichEditControl)UiControl;

    /// <summary>
    /// Holds the caller's stream from LoadDocument, not a copy. UpdateDataPreview overwrites it in
    /// place with the filled document, and ResetDocumentSource disposes it.
    /// </summary>
    internal Stream DocumentSource { get; set; }

    /// <summary>
    /// The Aspose working document. In server mode it is the only document; in UI mode it is the
    /// copy that gets filled and then handed to the control through DocumentSource.
    /// </summary>
    private Document Document;

    private SaveFormat CurrentTemplateWordFormatAspose;

    private DevExpress.XtraRichEdit.DocumentFormat CurrentTemplateWordFormatDevExpress;

    /// <summary>
    /// Matches only the digits inside a parenthesised counter, so a replacement keeps the
    /// parentheses: in "A( 2 ).B(5)" it matches "2" and "5".
    /// </summary>
    private const string CounterPropertyReplacePattern = @"(?<=\(\s*)\d+(?=\s*\))";

    /// <summary>
    /// Matches a whole counter group including its parentheses; it is used only to count how many
    /// counters a text holds.
    /// </summary>
    private const string CounterPropertyCountPattern = @"\(\s*\d+\s*\)";
    

    public override void LoadDocument(Stream DataStream)
    {
        // A missing template format becomes the enum's default value. Both format fields serve as
        // fallbacks when a save request names an extension that cannot be mapped.
        CurrentTemplateWordFormatAspose = TemplateItem.WordFormat ?? new SaveFormat();
        CurrentTemplateWordFormatDevExpress = ConvertAsposeToDxRichEditFormat(CurrentTemplateWordFormatAspose);

        if (ServerMode)
            Initialize();

        // Aspose parses the stream in both modes, so Document exists even when a UI control shows
        // the template.
        Document = new Document(DataStream);
        DocumentSource = DataStream;
    }

    public override void SaveDocument(Stream DataStream, string SaveFormat)
    {
        if (ServerMode)
        {
            // Server mode saves straight from the Aspose document.
            SaveDocumentAspose(DataStream, SaveFormat);
            return;
        }

        // newFormat is true when DevExpress cannot map the extension. The control then saves DOCX
        // into a temporary stream, and Aspose reopens it and converts it to the requested format.
        var newFormat = WordDocument.GetDocumentFormatFromFileExtension(SaveFormat) ==
                        DevExpress.XtraRichEdit.DocumentFormat.Undefined;
        var tmpStream = newFormat ? new MemoryStream() : DataStream;

        SaveDocumentDx(tmpStream, newFormat ? ".docx" : SaveFormat);

        // Rewinds the stream just written so Aspose can read it. When the control saved directly
        // into DataStream, this leaves the caller's stream at its start.
        tmpStream.Position = 0;

        if (newFormat)
        {
            Document doc = new(tmpStream);
            using var tmpStream2 = new MemoryStream();
            doc.Save(tmpStream2, WordDocument.GetSaveFormatFromFileExtension(SaveFormat));
            tmpStream2.Position = 0;
            tmpStream2.CopyTo(DataStream);
            // Only the temporary stream is disposed; DataStream stays open for the caller.
            tmpStream.Dispose();
        }

    }

    /// <summary>
    /// PDF takes two steps: Aspose.Words renders the PDF into memory, then Aspose.Pdf reopens it to
    /// set metadata and convert it to the PDF format configured in the client database settings.
    /// Every other format is saved directly.
    /// </summary>
    public void SaveDocumentAspose(Stream DataStream, string SaveFormat)
    {
        var fmt = GetSaveFormat(SaveFormat);
        if (fmt == Aspose.Words.SaveFormat.Pdf)
        {
            // Must be saved before converting to pdf
            PdfSaveOptions pdfOptions = new()
            {
                ExportGeneratorName = false,
                PreserveFormFields = true,
                CustomPropertiesExport = PdfCustomPropertiesExport.Standard,
                ZoomBehavior = PdfZoomBehavior.FitPage
            };

            using var tmpStream = new MemoryStream();

            Document.Save(tmpStream, pdfOptions);
            tmpStream.Flush();
            tmpStream.Seek(0, SeekOrigin.Begin);

            var doc = new Aspose.Pdf.Document(tmpStream);

            // The Aspose.Pdf assembly version goes into the producer string next to the
            // application version.
            var version = typeof(Aspose.Pdf.Document).Assembly.GetName().Version;

            var creator = "Priletra.life - Seltania GmbH";
            var producer = $"Priletra.life Version {App.Info.Version}; Aspose {version}";
            // One timestamp is shared so the creation and modification dates match exactly.
            var timestamp = DateTime.Now;

            doc.Info.Creator = creator;
            doc.Info.Producer = producer;

            doc.Info.CreationDate = timestamp;
            doc.Info.ModDate = timestamp;


            // ConvertErrorAction.Delete has Aspose.Pdf drop objects that cannot be converted to
            // the target format instead of failing.
            var converter = new Aspose.Pdf.PdfFormatConversionOptions(
                PdfUtilities.ToAsposePdfFormat(App.ClientDbSettings.DefaultPdfFormat),
                Aspose.Pdf.ConvertErrorAction.Delete);
            doc.Convert(converter);

            doc.Save(DataStream);
        }
        else
        {
            Document.Save(DataStream, fmt);
        }
    }

    /// <summary>
    /// An extension that maps to SaveFormat.Unknown falls back to the template's own format.
    /// </summary>
    private SaveFormat GetSaveFormat(string FileExt)
    {
        var fmt = WordDocument.GetSaveFormatFromFileExtension(FileExt);
        return fmt != SaveFormat.Unknown ? fmt : CurrentTemplateWordFormatAspose;
    }

    /// <summary>
    /// Reads a fresh copy of the template stream and rebuilds TemplateItem.UnsupportElements from
    /// its form fields, MERGEFIELD and DOCVARIABLE fields and content controls, then makes sure
    /// every element has a content item. It returns true only when some element reports a corrected
    /// name. In that case the copy is saved back as the template stream, in the template's format
    /// or DOCX if none is set.
    /// </summary>
    public override bool CheckForUnsupportedControls()
    {
        var tmpDoc = new Document(TemplateItem.GetStream());
        TemplateItem.UnsupportElements.Clear();

        // Only form fields whose type is in SupportedWordFieldTypes are listed; this constructor
        // also receives the list being built.
        foreach (FormField FF in tmpDoc.Range.FormFields)
        {
            if (UnsupportedElement.SupportedWordFieldTypes.Contains(FF.Type))
                TemplateItem.UnsupportElements.Add(new UnsupportedElement(FF, tmpDoc, TemplateItem.UnsupportElements));
        }

        foreach (FieldMergeField Fld in tmpDoc.Range.Fields.OfType<FieldMergeField>())
            TemplateItem.UnsupportElements.Add(new UnsupportedElement(Fld, tmpDoc));

        foreach (FieldDocVariable Fld in tmpDoc.Range.Fields.OfType<FieldDocVariable>())
            TemplateItem.UnsupportElements.Add(new UnsupportedElement(Fld, tmpDoc));

        // The deep search also finds tags nested in other tags and inside repeating sections.
        foreach (Node Nd in tmpDoc.GetChildNodes(NodeType.StructuredDocumentTag, true))
        {
            if (Nd is StructuredDocumentTag SDT)
                if (UnsupportedElement.SupportedWordSdtTypes.Contains(SDT.SdtType))
                    TemplateItem.UnsupportElements.Add(new UnsupportedElement(SDT, tmpDoc));
        }

        // Fill the database entries
        foreach (var Item in TemplateItem.UnsupportElements)
        {
            var ItemContentType = Item.ContentType;
            // Content items are matched on both name and content type, so a merge field and a
            // document variable with the same name get separate entries.
            var DBItem = TemplateItem.ContentItems.FirstOrDefault(x =>
                x.WordReference == Item.Name && x.ContentType == ItemContentType);

            if (DBItem == null)
                TemplateItem.ContentItems.Add(new TemplateContentViewModel()
                {
                    WordReference = Item.Name,
                    WordName = Item.Title,
                    ContentType = ItemContentType,
                    Content = Item.Content
                });
            else
                DBItem.ContentType = ItemContentType;
        }


        var result = TemplateItem.UnsupportElements.Any(x => x.HasCorrectedName);

        if (result)
        {
            using var memStream = new MemoryStream();
            tmpDoc.Save(memStream, TemplateItem.WordFormat ?? SaveFormat.Docx);

            // Rewinds so SetStream reads the saved copy from its start.
            memStream.Seek(0, SeekOrigin.Begin);

            TemplateItem.SetStream(memStream);
        }

        return result;
    }

    /// <summary>
    /// Merge fields go into the expando record that later becomes the control's mail merge data,
    /// and document variables are written into the Aspose document. Other content types are ignored
    /// here, and nothing is awaited.
    /// </summary>
    private async Task RecognizeMergeValue(Document doc, TemplateContentViewModel reference, ExpandoObject DynMergeData)
    {
        if (reference.ContentType == ContentTypes.MergeField)
            AddMergeProperty(DynMergeData, reference);
        else if (reference.ContentType == ContentTypes.DocVariable)
            AddDocVariable(doc.Variables, reference);
        
        await Task.CompletedTask;

    }

    /// <summary>
    /// The WordReference prefix picks the target: "RS:&lt;id&gt;" is a repeating section,
    /// "SDT:&lt;id&gt;" a single content control, and anything else a legacy form field looked up
    /// by name. The id is the Aspose tag Id; if it does not parse or no tag has it, nothing
    /// happens.
    /// </summary>
    private async Task RecognizeValue(Document doc, TemplateContentViewModel reference, Tokenizer tokenizer)
    {
        if (reference.WordReference.StartsWith("RS:"))
        {
            var sIndex = reference.WordReference.Split(":")[1];
            int index;
            var tag = int.TryParse(sIndex, out index)
                ? doc.Range.StructuredDocumentTags.GetById(index)
                : null;
            // Only top-level repeating sections start a walk; nested ones are reached from the
            // walk of their outer section.
            if (tag != null && !IsNestedRepeatingSection(tag) && tag.SdtType == SdtType.RepeatingSection)

            {
                // The walk clones the items and fills tagRefMapping. All per-instance contents are
                // then resolved and written into the tags, in that order, because ProcessTags
                // reads the ContentResolved values that ReplaceReferenceTokens sets.
                await ProcessNode(tag, tokenizer, true, 0);

                await ReplaceReferenceTokens(tokenizer);
                ProcessTags();
            }
        }
        else if (reference.WordReference.StartsWith("SDT:"))
        {
            var sIndex = reference.WordReference.Split(":")[1];
            int index;
            var tag = int.TryParse(sIndex, out index)
                ? doc.Range.StructuredDocumentTags.GetById(index)
                : null;
            // Tags inside a repeating section are skipped here, because the section walk fills
            // each instance with its own indexed content.
            if (tag != null && !IsNestedRepeatingSection(tag))
            {
                ProcessStructuredDocumentTag(tag, reference);
            }
        }

        else
        {
            var ff = string.IsNullOrWhiteSpace(reference.WordReference)
                ? null
                : doc.Range.FormFields[reference.WordReference];

            if (ff != null)
            {
                switch (ff.Type)
                {
                    case FieldType.FieldFormCheckBox:
                        ff.Checked = ProcessContent(reference, ff.Checked);
                        break;
                    case FieldType.FieldFormDropDown:
                        // The resolved text is looked up among the dropdown's item texts.
                        ff.DropDownSelectedIndex = ff.DropDownItems.IndexOf(reference.ContentResolved);
                        break;
                    case FieldType.FieldFormTextInput:
                        // Line endings in the text input value are converted to Word line breaks
                        // after ProcessContent combines it with the field's current result.
                        ff.SetTextInputValue(CorrectedContentChars(ProcessContent(reference, ff.Result)));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// If the variable already exists, its current value is combined with the new content through
    /// ProcessContent. The result, with line breaks converted, is passed to Add under the same
    /// name.
    /// </summary>
    private void AddDocVariable(VariableCollection Variables, TemplateContentViewModel reference)
    {
        var value = reference.ContentResolved;
        if (Variables.Contains(reference.WordReference))
            value = ProcessContent(reference, Variables[reference.WordReference]);
        
        value = CorrectedContentChars(value);
        Variables.Add(reference.WordReference, value);
    }

    private StructuredDocumentTag GetParentNode(StructuredDocumentTag tag, SdtType sdtType)
    {
        // Walks up from the tag's parent and returns the nearest ancestor content control of the
        // given type, or null if there is none; the tag itself is never returned.
        for (var ParentNd = tag.ParentNode; ParentNd != null; ParentNd = ParentNd.ParentNode)
        {
            if (ParentNd.NodeType == NodeType.StructuredDocumentTag && ((StructuredDocumentTag)ParentNd).SdtType == sdtType)
                return (StructuredDocumentTag)ParentNd;
        }

        return null;
    }

    /// <summary>
    /// Builds the per-instance view model for one tag met during a repeating section walk and
    /// appends it to tagRefMapping. The tag is first mapped back to its template tag, and the
    /// content item stored for that tag ("RS:&lt;id&gt;" or "SDT:&lt;id&gt;") is copied. The copy's
    /// content is then rewritten so its counter indexes point at the current instance in Level.
    /// </summary>
    private void ResolveTokens(StructuredDocumentTag entryNode, int cLevel, LevelCounter Level)
    {
        // The root section of a walk is the only node seen at depth 0 before any item has been
        // counted.
        var isRepeatingNode = cLevel == 0 && Level[cLevel] == 0;
        // Clones are not in TemplateItem.ContentItems, so lookups go through the template tag; a
        // tag that was never mapped stands for itself.
        var originNode = SdtItemsMapping.GetValueOrDefault(entryNode, entryNode);

        var originParentRS = isRepeatingNode ? null : GetParentNode(originNode, SdtType.RepeatingSection);
        var originParentRI = isRepeatingNode ? null : GetParentNode(originNode, SdtType.RepeatingSectionItem);

        var originVm = originNode.SdtType == SdtType.RepeatingSection
            ? TemplateItem.ContentItems.FirstOrDefault(x => x.WordReference == $"RS:{originNode.Id}")
            : TemplateItem.ContentItems.FirstOrDefault(x => x.WordReference == $"SDT:{originNode.Id}");

        var originParentRSVm = originParentRS != null
            ? TemplateItem.ContentItems.FirstOrDefault(x => x.WordReference == $"RS:{originParentRS.Id}")
            : null;

        // These search entries already made in this walk: origin is the template tag's own entry,
        // originParentRoot the enclosing section's and originParentCrossItemsCount the enclosing
        // item's. A missing entry gives a default tuple, so vm is null.
        var origin = tagRefMapping.SingleOrDefault(x => x.tag == originNode).vm;
        var originParentRoot = tagRefMapping.SingleOrDefault(x => x.tag == originParentRS).vm;
        var originParentCrossItemsCount = tagRefMapping.SingleOrDefault(x => x.tag == originParentRI).vm;

        switch (entryNode.SdtType)
        {
            case SdtType.RepeatingSection:

                if (isRepeatingNode)
                {
                    var vm = new TemplateContentViewModel(originVm);
                    tagRefMapping.Add((cLevel, Level.Slice(cLevel), entryNode, vm));

                    // The root's own counters are counted so that ReplaceCounterProperty leaves
                    // them alone; content "A(1)" sets RootIndexesCount to 1. ".Anzahl" is then
                    // appended, and the resolved value is read as the item count.
                    Level.RootIndexesCount = GetCounterPropertyCount(vm.Content);
                    vm.Content = AddAnzahlProperty(vm.Content);
                }
                else
                {
                    var vm = new TemplateContentViewModel(originVm);
                    tagRefMapping.Add((cLevel, Level.Slice(cLevel), entryNode, vm));

                    if (vm.Content?.StartsWith("##") ?? false)
                    {
                        if (originParentCrossItemsCount != null)
                        {
                            vm.Content = vm.Content.Replace("##",
                                ReplaceCounterProperty(originParentCrossItemsCount.Content, cLevel, Level, true) + ".");
                        }
                        else if (originParentRSVm != null)
                        {
                            // Without an enclosing item entry, the parent section's path is used
                            // with ".Anzahl" removed and the current index appended, with index 0
                            // written as 1.
                            vm.Content = vm.Content.Replace("##",
                                RemoveAnzahlProperty(originParentRSVm.Content) +
                                $"({(Level[cLevel] == 0 ? 1 : Level[cLevel])}).");
                        }
                        else
                        {
                            vm.Content = ReplaceCounterProperty(vm.Content, cLevel, Level, true);
                        }
                    }

                    vm.Content = AddAnzahlProperty(vm.Content);
                }
                break;
            case SdtType.RepeatingSectionItem:

                // Items take the enclosing section's content item. Its path drops ".Anzahl", gets
                // its counters refreshed and ends with this item's index, so the root entry
                // "A.Anzahl" becomes "A(2)" for the second item.
                var vm2 = new TemplateContentViewModel(originParentRSVm);
                tagRefMapping.Add((cLevel, Level.Slice(cLevel).ToArray(), entryNode, vm2));

                if (originParentRoot != null)
                {
                    vm2.Content = RemoveAnzahlProperty(originParentRoot.Content) ?? "";
                    vm2.Content = ReplaceCounterProperty(vm2.Content, cLevel, Level, true);
                }
                
                vm2.Content += $"({Level[cLevel]})";

                break;
            default:
                // Other tags use the template tag's stored content item, falling back to an
                // earlier walk entry for the same template tag.
                var vm3 = new TemplateContentViewModel(originVm ?? origin);
                tagRefMapping.Add((cLevel, Level.Slice(cLevel).ToArray(), entryNode, vm3));
                
                if (vm3.Content != null)
                {

                    // A "##" prefix is expanded from the enclosing item as for sections; otherwise
                    // every counter in the content is set to the current indexes.
                    if (originParentCrossItemsCount != null && vm3.Content.StartsWith("##"))
                        vm3.Content = vm3.Content.Replace("##",
                            ReplaceCounterProperty(originParentCrossItemsCount.Content, cLevel, Level, true) + ".");
                    else
                        vm3.Content = ReplaceCounterProperty(vm3.Content, cLevel, Level, true);
                }

                break;

        }
    }

    /// <summary>
    /// Trims and appends the suffix, so " A(1) " becomes "A(1).Anzahl"; null gives an empty string.
    /// </summary>
    private string AddAnzahlProperty(string text)
    {
        if (text == null)
            return string.Empty;

        return text.Trim() + ".Anzahl";
    }

    /// <summary>
    /// Removes every occurrence of the suffix, not only a trailing one.
    /// </summary>
    private string RemoveAnzahlProperty(string text)
    {
        return text.Replace(".Anzahl", string.Empty);
    }

    /// <summary>
    /// The first RootIndexesCount counters belong to the root path and are kept. Each later counter
    /// number n (counted from 0 after those) takes Level[n], for every n when ReplaceAll is set, or
    /// only when n equals cLevel otherwise. "A(1).B(2).C(9)" with RootIndexesCount 1 and Level
    /// [3,4] gives "A(1).B(3).C(4)".
    /// </summary>
    private string ReplaceCounterProperty(string text, int cLevel, LevelCounter Level, bool ReplaceAll)
    {
        if (text == null)
            return string.Empty;

        // matchCounter is captured by the lambda and advances once per match, in left-to-right
        // order.
        var matchCounter = 0;
        return Regex.Replace(text, CounterPropertyReplacePattern, v =>
        {
            var level = matchCounter - Level.RootIndexesCount;

            var result = (matchCounter >= Level.RootIndexesCount && (level == cLevel || ReplaceAll))
                ? Level[level].ToString()
                : v.Value;

            matchCounter++;

            return result;
        });
    }

    /// <summary>
    /// "A(1).B( 2 )" gives 2; null gives 0.
    /// </summary>
    private int GetCounterPropertyCount(string text)
    {
        if (text == null)
            return 0;

        return Regex.Matches(text, CounterPropertyCountPattern).Count;
    }

    /// <summary>
    /// Queues every walk entry except items, whose content only serves as a prefix for nested paths
    /// and is never written. Entries resolved earlier are queued again, so each call refreshes
    /// every ContentResolved. Condition formulas are resolved only for sections.
    /// </summary>
    private async Task ReplaceReferenceTokens(Tokenizer tokenizer)
    {
        tokenizer.BeginCollection();

        foreach (var item in tagRefMapping.Where(x => x.tag.SdtType != SdtType.RepeatingSectionItem))
        {
            tokenizer.Collect(item.vm.Content, result => { item.vm.ContentResolved = result; });

            if (item.tag.SdtType == SdtType.RepeatingSection && item.vm.HasConditionFormula)
            {
                tokenizer.Collect(item.vm.ConditionFormula, result => { item.vm.ConditionFormulaResolved = result; });
            }
        }

        await tokenizer.ExecuteCollection();
    }

    /// <summary>
    /// Depth-first walk of one repeating section and everything under it. isRoot resets both maps
    /// and the counter, so each top-level section starts fresh. LevelUp is set only for an item's
    /// direct children: a section met there opens a new depth with index 0, while any other
    /// non-root section increments the index of the current depth.
    /// </summary>
    private async Task ProcessNode(Node node, Tokenizer tokenizer, bool isRoot, int cLevel,
        LevelCounter Level = null, bool LevelUp = false)

    {
        if (isRoot)
        {
            tagRefMapping.Clear();
            SdtItemsMapping.Clear();
            Level = new LevelCounter();
        }

        if (node is CompositeNode cn)
        {
            if (cn is StructuredDocumentTag sdt)
            {
                if (sdt.SdtType == SdtType.RepeatingSection)
                {
                    if (LevelUp)
                    {
                        Level.PushLevel();
                        cLevel++;

                        Level[cLevel] = 0;
                    }
                    else if (!isRoot)
                    {
                        Level.Increment(cLevel);
                    }

                    ResolveTokens(sdt, cLevel, Level);

                    // The count must be known before cloning, so the tokens gathered so far are
                    // resolved now. The last entry is this section's own, and its content ends in
                    // ".Anzahl".
                    await ReplaceReferenceTokens(tokenizer);

                    var item = tagRefMapping.Last().vm;

                    int itemsCount;
                    // A count that is not an integer ends the walk of this section: nothing is
                    // cloned and its children are not visited.
                    if (item == null || !int.TryParse(item.ContentResolved, out itemsCount))
                    {
                        return;
                    }

                    // Clones are appended before the children are collected, so ProcessNodes
                    // visits every instance.
                    await ProcessRepeatingSection(sdt, itemsCount, GetConditionResult(item));
                    await ProcessNodes(cn, tokenizer, cLevel, Level);
                }
                else if (sdt.SdtType == SdtType.RepeatingSectionItem)
                {
                    // Each item increments the index of its depth, so under a root section the
                    // items are numbered 1, 2, 3.
                    Level.Increment(cLevel);
                    ResolveTokens(sdt, cLevel, Level);

                    // LevelUp marks the item's direct children so that a nested section there
                    // opens a new depth.
                    await ProcessNodes(cn, tokenizer, cLevel, Level, true);
                }
                else
                {
                    ResolveTokens(sdt, cLevel, Level);
                    await ProcessNodes(cn, tokenizer, cLevel, Level);
                }
            }
            else
            {
                await ProcessNodes(cn, tokenizer, cLevel, Level);
            }
        }
    }

    private async Task ProcessNodes(CompositeNode parentNode, Tokenizer tokenizer, int cLevel, LevelCounter Level,
        bool LevelUp = false)
    {
        // The children are copied into an array first, because the walk clones and removes nodes
        // under this parent.
        var nodes = parentNode.GetChildNodes(NodeType.Any, false).ToArray();

        foreach (var item in nodes)
            await ProcessNode(item, tokenizer, false, cLevel, Level, LevelUp);
    }

    /// <summary>
    /// Only the first item is used as the template, and an exception is thrown when the section has
    /// no item.
    /// </summary>
    private async Task ProcessRepeatingSection(StructuredDocumentTag repSection, int ItemsCount, bool isVisible)
    {
        var rsItems = repSection.GetChildNodes(NodeType.Any, false).OfType<StructuredDocumentTag>()
            .Where(x => x.SdtType == SdtType.RepeatingSectionItem).ToArray();
        if (!rsItems.Any())
            throw new Exception();

        var itemNode = rsItems.First();
        var childTags = itemNode.GetChildNodes(NodeType.StructuredDocumentTag, true).OfType<StructuredDocumentTag>().ToArray();
        
        // TryAdd fails when the item is already mapped, either from an earlier visit or as a
        // descendant of a cloned outer item. Its descendants then keep their mapping to the
        // template, and no duplicate keys are added.
        if(SdtItemsMapping.TryAdd(itemNode, itemNode))
            foreach (var tag in childTags)
                SdtItemsMapping.Add(tag, tag);

        // Zero items or a false condition removes the item and then the whole section from the
        // document.
        if (ItemsCount == 0 || !isVisible)
        {
            repSection.RemoveChild(itemNode);
            repSection.Remove();

            return;
        }

        // The first item stays in place, so ItemsCount - 1 clones give ItemsCount instances; a
        // count of 3 adds two clones.
        for (var i = 0; i < ItemsCount - 1; i++)
        {
            var node = (StructuredDocumentTag)itemNode.Clone(true);
            repSection.AppendChild(node);
            SdtItemsMapping.Add(node, itemNode);
            
            var sdtChildTags = node.GetChildNodes(NodeType.StructuredDocumentTag, true).OfType<StructuredDocumentTag>().ToArray();
            // Clone descendants are paired with the template's by position, which relies on a deep
            // clone listing its tags in the same order.
            for(int j = 0; j < childTags.Length; j++)
                SdtItemsMapping.Add(sdtChildTags[j], childTags[j]);
        }

        await Task.CompletedTask;
    }

    /// <summary>
    /// Writes each entry's resolved content into its tag. Sections and items only carry counts and
    /// paths, so they are skipped. This must run after ReplaceReferenceTokens.
    /// </summary>
    private void ProcessTags()
    {
        foreach (var item in tagRefMapping.Where(x =>
                     x.tag.SdtType != SdtType.RepeatingSection && x.tag.SdtType != SdtType.RepeatingSectionItem))
        {
            ProcessStructuredDocumentTag(item.tag, item.vm);
        }
    }

    /// <summary>
    /// True when the tag lies inside a repeating section: such a tag is filled by the walk of that section.
    /// </summary>
    private static bool IsNestedRepeatingSection(StructuredDocumentTag tag)
    {
        // The check starts at the parent, so a top-level repeating section itself gives false.
        for (var parent = tag.ParentNode; parent != null; parent = parent.ParentNode)
            if (parent is StructuredDocumentTag { SdtType: SdtType.RepeatingSection })
                return true;
        return false;
    }

    private void ProcessStructuredDocumentTag(StructuredDocumentTag sdt, TemplateContentViewModel reference)
    {
        var doc = sdt.Document;

        // In Delete mode a false condition removes the tag. When the tag is its parent's only
        // child, the parent goes instead (for example a paragraph holding just the tag), so no
        // empty container is left.
        if (reference.ProcessMode == ContentProcessMode.Delete && reference.HasConditionFormula &&
            !GetConditionResult(reference))
        {
            if (sdt.ParentNode != null && sdt.ParentNode.LastChild == sdt.ParentNode.FirstChild)
                sdt.ParentNode.Remove();
            else
                sdt.Remove();

            
            return;
        }

        // With no resolved content the tag keeps what it has.
        if (reference.ContentResolved != null)
        {
            switch (sdt.SdtType)
            {
                case SdtType.RichText:
                case SdtType.PlainText:
                    // The current text is read only to pass to ProcessContent. Replace and Merge
                    // skip the read for paragraphs, cells and other nodes, but a run's text is
                    // always read.
                    string text = null;
                    try
                    {
                        switch (sdt.FirstChild)
                        {
                            case Paragraph p:
                                text = (reference.ProcessMode is ContentProcessMode.Replace or ContentProcessMode.Merge)
                                    ? null
                                    : p.Runs.FirstOrDefault()?.GetText();

                                break;

                            case Run run:
                                text = run.Text;

                                break;

                            case Cell cell:
                                text = (reference.ProcessMode is ContentProcessMode.Replace or ContentProcessMode.Merge)
                                    ? null
                                    : (cell.Paragraphs.FirstOrDefault() ?? cell.FirstChild) switch
                                    {
                                        Paragraph p => p.Runs.FirstOrDefault()?.GetText(),
                                        Run r => r.GetText(),
                                        { } n => n.GetText(),
                                        _ => throw new ArgumentOutOfRangeException()
                                    };

                                break;
                            case var n:
                                text = (reference.ProcessMode is ContentProcessMode.Replace or ContentProcessMode.Merge)
                                    ? null
                                    : n.GetText();

                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        // The combined value, with line breaks converted, replaces the runs of a
                        // paragraph, the text of a run or the content of a cell.
                        var value = CorrectedContentChars(ProcessContent(reference, text));
                        switch (sdt.FirstChild)
                        {
                            case Paragraph p:
                                p.Runs.Clear();
                                p.Runs.Add(new Run(doc, value));
                                
                                break;

                            case Run r:
                                r.Text = value;
                                
                                break;

                            case Cell c:
                                // A shallow copy of the first paragraph keeps its paragraph
                                // formatting without its runs; a cell with no paragraph first gets
                                // a new one.
                                var clone = c.FirstChild as Paragraph;
                                var firstParagraph = clone != null
                                    ? (Paragraph)clone.Clone(false)
                                    : new Paragraph(doc);

                                c.RemoveAllChildren();
                                firstParagraph.Runs.Add(new Run(doc, value));
                                c.Paragraphs.Add(firstParagraph);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    break;
                case SdtType.DropDownList:
                    // SelectedValue gets the list item whose value equals the resolved content, or
                    // null when none matches.
                    sdt.ListItems.SelectedValue = sdt.ListItems.FirstOrDefault(x => x.Value == reference.ContentResolved);
                    break;
                case SdtType.ComboBox:
                    sdt.ListItems.SelectedValue = sdt.ListItems.FirstOrDefault(x => x.Value == reference.ContentResolved);
                    break;
                case SdtType.Date:
                    DateTime d;
                    // Content that does not parse as a date leaves the tag unchanged.
                    if (DateTime.TryParse(reference.ContentResolved, out d))
                    {
                        sdt.FullDate = d;
                    }

                    break;
                case SdtType.Checkbox:
                    sdt.Checked = ProcessContent(reference, sdt.Checked);
                    break;
                case SdtType.Picture:
                    try
                    {
                        // The resolved content is decoded as base64 image data, and the first
                        // shape anywhere inside the tag receives it.
                        using var memStream = new MemoryStream(Convert.FromBase64String(reference.ContentResolved));

                        var shape = (Shape)sdt.GetChild(NodeType.Shape, 0, true);

                        shape.AspectRatioLocked = false;
                        shape.ImageData.SetImage(memStream);
                        // With the aspect lock released, the shape is sized to the size of the
                        // new image in points.
                        shape.Height = shape.ImageData.ImageSize.HeightPoints;
                        shape.Width = shape.ImageData.ImageSize.WidthPoints;
                        shape.AlternativeText = reference.WordName;

                        shape.WrapType = WrapType
                            .Inline;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine();
                    }

                    break;

                default:
                    throw new NotImplementedException($"Type {sdt.SdtType} not implemented.");
            }
        }
    }

    /// <summary>
    /// Windows line endings are replaced first so "a\r\nb" yields one line break rather than
    /// leaving a "\r". Remaining "\n" follow, and null passes through.
    /// </summary>
    private static string CorrectedContentChars(string value) =>
        value?.Replace(Environment.NewLine, ControlChar.LineBreak).Replace("\n", ControlChar.LineBreak);
    public override void SaveDocument(string fileName)
    {
        if (ServerMode)
        {
            // The extension is taken after the last dot; one that cannot be mapped falls back to
            // the template's format.
            Document.Save(fileName, GetSaveFormat(fileName.Split(".").Last()));
        }
        else
        {
            // The control saves in the template's own format whatever the file name says.
            RichEdit.SaveDocument(fileName, CurrentTemplateWordFormatDevExpress);
        }
    }

    public override void UnloadDocument()
    {
        if (ServerMode)
        {
            // Server mode drops the content by starting an empty Aspose document; UI mode clears
            // the control.
            Document = new Document();
        }
        else
        {
            RichEdit.CreateNewDocument(false);
        }
    }

    public override void SetUiControl(UIElement element)
    {
        if (element is RichEditControl rEdit)
        {
            UiControl = rEdit;
            // Attaching shows field codes, so merge fields stay visible as placeholders until a
            // preview switches to field results.
            RichEdit.CommandProvider.MailMergeShowAllFieldCodes.Execute(null);
        }
        else
        {
            throw new ArgumentException("Element must be from type RichEditControl");
        }
    }

    public override void ResetDocumentSource()
    {
        DocumentSource?.Dispose();
        // The stream belongs to this object after LoadDocument, so it is disposed here.
        DocumentSource = null;
    }

    public override async Task UpdateDataPreview(ITemplateDataSettings Settings)
    {
        // The splash screen stays up for the whole preview and is closed at the end.
        MainModule.ActivateSplashScreen("Platzhalter werden verarbeitet...", true, true, SplashScreenPosition.CenterPage);

        // Replace placeholder fields with values
        var tokenizer = Settings.PredefinedTokenizer;
        tokenizer.BeginCollection();

        // Repeating sections are left out because their contents need per-instance indexes and are
        // resolved during the section walk.
        foreach (var ci in TemplateItem.ContentItems.Where(x => x.WordReference is null || !x.WordReference.StartsWith("RS:")))
        {
            if (ci.HasConditionFormula)
                tokenizer.Collect(ci.ConditionFormula, Result => { ci.ConditionFormulaResolved = Result; });

            // Items without content get an empty resolved value, so later steps never see an
            // earlier result.
            if (ci.HasContent)
                tokenizer.Collect(ci.Content, Result => { ci.ContentResolved = Result ?? string.Empty; });
            else
                ci.ContentResolved = string.Empty;
        }

        await tokenizer.ExecuteCollection();

        MainModule.ActivateSplashScreen("Inhaltselemente werden verarbeitet...", true, true, SplashScreenPosition.CenterPage);

        var DynMergeData = new ExpandoObject();

        // Control updates are batched; the matching EndUpdate comes after the reload further down.
        if(!ServerMode)
            RichEdit.Document.BeginUpdate();

        Document.UpdateFields();

        foreach (var ci in TemplateItem.ContentItems)
        {
            // Delete-mode items are passed on even when their condition fails, because
            // ProcessStructuredDocumentTag removes the tag in exactly that case.
            if (GetConditionResult(ci) || ci.ProcessMode == ContentProcessMode.Delete)
            {
                if (ci.WordReference is not null)
                    {
                        await RecognizeMergeValue(Document, ci, DynMergeData);
                        await RecognizeValue(Document, ci, tokenizer);
                    }
            }
        }
        
        // With a null config only the document properties are set, and no custom XML part is
        // added.
        ProcessDocumentProperties(null);

        // Tell the server or control to hide all the placeholder replacements
        if (ServerMode || TemplateItem.FormFieldProcessType == FormFieldProcessType.Remove)
        {
            // RemoveSelfOnly unwraps each content control and keeps its content; ToArray lets the
            // removal run during the loop.
            foreach (var nd in Document.GetChildNodes(NodeType.StructuredDocumentTag, true)
                         .OfType<StructuredDocumentTag>().ToArray())
                nd.RemoveSelfOnly();


            // Reload document from ram to ensure clone of tags removed
            using var tmpStream = new MemoryStream();

            // The DOCX round trip rebuilds the Aspose document from the unwrapped state.
            Document.Save(tmpStream, SaveFormat.Docx);
            tmpStream.Position = 0;
            Document = new Document(tmpStream);
        }

        if (!ServerMode)
        {

            // DocumentSource is truncated and overwritten with the filled document, then rewound
            // so the control reads from its start.
            DocumentSource.SetLength(0);
            Document.Save(DocumentSource, SaveFormat.Docx);
            await DocumentSource.FlushAsync();
            DocumentSource.Seek(0, SeekOrigin.Begin);

            RichEdit.LoadDocument(DocumentSource, DevExpress.XtraRichEdit.DocumentFormat.Docx);

            // Merge fields are filled from a single record: the expando built by AddMergeProperty.
            RichEdit.MailMergeOptions.DataSource = new List<ExpandoObject>([DynMergeData]);
            RichEdit.MailMergeOptions.ViewMergedData = true;
            RichEdit.Document.UpdateAllFields();
            RichEdit.Document.Selection = RichEdit.Document.CreateRange(0, 0);

            RichEdit.Document.EndUpdate();

            RichEdit.CommandProvider.MailMergeShowAllFieldResults.Execute(null);

            if (TemplateItem.FormFieldProcessType == FormFieldProcessType.Remove)
            {
                // In Remove mode fields are turned into plain results after they have been shown.
                RichEdit.Document.UnlinkAllFields();
            }
        }

        MainModule.DeactivateSplashScreen();
    }

    /// <summary>
    /// Add an MailMerge property to the given VM
    /// </summary>
    /// <param name="expando"></param>
    /// <param name="reference"></param>
    public void AddMergeProperty(dynamic expando, TemplateContentViewModel reference)
    {
        // The expando is used through its dictionary view, keyed by the merge field name. An
        // existing string value is combined with the new content by ProcessContent, and a
        // non-string existing value is replaced by the resolved content.
        var itemExists = ((IDictionary<string, object>)expando).ContainsKey(reference.WordReference);
        var value = reference.ContentResolved;
        if (itemExists)
        {
            if (((IDictionary<string, object>)expando)[reference.WordReference] is string origin)

            value = ProcessContent(reference, origin);
        }

        value = CorrectedContentChars(value);
        ((IDictionary<string, object>)expando)[reference.WordReference] = value;
    }

    public override Task ProcessUnsupportedElements(Tokenizer Tokenizer, TemplateContentViewModel[] Elements)
    {
        // Nothing to process for Word templates; the task completes at once.
        return Task.CompletedTask;
    }

    private const string propNameCreated = "Created by Priletra.life";
    private const string propNameAppVersion = "AppVersion";
    

    public override void ProcessDocumentProperties(PriletraLifeConfiguration Config)
    {
        if (Config != null)
        {
            // A config is only passed by other callers; UpdateDataPreview passes null.
            var customPart = Document.CustomXmlParts.Add("Priletra.life.config", Config.SaveAsXml());
        }

        // The creation flag is added only once, while the application version (major.minor.build)
        // is added or overwritten on every call.
        if (!Document.CustomDocumentProperties.Contains(propNameCreated))
            Document.CustomDocumentProperties.Add(propNameCreated, true);

        if (!Document.CustomDocumentProperties.Contains(propNameAppVersion))
            Document.CustomDocumentProperties.Add(propNameAppVersion, App.Info.Version.ToString(3));
        else
            Document.CustomDocumentProperties[propNameAppVersion].Value = App.Info.Version.ToString(3);

        // Built-in properties are overwritten on every call with ActMandant's company name, the
        // template's Bezeichnung, the application name and the user's full name, or the user name
        // when that is null.
        Document.BuiltInDocumentProperties.Company = MainModule.ActMandant.Firmenname.ToString(" ");
        Document.BuiltInDocumentProperties.Subject = TemplateItem.Bezeichnung;
        Document.BuiltInDocumentProperties.NameOfApplication = "Priletra.life";
        Document.BuiltInDocumentProperties.Author = MainModule.ActUser.FullName ?? MainModule.ActUser.UserName;

    }

    public override void FixContentTypes()
    {
        foreach (var ContentItem in TemplateItem.ContentItems)
        {
            ContentItem.ContentType = GetContentType(ContentItem.WordReference, ContentItem.ContentType);
        }
    }

    private ContentTypes GetContentType(string reference, ContentTypes defaultType)
    {
        // An element's type is used only when exactly one element has that name; with no match or
        // several, the stored type stays.
        if (TemplateItem.UnsupportElements.Count(x => x.Name == reference) == 1)
        {
            return TemplateItem.UnsupportElements.Single(x => x.Name == reference).ContentType;
        }

        return defaultType;
    }

    /// <summary>
    /// A preview needs both an attached control and a loaded source stream.
    /// </summary>
    public override bool HasDocumentUi => RichEdit != null && DocumentSource != null;

    public override void SelectSheetOrPage(string PageNo)
    {
        throw new NotImplementedException("Hier muss noch was rein...");
    }

    public override string GetFileFormatExtension()
    {
        return ".docx";
    }

    public void SaveDocumentDx(Stream DataStream, string SaveFormat)
    {
        // PDF is exported by the control. Other extensions are mapped, and an unknown one falls
        // back to the template's format.
        if (SaveFormat.ToLower() == ".pdf")
        {
            RichEdit.ExportToPdf(DataStream);
        }
        else
        {
            var dxFormat = WordDocument.GetDocumentFormatFromFileExtension(SaveFormat);
            RichEdit.SaveDocument(DataStream,
                dxFormat != DevExpress.XtraRichEdit.DocumentFormat.Undefined ? dxFormat : CurrentTemplateWordFormatDevExpress);
        }
    }

    /// <summary>
    /// Captures the name between DOCVARIABLE and the first switch, so " DOCVARIABLE Name \*
    /// MERGEFORMAT" gives "Name". A code without a \* switch does not match.
    /// </summary>
    private static readonly Regex DocVariableRegex =
        new Regex(@"DOCVARIABLE\s+(?<content>[^\\]+)\s+\\\*.*", RegexOptions.Compiled);


    internal DevExpress.XtraRichEdit.DocumentFormat
        ConvertAsposeToDxRichEditFormat(SaveFormat? AsposeFormat = null)
    {
        // Only the template-style formats and WordML have their own mapping; every other value,
        // including null, becomes Docx.
        return AsposeFormat switch
        {
            SaveFormat.Dot  => DevExpress.XtraRichEdit.DocumentFormat.Dot,
            SaveFormat.Dotm => DevExpress.XtraRichEdit.DocumentFormat.Dotm,
            SaveFormat.Dotx => DevExpress.XtraRichEdit.DocumentFormat.Dotx,
            SaveFormat.FlatOpc => DevExpress.XtraRichEdit.DocumentFormat.FlatOpc,
            SaveFormat.FlatOpcTemplate => DevExpress.XtraRichEdit.DocumentFormat.FlatOpcTemplate,
            SaveFormat.WordML => DevExpress.XtraRichEdit.DocumentFormat.WordML,
            _ => DevExpress.XtraRichEdit.DocumentFormat.Docx
        };
    }


    public override void ScrollFieldIntoView(TemplateContentViewModel reference)
    {
        if (RichEdit == null || reference == null)
            return;

        try
        {
            var doc = RichEdit.Document;
            DocumentRange range;

            if (reference.ContentType == ContentTypes.MergeField)
            {
                // WordReferenz: Mergefeldname
                var mergeField = doc.Fields.OfType<MergeField>()
                    .FirstOrDefault(f => f.GetFieldName() == reference.WordReference);
                range = mergeField?.Range;
            }
            else if (reference.WordReference?.StartsWith("SDT:") == true)
            {
                // WordReferenz: "SDT:<id>"
                var sdt = doc.ContentControls
                    .FirstOrDefault(c => $"SDT:{GetModelControlBaseID(c)}" == reference.WordReference);
                range = sdt?.Range;
            }
            else
            {
                // WordReferenz: DocVariable/MergeField prefix
                var doc_var = doc.Fields
                    .OfType<NativeField>()
                    .FirstOrDefault(f => GetFieldName(f) == reference.WordReference);
                range = doc_var?.Range;
            }

            if (range != null)
            {
                // The flag is cleared before the selection moves in code.
                TemplateItem.View.ViewModel.IsUserInitiatedTextSelection = false;

                RichEdit.Document.CaretPosition = range.Start;
                RichEdit.Document.Selection = range;
                RichEdit.ScrollToCaret();
            }
        }
        catch (Exception ex)
        {
            // Any failure is only written to the console, and the view does not scroll.
            Console.WriteLine(ex);
        }
    }

    private int GetModelControlBaseID(ContentControlBase item)
    {
        // Reads the non-public ModelControlBase property by reflection; 0 is returned when the
        // property does not exist or its value is null.
        var modelProperty = typeof(NativeContentControlBase).GetProperty("ModelControlBase",
            BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty);

        if (modelProperty != null)
            return ((DevExpress.XtraRichEdit.Model.ContentControlBase)modelProperty.GetValue(item))?.ID ?? 0;

        return 0;
    }

    private string GetFieldName(NativeField item)
    {
        // Reads the non-public Field property by reflection to get the field's name; null when the
        // property, the field or its properties are missing.
        var fieldProperty = typeof(NativeField).GetProperty("Field",
            BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty);

        if (fieldProperty != null)
            return ((DevExpress.XtraRichEdit.Model.Field)fieldProperty.GetValue(item))?.FieldProperties?.Name;

        return null;
    }

    public override void Initialize()
    {
        // Only server mode needs an Aspose document here; UI mode works through the control.
        if (ServerMode)
            Document = new Document();
    }

    public override void TrySelectContentElement(UIElement element, bool isDelegated)
    {
        var undelegatedRangeElement = ((RichEditControl)element).Document;

        // Delegated selections are ignored.
        if (!isDelegated)
            trySelectContentElement(undelegatedRangeElement);
    }

    private void trySelectContentElement(DevExpress.XtraRichEdit.API.Native.Document doc)
    {
        // For each selection the main document is searched first. When nothing matches, the text
        // boxes of all shapes are searched, but a hit there does not stop the loop.
        foreach (var selectionRange in doc.Selections)
        {
            if (trySelectContentElementCore(doc, selectionRange))
                return;

            foreach (var shapeItem in doc.Shapes)
            {
                var shapeSubDoc = shapeItem.ShapeFormat?.TextBox?.Document;
                if (shapeSubDoc != null)
                    trySelectContentElementCore(shapeSubDoc, selectionRange);
            }
        }
    }


    private bool trySelectContentElementCore(SubDocument doc, DocumentRange position)
    {
        // The search order is form field by name, content control by ID, merge field by name, then
        // any field by its DOCVARIABLE name and by its internal name. The first content item found
        // wins.
        var field = doc.FormFields.FirstOrDefault(x => x.Range.Contains(position.Start));
        if (field != null)
        {
            if (SelectDependedContentItem(field.Name))
                return true;
        }

        var controlBase = doc.ContentControls.FirstOrDefault(x => CheckRange(position, x));
        if (controlBase != null)
        {
            // EndsWith lets the bare ID match both "SDT:<id>" and "RS:<id>" references.
            if (SelectDependedContentItem((GetModelControlBaseID(controlBase)).ToString(),
                    true))
                return true;
        }

        var mergeField = doc.Fields.OfType<MergeField>().FirstOrDefault(x => CheckRange(position, x));
        if (mergeField != null)
        {
            if (SelectDependedContentItem(mergeField.GetFieldName(), type: ContentTypes.MergeField))
                return true;
        }

        var docVar = doc.Fields.OfType<NativeField>().FirstOrDefault(x => CheckRange(position, x));
        if (docVar != null)
        {
            if (SelectDependedContentItem(GetContentFomDocVariable(doc.GetText(docVar.CodeRange)),
                    type: ContentTypes.DocVariable))
                return true;

            if (SelectDependedContentItem(GetFieldName(docVar)))
                return true;
        }

        return false;
    }

    private static bool CheckRange(DocumentRange position, ContentControlBase x)
    {
        try
        {
            // Reading a range can throw ArgumentOutOfRangeException; that case counts as no match.
            return x.Range != null && x.Range.Contains(position.Start);
        }
        catch (ArgumentOutOfRangeException ex)
        {
            return false;
        }
    }

    private static bool CheckRange(DocumentRange position, Field x)
    {
        try
        {
            // Same rule as the content control overload: an ArgumentOutOfRangeException counts as
            // no match.
            return x.Range != null && x.Range.Contains(position.Start);
        }
        catch (ArgumentOutOfRangeException ex)
        {
            return false;
        }
    }

    private string GetContentFomDocVariable(string text)
    {
        var m = DocVariableRegex.Match(text);

        // Null when the field code does not match the pattern.
        return m.Success ? m.Groups["content"].Value.Trim() : null;
    }

    private bool SelectDependedContentItem(string reference, bool useEndsWith = false, ContentTypes? type = null)
    {
        if (reference is null)
            return false;

        // The first content item that matches the reference, exactly or by its ending, and the
        // content type if one is given becomes the selected item; a null reference selects
        // nothing.
        var vm = TemplateItem.ContentItems.FirstOrDefault(x =>
            (useEndsWith ? x.WordReference?.EndsWith(reference) == true : x.WordReference == reference) &&
            (type.HasValue ? x.ContentType == type.Value : true));

        if (vm is not null)
        {
            TemplateItem.SelectedContentItem = vm;
            return true;
        }

        return false;
    }
}
