/*
 * Attaches metadata to message classes and to course-type enum members, and reads it back through
 * reflection. MessageDescriptionAttribute carries a display name and a data type for a message
 * class. ZugelasseneKursabschnitteAttribute lists the ordered course sections allowed for one
 * course type within an optional validity window. A course type may carry several such attributes,
 * and the static lookup picks the one whose window covers a reference date. The instance methods
 * then walk that ordered list, and GetZugelasseneKursabschnitte also filters each section through
 * ZugelasseneKursbeginnAttribute.
 */
using System;
using System.Linq;
using Priletra.bamf.Data;
using Priletra.bamf.InputMessages;
using Raldero.Infrastructure.Attributes;

namespace Priletra.bamf
{
    public class MessageDescriptionAttribute : Attribute
    {
        public MessageDescriptionAttribute(string Name, BamfDatentypen Type)
        {
            this.Name = Name;
            this.Type = Type;
        }

        public string Name { get; set; }
        public BamfDatentypen Type { get; set; }

        /// <summary>
        /// Includes attributes inherited from base classes; First throws InvalidOperationException
        /// when the type carries none.
        /// </summary>
        public static MessageDescriptionAttribute GetAttribute(Type Type)
        {
            return Type.GetCustomAttributes(typeof(MessageDescriptionAttribute), true).OfType<MessageDescriptionAttribute>().First();
        }

        public static MessageDescriptionAttribute GetAttribute(InputMessageBase Data)
        {
            return (MessageDescriptionAttribute)(Data.GetType().GetCustomAttributes(typeof(MessageDescriptionAttribute), true).First());
        }

    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ZugelasseneKursabschnitteAttribute : Attribute
    {
        private BamfKursabschnitte[] _Abschnittelist;
        /// <summary>
        /// The bounds are open by default, so an attribute built without dates matches every
        /// reference date.
        /// </summary>
        private readonly DateTime ValidFrom = DateTime.MinValue;
        private readonly DateTime ValidTo = DateTime.MaxValue;

        public ZugelasseneKursabschnitteAttribute(params BamfKursabschnitte[] BamfKursabschnitte)
        {
            _Abschnittelist = BamfKursabschnitte.ToArray();
        }
        public ZugelasseneKursabschnitteAttribute(params int[] BamfKursabschnittNummern)
        {
            _Abschnittelist = BamfKursabschnittNummern.Select(x => (BamfKursabschnitte)x).ToArray();
        }

        /// <summary>
        /// Dates are parsed with the current culture. A null or empty string keeps the open bound,
        /// while an unparseable one throws ArgumentException.
        /// </summary>
        public ZugelasseneKursabschnitteAttribute
            (
            string validFrom = null,
            string validTo = null,
            params BamfKursabschnitte[] BamfKursabschnitte
            )
            : this(BamfKursabschnitte)
        {
            if (!string.IsNullOrEmpty(validFrom) && !DateTime.TryParse(validFrom, out ValidFrom))
                throw new ArgumentException("The string validFrom must be date strings for the current culture.", "validFrom");
            if (!string.IsNullOrEmpty(validTo) && !DateTime.TryParse(validTo, out ValidTo))
                throw new ArgumentException("The string validTo must be date strings for the current culture.", "validTo");
        }
        public ZugelasseneKursabschnitteAttribute
            (
            string validFrom = null,
            string validTo = null,
            params int[] BamfKursabschnitte
            )
            : this(BamfKursabschnitte)
        {
            if (!string.IsNullOrEmpty(validFrom) && !DateTime.TryParse(validFrom, out ValidFrom))
                throw new ArgumentException("The string validFrom must be date strings for the current culture.", "validFrom");
            if (!string.IsNullOrEmpty(validTo) && !DateTime.TryParse(validTo, out ValidTo))
                throw new ArgumentException("The string validTo must be date strings for the current culture.", "validTo");
        }


        public static bool IstZugelassenerKursabschnitt(DateTime ReferenceDate, BamfKursarten Kursart, BamfKursabschnitte Kursabschnitt)
        {
            var att = GetAttribute(ReferenceDate, Kursart);
            return att.IstKursabschnittEnthalten(Kursabschnitt);
        }

        /// <summary>
        /// Reads the attributes from the enum field named after Kursart, with inclusive bounds, and
        /// a null date means today. First throws if no attribute's window covers the date.
        /// </summary>
        public static ZugelasseneKursabschnitteAttribute GetAttribute(DateTime? ReferenceDate, BamfKursarten Kursart)
        {
            var referenceDate = ReferenceDate ?? DateTime.Today;
            return typeof(BamfKursarten)
                .GetField(Kursart.ToString())
                .GetCustomAttributes(typeof(ZugelasseneKursabschnitteAttribute), false)
                .OfType<ZugelasseneKursabschnitteAttribute>()
                .First(x => x.ValidFrom <= referenceDate && x.ValidTo >= referenceDate);

        }

        /// <summary>
        /// True only when the given sections equal the whole list in the same order: for the list
        /// [A, B], the input [A, B] gives true and [A] gives false.
        /// </summary>
        public bool IstLetzterKursabschnitt(BamfKursabschnitte[] VorherigeKursabschnitte)
        {
            return _Abschnittelist.SequenceEqual(VorherigeKursabschnitte);
        }

        public bool IstKursabschnittEnthalten(BamfKursabschnitte AktuellerKursabschnitt)
        {
            return _Abschnittelist.Contains(AktuellerKursabschnitt);
        }

        /// <summary>
        /// Takes the element after the given one. For [A, B] and B, index 2 is past the end, so the
        /// default value comes back and null is returned. A section missing from the list gives -1
        /// + 1 = 0, which is the first element. A next section equal to the enum's default value
        /// also yields null.
        /// </summary>
        public BamfKursabschnitte? GetNächsterKursabschnitt(BamfKursabschnitte VorherigerKursabschnitt)
        {
            var naechsterAbschnitt = _Abschnittelist.ElementAtOrDefault(Array.IndexOf(_Abschnittelist, VorherigerKursabschnitt) + 1);

            if (naechsterAbschnitt == default(BamfKursabschnitte))
                return null;

            return naechsterAbschnitt;
        }

        /// <summary>
        /// Drops the sections listed before BeginntMitKursabschnitte; nothing is dropped when it is
        /// null or absent, since IndexOf then gives -1. It then keeps the sections whose start-date
        /// attribute accepts ReferenceDate under the non-test range, and a null date keeps them
        /// all.
        /// </summary>
        public BamfKursabschnitte[] GetZugelasseneKursabschnitte(DateTime? ReferenceDate, BamfKursabschnitte? BeginntMitKursabschnitte = null)
        {

            return _Abschnittelist
                .SkipWhile(x => BeginntMitKursabschnitte != null && Array.IndexOf(_Abschnittelist, x) < Array.IndexOf(_Abschnittelist, BeginntMitKursabschnitte))
                .Where(x => ZugelasseneKursbeginnAttribute.IsValid(ReferenceDate, x, false))
                .ToArray();
        }
    }

}
