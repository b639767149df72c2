// Stand-in for Aspose.Pdf's pages (PageCollection, Page, Rotation, Rectangle) over PDFsharp. Numbers are 1-based, as
// the callers count them. Pages taken from another document are imported into this one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Pdf;

namespace Aspose.Pdf
{
    /// <summary>
    /// Page objects are thin wrappers made anew by every indexer call and enumeration step. Two of
    /// them are equal when they hold the same PdfPage. A page's Number comes from a linear search
    /// of its document's page list and is 0 once the page is no longer there.
    /// </summary>
    public enum Rotation { None = 0, on90 = 1, on180 = 2, on270 = 3 }

    public class Rectangle
    {
        public Rectangle(double llx, double lly, double urx, double ury)
        {
            LLX = llx; LLY = lly; URX = urx; URY = ury;
        }

        public double LLX { get; set; }
        public double LLY { get; set; }
        public double URX { get; set; }
        public double URY { get; set; }
        public double Width => URX - LLX;
        public double Height => URY - LLY;
    }

    public class Page
    {
        internal readonly Document Owner;
        internal readonly PdfPage Inner;

        internal Page(Document owner, PdfPage inner)
        {
            Owner = owner;
            Inner = inner;
        }

        /// <summary>The page's number in its document (1-based).</summary>
        public int Number
        {
            get
            {
                var pages = Owner.Pdf.Pages;
                for (int i = 0; i < pages.Count; i++)
                    if (ReferenceEquals(pages[i], Inner)) return i + 1;
                return 0;
            }
        }

        public Rotation Rotate
        {
            get => (Rotation)(((Inner.Rotate % 360 + 360) % 360) / 90);
            set => Inner.Rotate = (int)value * 90;
        }

        public Rectangle Rect => new(Inner.MediaBox.X1, Inner.MediaBox.Y1, Inner.MediaBox.X2, Inner.MediaBox.Y2);

        public Annotations.AnnotationCollection Annotations => new(this);

        public void Accept(Text.TextFragmentAbsorber absorber) => absorber.Visit(this);

        public override bool Equals(object obj) => obj is Page p && ReferenceEquals(p.Inner, Inner);

        public override int GetHashCode() => Inner.GetHashCode();
    }

    public class PageCollection : ICollection<Page>
    {
        private readonly Document _doc;

        internal PageCollection(Document doc) { _doc = doc; }

        private PdfPages Pages => _doc.Pdf.Pages;

        public int Count => Pages.Count;

        public bool IsReadOnly => false;

        /// <summary>1-based.</summary>
        public Page this[int index] => new(_doc, Pages[index - 1]);

        private PdfPage Import(Page page) => ReferenceEquals(page.Owner.Pdf, _doc.Pdf) ? page.Inner : _doc.ImportPage(page);

        public Page Add()
        {
            var page = Pages.Add();
            return new Page(_doc, page);
        }

        public void Add(Page page) => Pages.Add(Import(page));

        public void Add(ICollection<Page> pages)
        {
            foreach (var page in pages.ToList())
                Add(page);
        }

        public void Add(Page[] pages) => Add((ICollection<Page>)pages);

        /// <summary>Puts the page before the page now at <paramref name="pageNumber"/> (1-based); a page of this document is copied.</summary>
        public void Insert(int pageNumber, Page page)
        {
            var inner = ReferenceEquals(page.Owner.Pdf, _doc.Pdf) ? _doc.CopyPage(page.Inner) : Import(page);
            Pages.Insert(pageNumber - 1, inner);
        }

        public void Insert(int pageNumber, ICollection<Page> pages)
        {
            int i = pageNumber;
            foreach (var page in pages.ToList())
                Insert(i++, page);
        }

        public void Insert(int pageNumber, Page[] pages) => Insert(pageNumber, (ICollection<Page>)pages);

        public void Delete(int index) => Pages.RemoveAt(index - 1);

        public void Delete(int[] pages)
        {
            foreach (var number in pages.Distinct().OrderByDescending(n => n))
                Delete(number);
        }

        public void Delete()
        {
            while (Pages.Count > 0)
                Pages.RemoveAt(0);
        }

        public void Accept(Text.TextFragmentAbsorber absorber)
        {
            foreach (var page in this)
                absorber.Visit(page);
        }

        void ICollection<Page>.Add(Page item) => Add(item);

        public void Clear() => Delete();

        public bool Contains(Page item) => this.Any(p => p.Equals(item));

        public void CopyTo(Page[] array, int arrayIndex)
        {
            foreach (var page in this)
                array[arrayIndex++] = page;
        }

        public bool Remove(Page item)
        {
            var number = item.Number;
            if (number == 0) return false;
            Delete(number);
            return true;
        }

        public IEnumerator<Page> GetEnumerator()
        {
            for (int i = 0; i < Pages.Count; i++)
                yield return new Page(_doc, Pages[i]);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
