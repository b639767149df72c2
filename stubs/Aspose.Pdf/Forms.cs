// Stand-in for Aspose.Pdf.Forms: the AcroForm fields of a PDF read and filled with PDFsharp, the XFA data of a form,
// and the certificate types used for signing (PKCS7, DocMDPSignature).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using PdfSharp.Pdf;
using PdfSharp.Pdf.AcroForms;
using PdfSharp.Pdf.Advanced;

namespace Aspose.Pdf
{
    public enum DigestHashAlgorithm { Sha1, Sha256, Sha512 }

    public class TimestampSettings
    {
        public TimestampSettings(string serverUrl, string basicAuthCredentials, DigestHashAlgorithm digestHashAlgorithm = DigestHashAlgorithm.Sha256)
        {
            ServerUrl = serverUrl;
            BasicAuthCredentials = basicAuthCredentials;
            DigestHashAlgorithm = digestHashAlgorithm;
        }

        public string ServerUrl { get; }
        public string BasicAuthCredentials { get; }
        public DigestHashAlgorithm DigestHashAlgorithm { get; }
    }
}

namespace Aspose.Pdf.Forms
{
    public class Field
    {
        internal Document Doc;
        internal PdfAcroField Inner;

        internal static Field Wrap(Document doc, PdfAcroField inner)
        {
            Field field = inner switch
            {
                PdfTextField t when (t.Elements.GetInteger("/Ff") & (1 << 13)) != 0 => new PasswordBoxField(),
                PdfTextField t when (t.Elements.GetInteger("/Ff") & (1 << 20)) != 0 => new FileSelectBoxField(),
                PdfTextField t when (t.Elements.GetInteger("/Ff") & (1 << 25)) != 0 => new RichTextBoxField(),
                PdfTextField => new TextBoxField(),
                PdfCheckBoxField => new CheckboxField(),
                PdfRadioButtonField => new RadioButtonField(),
                PdfComboBoxField => new ComboBoxField(),
                PdfListBoxField => new ListBoxField(),
                PdfSignatureField => new SignatureField(),
                PdfPushButtonField => new ButtonField(),
                _ => new Field(),
            };
            field.Doc = doc;
            field.Inner = inner;
            return field;
        }

        /// <summary>The names of the field and its parents, joined by dots.</summary>
        public string FullName
        {
            get
            {
                var names = new List<string>();
                for (PdfDictionary d = Inner; d != null; d = (d.Elements["/Parent"] as PdfReference)?.Value as PdfDictionary)
                    if (d.Elements.GetString("/T") is { Length: > 0 } t) names.Insert(0, t);
                return string.Join(".", names);
            }
        }

        public string PartialName => Inner.Name;

        public string Name { get => Inner.Name; set => Inner.Elements["/T"] = new PdfString(value); }

        public virtual string Value
        {
            get => Inner.Value switch
            {
                PdfString s => s.Value,
                PdfName n => n.Value.TrimStart('/'),
                null => null,
                var other => other.ToString(),
            };
            set
            {
                Inner.Elements["/V"] = new PdfString(value ?? "", PdfStringEncoding.Unicode);
                Doc.Pdf.AcroForm.Elements["/NeedAppearances"] = new PdfBoolean(true);
            }
        }

        /// <summary>The field's (or its first widget's) dictionary that carries the rectangle and the page.</summary>
        private PdfDictionary Widget => Inner.Elements.ContainsKey("/Rect") ? Inner
            : (Inner.Elements["/Kids"] is PdfArray kids && kids.Elements.Count > 0 ? (kids.Elements[0] as PdfReference)?.Value as PdfDictionary : null) ?? Inner;

        public Rectangle Rect
        {
            get
            {
                var r = Widget.Elements.GetRectangle("/Rect");
                return new Rectangle(r.X1, r.Y1, r.X2, r.Y2);
            }
        }

        public double Width => Rect.Width;

        public double Height => Rect.Height;

        /// <summary>The 0-based number of the page whose annotations hold the field's widget; 0 when none does.</summary>
        public int PageIndex
        {
            get
            {
                var widget = Widget;
                var pages = Doc.Pdf.Pages;
                for (int i = 0; i < pages.Count; i++)
                    if (pages[i].Elements["/Annots"] is PdfItem annots && (annots is PdfReference r ? r.Value : annots) is PdfArray array
                        && array.Elements.Any(a => (a is PdfReference ar ? ar.Value : a) == widget))
                        return i;
                return 0;
            }
        }
    }

    public class TextBoxField : Field
    {
        public override string Value
        {
            get => ((PdfTextField)Inner).Text;
            set
            {
                ((PdfTextField)Inner).Text = value ?? "";
                Doc.Pdf.AcroForm.Elements["/NeedAppearances"] = new PdfBoolean(true);
            }
        }
    }

    public class PasswordBoxField : TextBoxField { }
    public class FileSelectBoxField : TextBoxField { }
    public class RichTextBoxField : TextBoxField { }
    public class NumberField : TextBoxField { }
    public class DateField : TextBoxField { }
    public class BarcodeField : TextBoxField { }
    public class ButtonField : Field { }
    public class SignatureField : Field { }

    public class CheckboxField : Field
    {
        public bool Checked
        {
            get => ((PdfCheckBoxField)Inner).Checked;
            set => ((PdfCheckBoxField)Inner).Checked = value;
        }
    }

    public class ChoiceField : Field
    {
        /// <summary>The choices: each with its shown text (Name) and its export value (Value).</summary>
        public IEnumerable<Option> Options => Inner.Elements["/Opt"] is PdfArray opt
            ? opt.Elements.Select(e => e is PdfArray pair && pair.Elements.Count > 1
                ? new Option((pair.Elements[1] as PdfString)?.Value, (pair.Elements[0] as PdfString)?.Value)
                : new Option((e as PdfString)?.Value, (e as PdfString)?.Value))
            : Enumerable.Empty<Option>();
    }

    /// <summary>One choice of a choice field.</summary>
    public class Option
    {
        public Option(string name, string value) { Name = name; Value = value; }
        public string Name { get; }
        public string Value { get; }
    }

    public class ComboBoxField : ChoiceField { }
    public class ListBoxField : ChoiceField { }

    public class RadioButtonField : ChoiceField
    {
        public IEnumerable<string> ExportValues => Inner.Elements["/Kids"] is PdfArray kids
            ? kids.Elements.Select(k => ((k as PdfReference)?.Value as PdfDictionary)?.Elements.GetDictionary("/AP")?.Elements.GetDictionary("/N")?.Elements.Keys.FirstOrDefault(n => n != "/Off")?.TrimStart('/')).Where(v => v != null)
            : Enumerable.Empty<string>();
    }

    public class RadioButtonOptionField : Field { }

    /// <summary>The XFA data of a form: the leaf elements of the datasets packet, by their path.</summary>
    public class XFA
    {
        private readonly PdfDictionary _stream;
        private readonly XmlDocument _xml = new();

        internal XFA(PdfDictionary stream)
        {
            _stream = stream;
            _xml.LoadXml(System.Text.Encoding.UTF8.GetString(stream.Stream.UnfilteredValue));
        }

        private IEnumerable<XmlElement> Leaves => _xml.SelectNodes("//*[not(*)]").OfType<XmlElement>();

        private static string PathOf(XmlElement e)
        {
            var parts = new List<string>();
            for (var n = e; n != null && n.LocalName != "data"; n = n.ParentNode as XmlElement)
                parts.Insert(0, n.LocalName);
            return string.Join(".", parts);
        }

        public string[] FieldNames => Leaves.Select(PathOf).ToArray();

        public string this[string fieldName]
        {
            get => Leaves.FirstOrDefault(e => PathOf(e) == fieldName)?.InnerText;
            set
            {
                var element = Leaves.FirstOrDefault(e => PathOf(e) == fieldName);
                if (element == null) return;
                element.InnerText = value ?? "";
                _stream.Stream.Value = System.Text.Encoding.UTF8.GetBytes(_xml.OuterXml);
                _stream.Elements.Remove("/Filter");
            }
        }
    }

    public class Form : IEnumerable<Field>
    {
        private readonly Document _doc;

        internal Form(Document doc) { _doc = doc; }

        public Field[] Fields
        {
            get
            {
                var form = _doc.Pdf.AcroForm;
                if (form == null) return Array.Empty<Field>();
                var result = new List<Field>();
                void Collect(PdfAcroField.PdfAcroFieldCollection fields)
                {
                    for (int i = 0; i < fields.Count; i++)
                    {
                        var acroField = fields[i];
                        if (acroField.HasKids && acroField is not PdfRadioButtonField && acroField.Fields.Count > 0 && acroField.Fields[0].Elements.ContainsKey("/T"))
                            Collect(acroField.Fields);
                        else
                            result.Add(Field.Wrap(_doc, acroField));
                    }
                }
                Collect(form.Fields);
                return result.ToArray();
            }
        }

        public int Count => Fields.Length;

        public Field this[string name] => Fields.FirstOrDefault(f => f.FullName == name || f.PartialName == name);

        /// <summary>The form's XFA data; null when the form has none.</summary>
        public XFA XFA
        {
            get
            {
                var xfa = _doc.Pdf.AcroForm?.Elements["/XFA"];
                if (xfa is PdfReference r) xfa = r.Value;
                PdfDictionary datasets = xfa switch
                {
                    PdfArray a => Enumerable.Range(0, a.Elements.Count / 2)
                        .Where(i => (a.Elements[2 * i] as PdfString)?.Value == "datasets")
                        .Select(i => (a.Elements[2 * i + 1] as PdfReference)?.Value as PdfDictionary).FirstOrDefault(),
                    _ => null,
                };
                return datasets?.Stream == null ? null : new XFA(datasets);
            }
        }

        public IEnumerator<Field> GetEnumerator() => ((IEnumerable<Field>)Fields).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A signing certificate with its private key, read from a PKCS #12 file.</summary>
    public class PKCS7 : Signature
    {
        public PKCS7(string pfxFile, string password) { Certificate = X509CertificateLoader.LoadPkcs12FromFile(pfxFile, password); }

        public PKCS7(Stream pfx, string password)
        {
            using var data = new MemoryStream();
            pfx.CopyTo(data);
            Certificate = X509CertificateLoader.LoadPkcs12(data.ToArray(), password);
        }
    }

    public abstract class Signature
    {
        public bool ShowProperties { get; set; } = true;

        public TimestampSettings TimestampSettings { get; set; }

        public X509Certificate2 Certificate { get; protected set; }
        public string Reason { get; set; }
        public string ContactInfo { get; set; }
        public string Location { get; set; }
        public DateTime Date { get; set; } = DateTime.Now;
    }

    public enum DocMDPAccessPermissions { NoChanges = 1, FillingInForms = 2, AnnotationModification = 3 }

    public class DocMDPSignature
    {
        public DocMDPSignature(Signature signature, DocMDPAccessPermissions accessPermissions)
        {
            Signature = signature;
            AccessPermissions = accessPermissions;
        }

        public Signature Signature { get; }

        public DocMDPAccessPermissions AccessPermissions { get; }
    }
}
