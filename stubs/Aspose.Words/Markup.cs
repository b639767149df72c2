// Stand-in for Aspose.Words.Markup: content controls (structured document tags) of a .docx with their kind, tag,
// title, id, list items, date, check box state and repeating sections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;
using W14 = DocumentFormat.OpenXml.Office2010.Word;
using W15 = DocumentFormat.OpenXml.Office2013.Word;

namespace Aspose.Words.Markup
{
    public enum SdtType
    {
        None, Bibliography, Citation, Equation, DropDownList, ComboBox, Date, BuildingBlockGallery, DocPartObj, Group, Picture,
        RichText, PlainText, Checkbox, RepeatingSection, RepeatingSectionItem, EntityPicker,
    }

    public class SdtListItem
    {
        public SdtListItem(string displayText, string value)
        {
            DisplayText = displayText;
            Value = value;
        }

        public SdtListItem(string value) : this(value, value) { }

        public string DisplayText { get; }

        public string Value { get; }
    }

    public class SdtListItemCollection : IEnumerable<SdtListItem>
    {
        private readonly StructuredDocumentTag _tag;

        internal SdtListItemCollection(StructuredDocumentTag tag) { _tag = tag; }

        private OpenXmlElement List => (OpenXmlElement)_tag.Properties?.GetFirstChild<W.SdtContentDropDownList>() ?? _tag.Properties?.GetFirstChild<W.SdtContentComboBox>();

        private IEnumerable<SdtListItem> Items => List?.Elements<W.ListItem>().Select(i => new SdtListItem(i.DisplayText?.Value ?? i.Value?.Value, i.Value?.Value))
                                                  ?? Enumerable.Empty<SdtListItem>();

        public int Count => Items.Count();

        public SdtListItem this[int index] => Items.ElementAt(index);

        /// <summary>Choosing an item shows its display text in the control.</summary>
        public SdtListItem SelectedValue
        {
            get
            {
                var text = _tag.GetText().TrimEnd('\r', '\a');
                return Items.FirstOrDefault(i => i.DisplayText == text);
            }
            set
            {
                if (value != null)
                    _tag.SetText(value.DisplayText);
            }
        }

        public void Add(SdtListItem item) => List?.AppendChild(new W.ListItem { DisplayText = item.DisplayText, Value = item.Value });

        public IEnumerator<SdtListItem> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class StructuredDocumentTag : CompositeNode
    {
        internal StructuredDocumentTag(Document doc, W.SdtElement element) : base(doc, element) { }

        internal W.SdtProperties Properties => El.GetFirstChild<W.SdtProperties>();

        internal override OpenXmlElement Container
            => El.ChildElements.FirstOrDefault(e => e is W.SdtContentBlock or W.SdtContentRun or W.SdtContentCell or W.SdtContentRow)
               ?? El.AppendChild<OpenXmlElement>(El is W.SdtRun ? new W.SdtContentRun() : new W.SdtContentBlock());

        public override NodeType NodeType => NodeType.StructuredDocumentTag;

        public SdtType SdtType
        {
            get
            {
                var p = Properties;
                if (p == null) return SdtType.RichText;
                foreach (var child in p.ChildElements)
                {
                    switch (child)
                    {
                        case W.SdtContentText: return SdtType.PlainText;
                        case W.SdtContentDate: return SdtType.Date;
                        case W.SdtContentDropDownList: return SdtType.DropDownList;
                        case W.SdtContentComboBox: return SdtType.ComboBox;
                        case W.SdtContentPicture: return SdtType.Picture;
                        case W.SdtContentDocPartObject: return SdtType.DocPartObj;
                        case W.SdtContentDocPartList: return SdtType.BuildingBlockGallery;
                        case W.SdtContentGroup: return SdtType.Group;
                        case W.SdtContentCitation: return SdtType.Citation;
                        case W.SdtContentBibliography: return SdtType.Bibliography;
                        case W.SdtContentEquation: return SdtType.Equation;
                        case W14.SdtContentCheckBox: return SdtType.Checkbox;
                        case W15.SdtRepeatedSection: return SdtType.RepeatingSection;
                        case W15.SdtRepeatedSectionItem: return SdtType.RepeatingSectionItem;
                    }
                }
                return SdtType.RichText;
            }
        }

        public int Id
        {
            get => Properties?.GetFirstChild<W.SdtId>()?.Val?.Value ?? 0;
            set
            {
                var p = Properties ?? El.PrependChild(new W.SdtProperties());
                (p.GetFirstChild<W.SdtId>() ?? p.AppendChild(new W.SdtId())).Val = value;
            }
        }

        public string Tag
        {
            get => Properties?.GetFirstChild<W.Tag>()?.Val?.Value ?? "";
            set
            {
                var p = Properties ?? El.PrependChild(new W.SdtProperties());
                (p.GetFirstChild<W.Tag>() ?? p.AppendChild(new W.Tag())).Val = value;
            }
        }

        public string Title
        {
            get => Properties?.GetFirstChild<W.SdtAlias>()?.Val?.Value ?? "";
            set
            {
                var p = Properties ?? El.PrependChild(new W.SdtProperties());
                (p.GetFirstChild<W.SdtAlias>() ?? p.AppendChild(new W.SdtAlias())).Val = value;
            }
        }

        public bool IsShowingPlaceholderText => Properties?.GetFirstChild<W.ShowingPlaceholder>() != null;

        /// <summary>
        /// For a control that is neither a drop-down list nor a combo box, this stub gives an empty
        /// collection whose Add does nothing. Aspose.Words throws when ListItems is used on such a
        /// control.
        /// </summary>
        public SdtListItemCollection ListItems => new(this);

        public DateTime FullDate
        {
            get
            {
                var date = Properties?.GetFirstChild<W.SdtContentDate>()?.FullDate;
                return date?.Value ?? DateTime.MinValue;
            }
            set
            {
                var date = Properties?.GetFirstChild<W.SdtContentDate>();
                if (date == null) return;
                date.FullDate = value;
                var format = date.GetFirstChild<W.DateFormat>()?.Val?.Value;
                SetText(value.ToString(string.IsNullOrEmpty(format) ? "d" : format.Replace("TT", "dd").Replace("JJJJ", "yyyy")));
            }
        }

        /// <summary>
        /// On a control that is not a check box, this stub reads false and ignores a set, while
        /// Aspose.Words throws for any control type other than Checkbox.
        /// </summary>
        public bool Checked
        {
            get => Properties?.GetFirstChild<W14.SdtContentCheckBox>()?.GetFirstChild<W14.Checked>()?.Val?.Value == W14.OnOffValues.One
                   || Properties?.GetFirstChild<W14.SdtContentCheckBox>()?.GetFirstChild<W14.Checked>()?.Val?.Value == W14.OnOffValues.True;
            set
            {
                var box = Properties?.GetFirstChild<W14.SdtContentCheckBox>();
                if (box == null) return;
                var state = box.GetFirstChild<W14.Checked>() ?? box.AppendChild(new W14.Checked());
                state.Val = value ? W14.OnOffValues.One : W14.OnOffValues.Zero;
                SetText(value ? "\u2612" : "\u2610");
            }
        }

        /// <summary>Writes the text into the first run of the content (kept formatting) and empties the other runs.</summary>
        internal void SetText(string text)
        {
            Properties?.GetFirstChild<W.ShowingPlaceholder>()?.Remove();
            var runs = Container.Descendants<W.Run>().ToList();
            if (runs.Count == 0)
            {
                var run = new W.Run();
                var paragraph = Container.Descendants<W.Paragraph>().FirstOrDefault();
                if (paragraph != null) paragraph.AppendChild(run);
                else if (Container is W.SdtContentRun) Container.AppendChild(run);
                else Container.AppendChild(new W.Paragraph(run));
                runs.Add(run);
            }
            new Run(Doc, runs[0]).Text = text;
            foreach (var extra in runs.Skip(1))
                extra.Remove();
        }

        public void RemoveSelfOnly()
        {
            foreach (var child in Container.ChildElements.ToList())
            {
                child.Remove();
                El.InsertBeforeSelf(child);
            }
            El.Remove();
        }
    }

    public class StructuredDocumentTagCollection : IEnumerable<StructuredDocumentTag>
    {
        private readonly List<StructuredDocumentTag> _tags;

        internal StructuredDocumentTagCollection(Document doc, IEnumerable<OpenXmlElement> roots)
        {
            _tags = roots.SelectMany(r => r.Descendants<W.SdtElement>()).Select(e => new StructuredDocumentTag(doc, e)).ToList();
        }

        public int Count => _tags.Count;

        public StructuredDocumentTag this[int index] => _tags[index];

        public StructuredDocumentTag GetById(int id) => _tags.FirstOrDefault(t => t.Id == id);

        public StructuredDocumentTag GetByTag(string tag) => _tags.FirstOrDefault(t => t.Tag == tag);

        public StructuredDocumentTag GetByTitle(string title) => _tags.FirstOrDefault(t => t.Title == title);

        public IEnumerator<StructuredDocumentTag> GetEnumerator() => _tags.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
