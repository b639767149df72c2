// Stand-in for Aspose.Pdf.Annotations: link annotations of a page with their destinations and go-to actions, and the
// document's named destinations, read and written with PDFsharp's object model.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Aspose.Pdf.Annotations
{
    public enum ExplicitDestinationType { XYZ, Fit, FitH, FitV, FitR, FitB, FitBH, FitBV }

    public interface IAppointment { }

    public abstract class PdfAction { }

    public class GoToAction : PdfAction
    {
        internal readonly PdfDictionary Dict;
        private readonly Document _doc;

        internal GoToAction(Document doc, PdfDictionary dict) { _doc = doc; Dict = dict; }

        public IAppointment Destination
        {
            get => Destinations.Read(_doc, Dict.Elements["/D"]);
            set => Dict.Elements["/D"] = Destinations.Write(value);
        }
    }

    public class NamedDestination : IAppointment
    {
        public NamedDestination(Document doc, string name) { Name = name; }

        public string Name { get; }
    }

    public class ExplicitDestination : IAppointment
    {
        internal PdfPage Page;

        public int PageNumber { get; internal set; }

        public ExplicitDestinationType Type { get; internal set; }

        public static ExplicitDestination CreateDestination(Page page, ExplicitDestinationType type)
            => new() { Page = page.Inner, PageNumber = page.Number, Type = type };
    }

    internal static class Destinations
    {
        public static IAppointment Read(Document doc, PdfItem item)
        {
            if (item is PdfReference r) item = r.Value;
            switch (item)
            {
                case PdfString s: return new NamedDestination(doc, s.Value);
                case PdfName n: return new NamedDestination(doc, n.Value.TrimStart('/'));
                case PdfArray a when a.Elements.Count > 0:
                    var target = (a.Elements[0] as PdfReference)?.Value;
                    var pages = doc.Pdf.Pages;
                    // The fit name in the destination array is never read, so Type stays XYZ
                    // whatever the array holds; Aspose.Pdf reports the destination with the fit
                    // that the array names.
                    for (int i = 0; i < pages.Count; i++)
                        if (ReferenceEquals(pages[i], target) || pages[i].Reference?.Value == target)
                            return new ExplicitDestination { Page = pages[i], PageNumber = i + 1 };
                    return new ExplicitDestination();
                case PdfDictionary d when d.Elements.ContainsKey("/D"):
                    return Read(doc, d.Elements["/D"]);
            }
            return null;
        }

        public static PdfItem Write(IAppointment destination)
        {
            switch (destination)
            {
                case NamedDestination n: return new PdfString(n.Name);
                case ExplicitDestination e:
                    var array = new PdfArray();
                    array.Elements.Add(e.Page.Reference);
                    array.Elements.Add(new PdfName("/" + e.Type));
                    if (e.Type == ExplicitDestinationType.XYZ)
                    {
                        array.Elements.Add(PdfNull.Value);
                        array.Elements.Add(PdfNull.Value);
                        array.Elements.Add(PdfNull.Value);
                    }
                    return array;
            }
            return PdfNull.Value;
        }
    }

    public class Annotation
    {
        internal readonly Document Doc;
        internal readonly PdfDictionary Dict;

        internal Annotation(Document doc, PdfDictionary dict) { Doc = doc; Dict = dict; }

        public override bool Equals(object obj) => obj is Annotation a && ReferenceEquals(a.Dict, Dict);

        public override int GetHashCode() => Dict.GetHashCode();
    }

    public class LinkAnnotation : Annotation
    {
        internal LinkAnnotation(Document doc, PdfDictionary dict) : base(doc, dict) { }

        public IAppointment Destination
        {
            get => Dict.Elements.ContainsKey("/Dest") ? Destinations.Read(Doc, Dict.Elements["/Dest"]) : null;
            set => Dict.Elements["/Dest"] = Destinations.Write(value);
        }

        public PdfAction Action
        {
            get
            {
                var action = Dict.Elements["/A"];
                if (action is PdfReference r) action = r.Value;
                // Only a GoTo action is returned here; any other kind of action, such as a URI
                // action, gives null, whereas Aspose.Pdf returns an action object of that kind.
                return action is PdfDictionary d && d.Elements.GetName("/S") == "/GoTo" ? new GoToAction(Doc, d) : null;
            }
        }
    }

    public class AnnotationCollection : IEnumerable<Annotation>
    {
        private readonly Page _page;

        internal AnnotationCollection(Page page) { _page = page; }

        public int Count => this.Count();

        public IEnumerator<Annotation> GetEnumerator()
        {
            var annots = _page.Inner.Elements["/Annots"];
            if (annots is PdfReference r) annots = r.Value;
            if (annots is not PdfArray array) yield break;
            foreach (var item in array.Elements)
            {
                var dict = (item is PdfReference ir ? ir.Value : item) as PdfDictionary;
                if (dict == null) continue;
                yield return dict.Elements.GetName("/Subtype") == "/Link" ? new LinkAnnotation(_page.Owner, dict) : new Annotation(_page.Owner, dict);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The catalog's /Dests dictionary.</summary>
    public class NamedDestinationCollection
    {
        private readonly Document _doc;

        internal NamedDestinationCollection(Document doc) { _doc = doc; }

        private PdfDictionary Dests(bool create)
        {
            var catalog = _doc.Pdf.Internals.Catalog;
            var dests = catalog.Elements["/Dests"];
            if (dests is PdfReference r) dests = r.Value;
            if (dests is PdfDictionary d) return d;
            if (!create) return null;
            var created = new PdfDictionary(_doc.Pdf);
            catalog.Elements["/Dests"] = created;
            return created;
        }

        public IAppointment this[string name] => Dests(false) is { } d && d.Elements.ContainsKey("/" + name) ? Destinations.Read(_doc, d.Elements["/" + name]) : null;

        public int Count => Dests(false)?.Elements.Count ?? 0;

        public void Remove(string name) => Dests(false)?.Elements.Remove("/" + name);

        public void Add(string name, IAppointment appointment) => Dests(true).Elements["/" + name] = Destinations.Write(appointment);
    }
}
