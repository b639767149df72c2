// Stand-in for Aspose.Words.Fields: the fields of a .docx (complex fields and simple fields), with merge fields,
// document variables and the legacy form fields (text input, check box, drop-down). Results are read and written as
// the document holds them; computing a field's result is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.Fields
{
    /// <summary>
    /// Read walks every run and simple field under the given roots. It keeps a stack of open
    /// complex fields, so the runs between a begin, a separate and an end mark are gathered into
    /// one Field, with nested fields handled in turn. Each field is yielded when its end run is
    /// met, and Create then picks its class from the code text. FieldCollection and
    /// FormFieldCollection build their lists once from Read when constructed. FormField wraps a
    /// Field and finds its form data on the field char of the begin run.
    /// </summary>
    public enum FieldType
    {
        FieldNone, FieldCannotParse, FieldMergeField, FieldDocVariable, FieldFormTextInput, FieldFormCheckBox, FieldFormDropDown,
        FieldDate, FieldTime, FieldPage, FieldNumPages, FieldFileName, FieldUserName, FieldHyperlink, FieldIf, FieldRef,
        FieldToc, FieldIncludePicture, FieldAuthor, FieldTitle, FieldSeq, FieldMacroButton, FieldQuote, FieldFormula, FieldUnknown,
    }

    public class Field
    {
        internal Document Doc;
        internal W.SimpleField Simple;
        internal List<W.Run> Begin = new(), Code = new(), Separate = new(), ResultRuns = new(), End = new();

        internal string CodeText => Simple != null ? Simple.Instruction?.Value ?? "" : string.Concat(Code.SelectMany(r => r.Elements<W.FieldCode>()).Select(c => c.Text));

        public FieldType Type => TypeOf(CodeText);

        internal static FieldType TypeOf(string code)
        {
            var word = code.Trim().Split(' ', 2)[0].ToUpperInvariant();
            // INCLUDEPICTURE is not listed, so it comes out as FieldUnknown, whereas Aspose.Words
            // reports it as FieldIncludePicture.
            return word switch
            {
                "MERGEFIELD" => FieldType.FieldMergeField,
                "DOCVARIABLE" => FieldType.FieldDocVariable,
                "FORMTEXT" => FieldType.FieldFormTextInput,
                "FORMCHECKBOX" => FieldType.FieldFormCheckBox,
                "FORMDROPDOWN" => FieldType.FieldFormDropDown,
                "DATE" => FieldType.FieldDate,
                "TIME" => FieldType.FieldTime,
                "PAGE" => FieldType.FieldPage,
                "NUMPAGES" => FieldType.FieldNumPages,
                "FILENAME" => FieldType.FieldFileName,
                "USERNAME" => FieldType.FieldUserName,
                "HYPERLINK" => FieldType.FieldHyperlink,
                "IF" => FieldType.FieldIf,
                "REF" => FieldType.FieldRef,
                "TOC" => FieldType.FieldToc,
                "AUTHOR" => FieldType.FieldAuthor,
                "TITLE" => FieldType.FieldTitle,
                "SEQ" => FieldType.FieldSeq,
                "MACROBUTTON" => FieldType.FieldMacroButton,
                "QUOTE" => FieldType.FieldQuote,
                "=" => FieldType.FieldFormula,
                "" => FieldType.FieldNone,
                _ => FieldType.FieldUnknown,
            };
        }

        /// <summary>The argument after the field's name, without quotes and switches.</summary>
        internal string Argument
        {
            get
            {
                var parts = CodeText.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2) return "";
                var rest = parts[1].Trim();
                if (rest.StartsWith('"'))
                {
                    var close = rest.IndexOf('"', 1);
                    return close > 0 ? rest.Substring(1, close - 1) : rest.Trim('"');
                }
                return rest.Split(' ')[0];
            }
        }

        public string GetFieldCode() => CodeText;

        public string Result
        {
            get => Simple != null ? Node.TextOf(Simple) : string.Concat(ResultRuns.Select(Node.TextOf));
            set
            {
                var runs = Simple != null ? Simple.Elements<W.Run>().ToList() : ResultRuns;
                if (runs.Count == 0)
                {
                    var run = new W.Run();
                    if (Simple != null) Simple.AppendChild(run);
                    else (Separate.LastOrDefault() ?? Code.LastOrDefault() ?? Begin.Last()).InsertAfterSelf(run);
                    runs.Add(run);
                }
                new Run(Doc, runs[0]).Text = value;
                foreach (var extra in runs.Skip(1).ToList())
                {
                    extra.Remove();
                    runs.Remove(extra);
                }
            }
        }

        /// <summary>Keeps the result text as plain runs and drops the field.</summary>
        public bool Unlink()
        {
            if (Simple != null)
            {
                foreach (var child in Simple.ChildElements.ToList())
                {
                    child.Remove();
                    Simple.InsertBeforeSelf(child);
                }
                Simple.Remove();
                return true;
            }
            foreach (var run in Begin.Concat(Code).Concat(Separate).Concat(End))
                run.Remove();
            return true;
        }

        public void Remove()
        {
            if (Simple != null)
                Simple.Remove();
            else
                foreach (var run in Begin.Concat(Code).Concat(Separate).Concat(ResultRuns).Concat(End))
                    run.Remove();
        }

        public void Update() { }

        internal static IEnumerable<Field> Read(Document doc, IEnumerable<OpenXmlElement> roots)
        {
            foreach (var root in roots)
            {
                var open = new Stack<(Field Field, bool Separated)>();
                foreach (var element in root.Descendants().Where(e => e is W.Run or W.SimpleField))
                {
                    if (element is W.SimpleField simple)
                    {
                        yield return Create(doc, simple.Instruction?.Value ?? "", f => f.Simple = simple);
                        continue;
                    }
                    var run = (W.Run)element;
                    var fieldChar = run.GetFirstChild<W.FieldChar>();
                    if (fieldChar?.FieldCharType?.Value == W.FieldCharValues.Begin)
                    {
                        var field = new Field { Doc = doc };
                        field.Begin.Add(run);
                        open.Push((field, false));
                    }
                    else if (open.Count == 0)
                        continue;
                    else if (fieldChar?.FieldCharType?.Value == W.FieldCharValues.Separate)
                    {
                        var top = open.Pop();
                        top.Field.Separate.Add(run);
                        open.Push((top.Field, true));
                    }
                    else if (fieldChar?.FieldCharType?.Value == W.FieldCharValues.End)
                    {
                        var top = open.Pop();
                        top.Field.End.Add(run);
                        yield return Create(doc, top.Field.CodeText, null, top.Field);
                    }
                    else
                    {
                        var top = open.Peek();
                        if (top.Separated) top.Field.ResultRuns.Add(run);
                        else if (run.Elements<W.FieldCode>().Any()) top.Field.Code.Add(run);
                    }
                }
            }
        }

        private static Field Create(Document doc, string code, Action<Field> init, Field read = null)
        {
            // Only merge fields and document variables get their own class; every other type stays
            // a plain Field, while Aspose.Words gives most field types a class of their own.
            Field field = TypeOf(code) switch
            {
                FieldType.FieldMergeField => new FieldMergeField(),
                FieldType.FieldDocVariable => new FieldDocVariable(),
                _ => new Field(),
            };
            field.Doc = doc;
            if (read != null)
            {
                field.Begin = read.Begin; field.Code = read.Code; field.Separate = read.Separate; field.ResultRuns = read.ResultRuns; field.End = read.End;
            }
            init?.Invoke(field);
            return field;
        }
    }

    public class FieldMergeField : Field
    {
        public string FieldName => Argument;

        /// <summary>The field name without a "TableStart:"/"TableEnd:" or "Image:" style prefix.</summary>
        public string FieldNameNoPrefix => FieldName.Contains(':') ? FieldName.Substring(FieldName.IndexOf(':') + 1) : FieldName;
    }

    public class FieldDocVariable : Field
    {
        public string VariableName => Argument;
    }

    public class FieldCollection : IEnumerable<Field>
    {
        private readonly List<Field> _fields;

        internal FieldCollection(Document doc, IEnumerable<OpenXmlElement> roots) { _fields = Field.Read(doc, roots).ToList(); }

        public int Count => _fields.Count;

        public Field this[int index] => _fields[index];

        /// <summary>
        /// Clear takes each field out of the document but keeps it in this list, so Count is
        /// unchanged afterwards; in Aspose.Words the collection is emptied as well.
        /// </summary>
        public void Clear() => _fields.ForEach(f => f.Remove());

        public IEnumerator<Field> GetEnumerator() => _fields.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DropDownItemCollection : IEnumerable<string>
    {
        private readonly W.DropDownListFormField _list;

        internal DropDownItemCollection(W.DropDownListFormField list) { _list = list; }

        private IEnumerable<string> Items => _list?.Elements<W.ListEntryFormField>().Select(e => e.Val?.Value) ?? Enumerable.Empty<string>();

        public int Count => Items.Count();

        public string this[int index] => Items.ElementAt(index);

        public int IndexOf(string value) => Items.ToList().IndexOf(value);

        public bool Contains(string value) => Items.Contains(value);

        public IEnumerator<string> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A legacy form field (FORMTEXT, FORMCHECKBOX, FORMDROPDOWN) with its form data.</summary>
    public class FormField
    {
        private readonly Field _field;

        internal FormField(Field field) { _field = field; }

        private W.FormFieldData Data => _field.Begin.FirstOrDefault()?.GetFirstChild<W.FieldChar>()?.FormFieldData;

        public FieldType Type => _field.Type;

        public string Name
        {
            get => Data?.GetFirstChild<W.FormFieldName>()?.Val?.Value ?? "";
            set
            {
                if (Data == null) return;
                var name = Data.GetFirstChild<W.FormFieldName>() ?? Data.AppendChild(new W.FormFieldName());
                name.Val = value;
            }
        }

        public string Result
        {
            get => Type switch
            {
                FieldType.FieldFormCheckBox => Checked ? "1" : "0",
                FieldType.FieldFormDropDown => DropDownSelectedIndex >= 0 && DropDownSelectedIndex < DropDownItems.Count ? DropDownItems[DropDownSelectedIndex] : "",
                _ => _field.Result,
            };
            set => _field.Result = value;
        }

        public string StatusText => Data?.GetFirstChild<W.StatusText>()?.Val?.Value;

        public string HelpText => Data?.GetFirstChild<W.HelpText>()?.Val?.Value;

        private W.CheckBox CheckBoxData => Data?.GetFirstChild<W.CheckBox>();

        public bool Checked
        {
            get
            {
                var box = CheckBoxData;
                var state = box?.GetFirstChild<W.Checked>() ?? (OpenXmlLeafElement)box?.GetFirstChild<W.DefaultCheckBoxFormFieldState>();
                return state switch
                {
                    W.Checked c => c.Val == null || c.Val.Value,
                    W.DefaultCheckBoxFormFieldState d => d.Val == null || d.Val.Value,
                    _ => false,
                };
            }
            set
            {
                var box = CheckBoxData;
                if (box == null) return;
                var state = box.GetFirstChild<W.Checked>() ?? box.AppendChild(new W.Checked());
                state.Val = value;
            }
        }

        public DropDownItemCollection DropDownItems => new(Data?.GetFirstChild<W.DropDownListFormField>());

        public int DropDownSelectedIndex
        {
            get => Data?.GetFirstChild<W.DropDownListFormField>()?.GetFirstChild<W.DropDownListSelection>()?.Val?.Value ?? 0;
            set
            {
                var list = Data?.GetFirstChild<W.DropDownListFormField>();
                if (list == null) return;
                var selection = list.GetFirstChild<W.DropDownListSelection>() ?? list.PrependChild(new W.DropDownListSelection());
                selection.Val = value;
            }
        }

        /// <summary>
        /// The value is stored through ToString alone, whereas Aspose.Words first applies the text
        /// input's format before storing it in the result.
        /// </summary>
        public void SetTextInputValue(object newValue) => _field.Result = newValue?.ToString() ?? "";

        public void RemoveField() => _field.Remove();
    }

    public class FormFieldCollection : IEnumerable<FormField>
    {
        private readonly List<FormField> _fields;

        internal FormFieldCollection(Document doc, IEnumerable<OpenXmlElement> roots)
        {
            _fields = Field.Read(doc, roots)
                .Where(f => f.Type is FieldType.FieldFormTextInput or FieldType.FieldFormCheckBox or FieldType.FieldFormDropDown)
                .Select(f => new FormField(f)).ToList();
        }

        public int Count => _fields.Count;

        public FormField this[int index] => _fields[index];

        public FormField this[string name] => _fields.FirstOrDefault(f => f.Name == name);

        public IEnumerator<FormField> GetEnumerator() => _fields.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
