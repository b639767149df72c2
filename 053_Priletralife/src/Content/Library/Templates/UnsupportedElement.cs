/*
 * Captures a form element as one XML-serializable record of kind, content type, name, title and
 * option list. The element can come from an Excel shape, a PDF form field, or a Word form field,
 * merge field, document variable or content control. Each source has its own constructor that maps
 * the native type onto UnsupportedElementType and ContentTypes. Unhandled Excel shapes, Word form
 * field types and content-control types throw. Reference and ReferenceCompatible render the record
 * as a brace token. SetExcelValue later writes text back into a shape, relying on the Type and
 * InputElements that the Excel constructor captured.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Pdf.Forms;
using Aspose.Words.Fields;
using Aspose.Words.Markup;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Field = Aspose.Words.Fields.Field;

namespace Priletra.life.Content.Library.Templates;

[Serializable]
public class UnsupportedElement
{
  public static Type[] UnsupportedFieldTypes = { typeof(Field), typeof(FormField), typeof(FieldMergeField) };

  /// <summary>
  /// Each listed type has a case in the StructuredDocumentTag constructor, which throws for any
  /// other content-control type.
  /// </summary>
  public static SdtType[] SupportedWordSdtTypes =
  {
    SdtType.PlainText, SdtType.RichText, SdtType.Checkbox, SdtType.ComboBox, SdtType.DropDownList, SdtType.Date,
    SdtType.Picture, SdtType.RepeatingSection
  };

  /// <summary>
  /// Each listed field type is handled either by its own constructor or by a case in the FormField
  /// constructor.
  /// </summary>
  public static FieldType[] SupportedWordFieldTypes =
  {
    FieldType.FieldMergeField, FieldType.FieldDocVariable, FieldType.FieldFormTextInput, FieldType.FieldFormCheckBox,
    FieldType.FieldFormDropDown
  };

  private static int NodeIdCounter;

  public UnsupportedElement()
  {
  }

  public UnsupportedElementType Type { get; set; }

  [XmlIgnore]
  public ContentTypes ContentType { get; set; }

  /// <summary>
  /// Holds the option texts of a combo box or radio group, or the flattened cell values of an Excel
  /// input range; stays null when there is nothing to list.
  /// </summary>
  public string[] InputElements { get; set; }

  public string Name { get; set; }

  /// <summary>
  /// Set only by EnsureUniqueName, and only when a counter suffix had to be added.
  /// </summary>
  public bool HasCorrectedName { get; set; }

  public string Title { get; set; }

  /// <summary>
  /// Filled only by the content-control constructor, when the control's title starts with "##".
  /// </summary>
  public string Content { get; set; }

  /// <summary>
  /// Prefers Title and falls back to Name when Title is blank, then normalizes the result.
  /// </summary>
  [XmlIgnore]
  public string DisplayName =>
    TemplateViewModel.NormalizeReferenceName(string.IsNullOrWhiteSpace(Title) ? Name : Title);

  public UnsupportedElement(Shape Element, Worksheet Sheet)
  {
    ParseElementType(Element, Sheet);
  }

  private void ParseElementType(Shape Shape, Worksheet Sheet)
  {
    // Only these five control kinds are accepted; any other shape throws NotSupportedException
    // before any property is set.
    Type = Shape switch
    {
      TextBox => UnsupportedElementType.TextBox,
      ComboBox => UnsupportedElementType.ComboBox,
      CheckBox => UnsupportedElementType.CheckBox,
      RadioButton => UnsupportedElementType.RadioButton,
      Spinner => UnsupportedElementType.Spinner,
      _ => throw new NotSupportedException($"Unsupported element from type {Shape.GetType()} is not supported.")
    };

    Name = Shape.Name;
    Title = Shape.Title;

    InputElements = GetValuesFromInputRange(Sheet, Shape.InputRange);

    // Anchors the element to its upper-left cell; with zero-based indices, row 2 and column 1 give
    // "B3".
    CellReference = Sheet.Cells[Shape.UpperLeftRow, Shape.UpperLeftColumn].Name;
  }

  public string CellReference { get; set; }

  [XmlIgnore]
  public string Reference => $"{{{EnumHelper<UnsupportedElementType>.GetShortName(Type)}:{Name}:{CellReference}}}";

  [XmlIgnore]
  public string ReferenceCompatible => $"{{{EnumHelper<UnsupportedElementType>.GetShortName(Type)}:{Name}}}";

  private string[] GetValuesFromInputRange(Worksheet CurrentSheet, string InputRange)
  {
    if (string.IsNullOrEmpty(InputRange))
      return null;

    var CurrentWorksheet = CurrentSheet;
    var RangeString = InputRange;

    // A range given as "Sheet!A1:A5" is resolved on the sheet with that name (or, failing that,
    // that code name), not on the shape's own sheet.
    if (InputRange.Contains("!"))
    {
      CurrentWorksheet = CurrentWorksheet.Workbook.Worksheets[InputRange.Split('!')[0]]
                         ?? CurrentWorksheet.Workbook.Worksheets.GetSheetByCodeName(InputRange.Split('!')[0]);
      RangeString = InputRange.Split('!')[1];
    }

    // The range value is read as a two-dimensional array of rows by columns.
    var RangeValues = (Array)CurrentWorksheet.Cells.CreateRange(RangeString).Value;

    var ListValue = new string[RangeValues.Length];
    var ColumnCount = RangeValues.GetLength(1);

    // Flattens the array row by row. In a 2×3 range, the cell at row 1, column 2 lands at 1*3+2 =
    // 5, and empty cells become empty strings.
    for (var i = 0; i < RangeValues.GetLength(0); i++)
      for (var j = 0; j < ColumnCount; j++)
        ListValue[i * ColumnCount + j] = RangeValues.GetValue(i, j)?.ToString() ?? string.Empty;

    return ListValue.ToArray();
  }

  internal bool SetExcelValue(Shape Shape, string Text, string Command = null, string CommandParameter = null)
  {
    // Empty text leaves the shape untouched and reports false.
    if (string.IsNullOrEmpty(Text))
      return false;

    var LowerText = Text.ToLower();
    var TrimmedLowerText = LowerText.Trim();

    switch (Type)
    {
      case UnsupportedElementType.TextBox:
        ((TextBox)Shape).Text = Text;
        return true;

      case UnsupportedElementType.ComboBox:
        var ComboBoxIndex = -1;

        var DistElementValue = int.MaxValue;

        // Used only by the similarity mode: it strips parentheses, hyphens, spaces and the
        // CommandParameter text from both sides before the distance is measured.
        var regex = new Regex(@"(\(|\)|-| |" + CommandParameter + ")",
          RegexOptions.IgnoreCase | RegexOptions.Compiled);

        // Inside the switch, break leaves only the switch, so the scan continues. In the contains,
        // starts, ends, match and equals modes, a later match overwrites an earlier one.
        // Array.IndexOf always yields the first position of a duplicated option text.
        foreach (var T in InputElements ?? Array.Empty<string>())
          switch (Command?.ToUpper())
          {
            case "CONTAINS":
            case "ENTHÄLT":
              if (!T.ToLower().Contains(LowerText))
                continue;

              ComboBoxIndex = Array.IndexOf(InputElements, T);
              break;
            case "BEGINNT":
            case "STARTS":
              if (!T.ToLower().StartsWith(LowerText))
                continue;

              ComboBoxIndex = Array.IndexOf(InputElements, T);
              break;
            case "ENDS":
            case "ENDET":
              if (!T.ToLower().EndsWith(LowerText))
                continue;

              ComboBoxIndex = Array.IndexOf(InputElements, T);
              break;
            case "MATCH":
            case "PASST":
              // Text is used as the pattern here, and the match is case-sensitive.
              if (!Regex.IsMatch(T, Text))
                continue;

              ComboBoxIndex = Array.IndexOf(InputElements, T);
              break;
            case "ÄHNELT":
            case "DIST":
              var distance = Raldero.Infrastructure.Algorithms.Levenshtein.ComputeDistance(regex.Replace(T, ""), regex.Replace(Text, ""));

              // Only a strictly smaller distance replaces the current pick, so among equally close
              // options the first one wins.
              if (distance >= DistElementValue)
                continue;

              ComboBoxIndex = Array.IndexOf(InputElements, T);
              DistElementValue = distance;
              break;
            // An ordinal, case-sensitive comparison, used both for an explicit equals command and
            // for an empty one.
            case "EQUALS" or "GLEICHT" or "":
              if (string.CompareOrdinal(Text, T) == 0)
                ComboBoxIndex = Array.IndexOf(InputElements, T);

              break;
          }

        ((ComboBox)Shape).SelectedIndex = ComboBoxIndex;
        return true;
      case UnsupportedElementType.CheckBox:
        ((CheckBox)Shape).CheckedValue = TrimmedLowerText == "ja"
          ? CheckValueType.Checked
          : TrimmedLowerText == "nein"
            ? CheckValueType.UnChecked
            : CheckValueType.Mixed;

        return true;
      case UnsupportedElementType.RadioButton:
        ((RadioButton)Shape).IsChecked = TrimmedLowerText == "ja";

        return true;
      case UnsupportedElementType.Spinner:
        // Non-numeric text leaves the spinner value unchanged, yet the method still reports
        // success.
        if (int.TryParse(Text, out var Number))
          ((Spinner)Shape).CurrentValue = Number;

        return true;
    }

    // Kinds without a case here, such as List or Date, report false.
    return false;
  }

  public UnsupportedElement(Aspose.Pdf.Forms.Field element, Aspose.Pdf.Document doc)
  {
    // The first matching case wins, so ChoiceField and TextBoxField only catch fields that no
    // earlier case matched. Buttons, file, password and signature fields keep the default Type and
    // ContentType.
    switch (element)
    {
      case ButtonField:
      case FileSelectBoxField:
      case PasswordBoxField:
      case SignatureField:
        break;
      case CheckboxField:
        Type = UnsupportedElementType.CheckBox;
        ContentType = ContentTypes.CheckField;
        break;
      case ComboBoxField ComboBox:
        Type = UnsupportedElementType.ComboBox;
        ContentType = ContentTypes.DropdownField;
        InputElements = ComboBox.Options.Select(x => x.Name).ToArray();
        break;
      // No ContentType is assigned for radio groups, unlike the other mapped fields.
      case RadioButtonField RadioButton:
        Type = UnsupportedElementType.RadioButton;
        InputElements = RadioButton.Options.Select(x => x.Name).ToArray();
        break;
      case ListBoxField:
        Type = UnsupportedElementType.List;
        ContentType = ContentTypes.ListField;
        break;
      case ChoiceField:
        Type = UnsupportedElementType.List;
        ContentType = ContentTypes.ListField;
        break;
      case RadioButtonOptionField:
        Type = UnsupportedElementType.RadioButton;
        ContentType = ContentTypes.OptionsField;
        break;
      case DateField:
        Type = UnsupportedElementType.Date;
        ContentType = ContentTypes.DateField;
        break;
      case NumberField:
        Type = UnsupportedElementType.Number;
        ContentType = ContentTypes.TextField;
        break;
      case RichTextBoxField:
        Type = UnsupportedElementType.TextBox;
        ContentType = ContentTypes.TextField;
        break;
      case BarcodeField:
        Type = UnsupportedElementType.Barcode;
        ContentType = ContentTypes.BarcodeField;
        break;
      case TextBoxField:
        Type = UnsupportedElementType.TextBox;
        ContentType = ContentTypes.TextField;
        break;
    }

    Name = element.FullName;
    // Name is the full field name; Title falls back to it when the short name is null.
    Title = element.Name ?? Name;
  }

  public UnsupportedElement(FormField element, Aspose.Words.Document doc, List<UnsupportedElement> givenElements)
  {
    switch (element.Type)
    {
      case FieldType.FieldFormTextInput:
        Type = UnsupportedElementType.TextBox;
        ContentType = ContentTypes.TextField;
        break;
      case FieldType.FieldFormCheckBox:
        Type = UnsupportedElementType.CheckBox;
        ContentType = ContentTypes.CheckField;
        break;
      case FieldType.FieldFormDropDown:
        Type = UnsupportedElementType.ComboBox;
        ContentType = ContentTypes.DropdownField;
        break;
      default:
        throw new ArgumentOutOfRangeException();
    }

    // An unnamed field takes its type name, for example "FieldFormTextInput", and that name is
    // written back into the document.
    if (string.IsNullOrWhiteSpace(element.Name))
      element.Name = element.Type.ToString();

    var tempName = EnsureUniqueName(element.Name, givenElements);

    // Title keeps the name as it was before any counter suffix was added.
    Title = string.IsNullOrWhiteSpace(element.Name) ? tempName : element.Name;

    // The unique name is written back into the Word field, so the document and this record agree.
    Name = element.Name = tempName;
  }

  public UnsupportedElement(FieldMergeField element, Aspose.Words.Document doc)
  {
    Type = UnsupportedElementType.MergeField;
    ContentType = ContentTypes.MergeField;
    Name = element.FieldName;
    // Title is the merge field name without its prefix.
    Title = element.FieldNameNoPrefix;
  }

  public UnsupportedElement(FieldDocVariable element, Aspose.Words.Document doc)
  {
    Type = UnsupportedElementType.DocVariable;
    ContentType = ContentTypes.DocVariable;
    Name = element.VariableName;
    Title = element.VariableName;
  }

  public UnsupportedElement(StructuredDocumentTag element, Aspose.Words.Document doc)
  {
    // Every content control is named after its id, with "SDT:" as the prefix; repeating sections
    // use "RS:" instead.
    switch (element.SdtType)
    {
      case SdtType.PlainText:
      case SdtType.RichText:
        Type = UnsupportedElementType.TextBox;
        ContentType = ContentTypes.TextField;
        Name = $"SDT:{element.Id}";
        break;
      case SdtType.Checkbox:
        Type = UnsupportedElementType.CheckBox;
        ContentType = ContentTypes.CheckField;
        Name = $"SDT:{element.Id}";
        break;
      case SdtType.ComboBox:
        Type = UnsupportedElementType.ComboBox;
        ContentType = ContentTypes.DropdownField;
        Name = $"SDT:{element.Id}";
        break;
      case SdtType.Date:
        Type = UnsupportedElementType.Date;
        ContentType = ContentTypes.DateField;
        Name = $"SDT:{element.Id}";
        break;
      case SdtType.DropDownList:
        Type = UnsupportedElementType.List;
        ContentType = ContentTypes.ListField;
        Name = $"SDT:{element.Id}";
        break;
      case SdtType.Picture:
        Type = UnsupportedElementType.Image;
        ContentType = ContentTypes.ImageField;
        Name = $"SDT:{element.Id}";
        break;
      case SdtType.RepeatingSection:
        Type = UnsupportedElementType.RepeatingSection;
        ContentType = ContentTypes.Table;
        Name = $"RS:{element.Id}";
        break;
      default:
        throw new ArgumentOutOfRangeException();
    }

    // Tag takes precedence over the control's title; when both are blank, Title falls back to
    // Name.
    Title = element.Tag ?? element.Title;

    if (element.Title.StartsWith("##")) Content = element.Title;

    if (string.IsNullOrWhiteSpace(Title)) Title = Name;
  }

  private static int CreateNewNodeId()
  {
    return NodeIdCounter++;
  }

  private string EnsureUniqueName(string Name, List<UnsupportedElement> givenElements)
  {
    // Names are compared case-insensitively against the given elements. The lambda records each
    // candidate it tries, so once the loop ends lastGeneratedName holds the free one. With an
    // empty list the lambda never runs and counter stays 0.
    var counter = 0;

    var lastGeneratedName = Name;

    while (givenElements.Any(x => string.Compare(x.Name, lastGeneratedName = GenerateNewName(Name, counter),
             StringComparison.OrdinalIgnoreCase) == 0))
      counter++;

    if (counter > 0)
    {
      Name = lastGeneratedName;
      HasCorrectedName = true;
    }

    // Any resulting name longer than 20 characters throws, including a name that needed no suffix.
    ArgumentOutOfRangeException.ThrowIfGreaterThan(Name.Length, 20, nameof(lastGeneratedName));

    return Name;
  }

  private static string GenerateNewName(string Name, int counter)
  {
    // Counter 0 keeps the name unchanged. Counter 12 trims the name through TrimString to 20-(2+2)
    // = 16 characters and appends "[12]", leaving room for the brackets and digits.
    return counter == 0
      ? Name
      : $"{Name.TrimString(20 - (counter.ToString().Length + 2), 0)}[{counter}]";
  }
}
