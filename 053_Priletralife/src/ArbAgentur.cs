using System.Xml.Linq;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    /// <summary>
    /// The messages to the employment agency about a participation, which the partner software (AL or
    /// BST) takes over: each builder turns its data into the message's XML, one element per filled field.
    /// </summary>
    public static class ArbAgentur
    {
        public class GetKenntnisnahmeVerfahrensinformationenData
        {
            public int TrVerlaufsID { get; set; }
            public string VerlaufsAbmeldungsbegruendung { get; set; }
            public string AbmeldeDatum { get; set; }
        }

        public class GetArmMassnahingSubmittedData : GetKenntnisnahmeVerfahrensinformationenData
        {
            public string VerlaufsStatus { get; set; }
        }

        public class GetParticipationSubmittedData
        {
            public int TrVerlaufsID { get; set; }
            public string Massnahmenummer { get; set; }
            public string Betreuungsart { get; set; }
            public int Massnahmeart { get; set; }
            public int ParticipantCount { get; set; }
            public string Status { get; set; }
            public ArbAgentur.ParticipantCount[] ListOfParticipantCount { get; set; }
        }

        public class ParticipantCount
        {
            public string Bezeichung { get; set; }
        }

        public static XElement GetKenntnisnahmeVerfahrensinformationen(GetKenntnisnahmeVerfahrensinformationenData Data) => ToXml("KenntnisnahmeVerfahrensinformationen", Data);

        public static XElement GetArmMassnahingSubmitted(GetArmMassnahingSubmittedData Data, int Zuweisung) => ToXml("ArmMassnahingSubmitted", Data, new XElement("Zuweisung", Zuweisung));

        public static XElement GetParticipationSubmitted(GetParticipationSubmittedData Data) => ToXml("ParticipationSubmitted", Data);

        /// <summary>
        /// One element per public property that holds a value; an array gives one child element per item.
        /// </summary>
        internal static XElement ToXml(string Name, object Data, params object[] More) =>
            new(Name, Data.GetType().GetProperties().Select(p => (p.Name, Value: p.GetValue(Data))).Where(x => x.Value != null)
                .Select(x => x.Value is Array a ? new XElement(x.Name, a.Cast<object>().Select(i => ToXml(i.GetType().Name, i))) : new XElement(x.Name, x.Value)), More);
    }

    /// <summary>
    /// Hands the agency messages to the partner software through its exchange folder.
    /// </summary>
    public class EMAOrganisationManager
    {
        public static EMAOrganisationManager Instance { get; } = new();

        public string Austauschordner { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Priletra", "EMAW", "Ausgang");

        public NachrichtenHandler GetNachrichtenHandler() => new(Austauschordner);
    }

    public class NachrichtenHandler(string Ordner)
    {
        /// <summary>
        /// Writes the message with the message it refers to, the contact, the reference, the agency's process
        /// ID and the keep marker ("X": the Prodnet source keeps the message) as one file into the exchange
        /// folder, a draft into its subfolder Entwürfe. Returns the file's path.
        /// </summary>
        public string SendEmawMassnahme(XElement Nachricht, XElement Bezug, WorkerFormKontakt Kontakt, KontaktReferenz Referenz, Guid? VorgangsID, bool Entwurf, string NichtLoeschen = "")
        {
            var ordner = Entwurf ? Path.Combine(Ordner, "Entwürfe") : Ordner;
            Directory.CreateDirectory(ordner);
            var datei = Path.Combine(ordner, $"{Nachricht.Name.LocalName}_{Guid.NewGuid():N}.xml");
            new XElement("EmawMassnahme", new XAttribute("Referenz", Referenz), new XAttribute("NichtLoeschen", NichtLoeschen ?? ""),
                VorgangsID.HasValue ? new XAttribute("VorgangsID", VorgangsID) : null, Nachricht, Bezug,
                Kontakt == null ? null : ArbAgentur.ToXml("Kontakt", Kontakt)).Save(datei);
            return datei;
        }
    }

    /// <summary>
    /// The contact that a message answers: the appointment proposed, the participant's wishes and the
    /// participant's customer number at the agency.
    /// </summary>
    public record WorkerFormKontakt(DateTime? Terminvorschlag, string Wunschdaten, string Kundennummer);

    public enum KontaktReferenz
    {
        Abmeldung,
        Informationsmitteilung
    }

    public static class MigrationMapper
    {
        /// <summary>
        /// The participant's customer number at the agency, from the participation's eM@w data.
        /// </summary>
        public static string GetTnKontaktSrc(Teilnahmeverlauf Tv) => Tv?.EmawDaten?.FirstOrDefault()?.Kundendaten?.Kundennummer;
    }

    public static class ControllingMapper
    {
        /// <summary>
        /// The programme's key at the agency: the carrier's institution code, the participation and its stage.
        /// None without an institution code.
        /// </summary>
        public static string MapToFTNV(Teilnahmeverlauf Tv, ik.priletra Mandant, int StufeID) =>
            string.IsNullOrEmpty(Mandant.Kennzeichen) ? null : $"{Mandant.Kennzeichen}-{Tv.ID}-{StufeID}";
    }

    public enum EinstellungsParameter
    {
        Global,
        Mandant,
        Benutzer
    }

    /// <summary>
    /// Settings in the Config table: global rows have neither MandantID nor UserID, a client's or user's
    /// row has the given ID.
    /// </summary>
    public static class Einstellung
    {
        public static class Konstanten
        {
            public static class EMAW
            {
                public const string Namespace = "EMAW";
                public const string ProdnetQuelle = "ProdnetQuelle";
            }
        }

        /// <summary>
        /// The value stored under Bereich.Name (Bereich alone when Name is empty), or null.
        /// </summary>
        public static string GetEinstellung(QlDataContext db, string Bereich, string Name, EinstellungsParameter Parameter, int? ID)
        {
            var key = string.IsNullOrEmpty(Name) ? Bereich : Bereich + "." + Name;
            return db.Config.Where(c => c.Name == key && (Parameter == EinstellungsParameter.Global ? c.MandantID == null && c.UserID == null
                    : Parameter == EinstellungsParameter.Mandant ? c.MandantID == ID && c.UserID == null : c.UserID == ID))
                .Select(c => c.Value).FirstOrDefault();
        }
    }

    /// <summary>
    /// A reason for ending a programme early, as the agency lists it: Tag "99" is another reason given as
    /// text, AGKennung the agency's code.
    /// </summary>
    public record EMAWAbbruchgrund(string Tag, string AGKennung);
}

namespace Priletra.life.ik
{
    /// <summary>
    /// The carrier's institution code (IK) of this installation, from the global setting EMAW.IK.
    /// </summary>
    public class priletra
    {
        public string Kennzeichen { get; }

        public priletra()
        {
            using var db = DbSettingsProvider.NewDataContextFunction!();
            Kennzeichen = Einstellung.GetEinstellung(db, "EMAW", "IK", EinstellungsParameter.Global, null);
        }
    }
}
