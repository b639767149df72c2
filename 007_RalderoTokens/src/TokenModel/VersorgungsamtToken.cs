using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Info zum Versorgungsamt.
/// </summary>
[DataType("Versorgungsamt", "Versorgungsämter")]
[Description("Das zuständige Versorgungsamt (VA).")]
public class VersorgungsamtToken : TokenBase
{
    /// <summary>
    /// Null only when built through the single-argument constructor; every member then falls back
    /// to null values or empty lists instead of throwing.
    /// </summary>
    private Priletra.life.data.EntityClasses.PersonenInfos? Infos;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Kontakt;

    public VersorgungsamtToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public VersorgungsamtToken(
        Tokenizer Tokenizer,
        Priletra.life.data.EntityClasses.PersonenInfos Infos) : this(Tokenizer)
    {
        this.Infos = Infos;
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "VA";
    [DontShowInReport]
    public override bool SupportsLoadData => false;
    [DontShowInReport]
    public override bool IsRootToken => false;

    /// <summary>
    /// Das Institut/Büro des zuständigen Versorgungsamtes.
    /// </summary>
    [Description("Das zuständige Versorgungsamt.", "VA")]
    [LazyLoading]
    [IgnoreProperties]
    public KontaktToken? Institut {
        get {
            // Without an office ID no contact is loaded and the token resolves to nothing.
            if (Infos?.VersorgungsamtID == null)
                return null;

            var x = new KontaktToken(Tokenizer);
            // Blocks the calling thread until the contact is loaded, and a new KontaktToken is
            // loaded again on every read of this property.
            Task.Run(async () => await x.LoadData(Infos.VersorgungsamtID.Value)).Wait();
            return x;
        }
    }

    /// <summary>
    /// Liste der zuständigen Merkzeichen
    /// </summary>
    [Description("Gibt alle Merkzeichen aus.")]
    public ListToken<TextToken> Merkzeichen => new(Tokenizer, CreateMerkzeichenTokens());

    /// <summary>
    /// The order of the checks fixes the order of the badges in the output list, e.g. G, aG and RF
    /// set give "G", "aG", "RF".
    /// </summary>
    private TextToken[] CreateMerkzeichenTokens()
    {
        // Without person data the list is empty rather than null, so templates iterating it get no
        // items.
        if (Infos == null)
            return [];

        List<TextToken> tokens = [];
        if (Infos.VersorgungsamtMerkzeichenG)
            tokens.Add(new TextToken("G"));
        if (Infos.VersorgungsamtMerkzeichenAG)
            tokens.Add(new TextToken("aG"));
        if (Infos.VersorgungsamtMerkzeichenB)
            tokens.Add(new TextToken("B"));
        if (Infos.VersorgungsamtMerkzeichenH)
            tokens.Add(new TextToken("H"));
        if (Infos.VersorgungsamtMerkzeichenRF)
            tokens.Add(new TextToken("RF"));
        if (Infos.VersorgungsamtMerkzeichenBL)
            tokens.Add(new TextToken("Bl"));
        if (Infos.VersorgungsamtMerkzeichenGL)
            tokens.Add(new TextToken("Gl"));
        if (Infos.VersorgungsamtMerkzeichen1KL)
            tokens.Add(new TextToken("1. Klasse"));
        
        // Only badges whose flag is set appear; no badge set gives an empty array.
        return [..tokens];
    }

    /// <summary>
    /// Gibt an, ob das Merkzeichen 1.Klasse (1KL) gewährt wurde.
    /// </summary>
    [Description("Gibt an, ob das 1. Klasse Merkzeichen vergeben wurde.")]
    public BoolToken Merkzeichen1KL => new(Infos?.VersorgungsamtMerkzeichen1KL);

    /// <summary>
    /// Gibt an, ob das Merkzeichen aG gewährt wurde.
    /// </summary>
    [Description("Gibt an, ob die Person eine außergewöhnliche Behinderung hat.")]
    public BoolToken MerkzeichenAG => new(Infos?.VersorgungsamtMerkzeichenAG);

    /// <summary>
    /// Gibt an, ob das Merkzeichen B gewährt wurde.
    /// </summary>
    [Description("Gibt an, ob die Person eine ständige Begleitung benötigt.")]
    public BoolToken MerkzeichenB => new(Infos?.VersorgungsamtMerkzeichenB);

    /// <summary>
    /// Gibt an, ob das Merkzeichen blind gewährt wurde.
    /// </summary>
    [Description("Gibt an, ob die Person blind ist.")]
    public BoolToken MerkzeichenBL => new(Infos?.VersorgungsamtMerkzeichenBL);

    /// <summary>
    /// Gibt an, ob die Merkzeichen G gewährt wurde.
    /// </summary>
    [Description("Gibt an, ob die Person eine erhebliche Behinderung hat.")]
    public BoolToken MerkzeichenG => new(Infos?.VersorgungsamtMerkzeichenG);

    /// <summary>
    /// Gibt an, ob das Merkzeichen gehörlos gewährt wurde.
    /// </summary>
    [Description("Gibt an, ob die Person gehörlos ist.")]
    public BoolToken MerkzeichenGL => new(Infos?.VersorgungsamtMerkzeichenGL);

    /// <summary>
    /// Gibt an, ob das Merkzeichen H gewährt wurde.
    /// </summary>
    [Description("Gibt an, ob die Person hilflos ist.")]
    public BoolToken MerkzeichenH => new(Infos?.VersorgungsamtMerkzeichenH);

    /// <summary>
    /// Gibt an, ob das Merkzeichen RF gewährt wurde.
    /// </summary>
    [Description("Gibt an, ob die Person von der Runkfunkgebührenpflicht befreit wurde.")]
    public BoolToken MerkzeichenRF => new(Infos?.VersorgungsamtMerkzeichenRF);

    /// <summary>
    /// Gibt an, ob die SB gewährt wurde.
    /// </summary>
    [Description("Gibt an, ob eine Schwerbehinderung (Sb) vorhanden ist. Der Wert ist vom Stichtag und der SbGültigkeit abhängig.")]
    public ReferenceDateToken<BoolToken> SbVorhanden => new(Tokenizer, refDate => {
        // Unknown status stays unknown (null) regardless of the reference date.
        if (Infos?.SchwerbehinderungVorhanden == null)
            return new BoolToken(null);
        // A reference date outside the validity period forces "no" even when the status is
        // recorded as present. With no reference date or no period, the stored status is used
        // unchanged.
        if (refDate != null && Infos?.SchwerbehinderungGültigkeit != null && Infos.SchwerbehinderungGültigkeit.Contains(refDate.Value) == false) {
            return new BoolToken(false);
        }
        return new BoolToken(Infos?.SchwerbehinderungVorhanden);
    });
    
    /// <summary>
    /// Gibt den Zeitraum der Gültigkeit der SB an.
    /// </summary>
    [Description("Gibt den Zeitraum der Gültigkeit der Schwerbehinderung (Sb) an.")]
    public ZeitraumToken SbGültigkeit => new(Infos?.SchwerbehinderungGültigkeit);
    
    /// <summary>
    /// Gibt an, ob der Schwerbehindertenausweis (SBA) vorhanden ist.
    /// </summary>
    [Description("Gibt an, ob ein Schwerbehindertenausweis (SBA) vorhanden ist. Der Wert ist vom Stichtag und der SbaGültigBis abhängig.")]
    public ReferenceDateToken<BoolToken> SbaVorhanden => new(Tokenizer, refDate => {
        // Unknown card status stays null whatever the reference date is.
        if (Infos?.SchwerbehindertenAusweisVorhanden == null)
            return new BoolToken(null);
        // The card counts as expired on its end date itself: valid until the 31st and reference
        // date the 31st gives false, because the comparison uses <=.
        if (refDate != null &&
            Infos?.SchwerbehindertenAusweisGueltigBis != null &&
            Infos.SchwerbehindertenAusweisGueltigBis.Value <= refDate.Value) {
            return new BoolToken(false);
        }
        return new BoolToken(Infos?.SchwerbehindertenAusweisVorhanden);
    });

    /// <summary>
    /// Gibt an, ob die Person einen SB-Ausweis beantragt hat.
    /// </summary>
    [Description("Gibt an, ob die Personen einen Schwerbehindertenausweis (SbAusweis) beantragt hat.")]
    public BoolToken SbaBeantragt => new(Infos?.SchwerbehindertenAusweisBeantragt);
    
    /// <summary>
    /// Gibt an, bis wann der SBA gültig ist.
    /// </summary>
    [Description("Gibt an, bis wann der Schwerbehindertenausweis gültig ist.")]
    public DatumToken SbaGültigBis => new(Tokenizer, Infos?.SchwerbehindertenAusweisGueltigBis);

    /// <summary>
    /// Gibt die Nummer des SBA an.
    /// </summary>
    [Description("Gibt die Nummer des Schwerbehindertenausweises an.")]
    public TextToken SbaNr => new(Infos?.SchwerbehindertenAusweisNr);

    /// <summary>
    /// Gibt an, ob der SBA unbefristet gültig ist.
    /// </summary>
    [Description("Gibt an, ob der Schwerbehindertenausweis unbefristet gültig ist.")]
    public BoolToken SbaUnbefristet => new(Infos?.SchwerbehindertenAusweisUnbefristet);

    /// <summary>
    /// Gibt den GdB an.
    /// </summary>
    [Description("Gibt den Grad der Behinderung (GdB) an.")]
    public ZahlToken<double> GdB => new(Infos?.SchwerbehinderungGdB);
    
    /// <summary>
    /// Gibt den GdS an.
    /// </summary>
    [Description("Gibt den Grad der Schädigungsfolgen (GdS) an.")]
    public ZahlToken<double> GdS => new(Infos?.SchwerbehinderungGdS);

    /// <summary>
    /// Gibt an, ob gleichgestellt ist.
    /// </summary>
    [Description("Gibt an, ob die Person trotz Schwerbehinderung gleichgestellt ist.")]
    public BoolToken Gleichstellung => new(Infos?.SchwerbehinderungGleichstellung);
    
    /// <summary>
    /// Liste der Hilfsmittel
    /// </summary>
    [Description("Gibt alle Hilfsmittel aus.")]
    public ListToken<TextToken> Hilfsmittel => new(Tokenizer, CreateHilfsmittelTokens());

    /// <summary>
    /// The list order follows the checks below, so walking aid always comes before hearing aid,
    /// prosthesis, visual aid and other aids.
    /// </summary>
    private TextToken[] CreateHilfsmittelTokens()
    {
        if (Infos == null)
            return [];

        List<TextToken> tokens = [];
        if (Infos.HilfsmittelGehhilfe)
            tokens.Add(new TextToken("Gehhilfe"));
        if (Infos.HilfsmittelHoehrhilfe)
            tokens.Add(new TextToken("Hörhilfe"));
        // Prosthesis details are appended trimmed in brackets, e.g. "Prothese (Unterschenkel)".
        // Blank details leave just "Prothese".
        if (Infos.HilfsmittelProthese)
            tokens.Add(new TextToken("Prothese" + (string.IsNullOrWhiteSpace(Infos.HilfsmittelProtheseDetails) ? string.Empty : " (" + Infos.HilfsmittelProtheseDetails?.Trim() + ")")));
        if (Infos.HilfsmittelSehhilfe)
            tokens.Add(new TextToken("Sehhilfe"));
        // "Andere" is listed only when details text exists, because the details themselves are the
        // entry. The flag alone adds nothing.
        if (Infos.HilfsmittelAndere && !string.IsNullOrWhiteSpace(Infos.HilfsmittelAndereDetails))
            tokens.Add(new TextToken(Infos.HilfsmittelAndereDetails ?? ""));
        return [..tokens];
    }

    /// <summary>
    /// Gibt an, ob ein Hilfsmittel benutzt wird: Gehhilfe.
    /// </summary>
    [Description("Gibt an, ob die Person eine Gehhilfe benötigt.")]
    public BoolToken HilfsmittelGehhilfe => new(Infos?.HilfsmittelGehhilfe);

    /// <summary>
    /// Gibt an, ob ein Hilfsmittel benutzt wird: Hörhilfe.
    /// </summary>
    [Description("Gibt an, ob die Person eine Hörhilfe benötigt.")]
    public BoolToken HilfsmittelHörhilfe => new(Infos?.HilfsmittelHoehrhilfe);

    /// <summary>
    /// Gibt an, ob ein Hilfsmittel benutzt wird: Prothese.
    /// </summary>
    [Description("Gibt an, ob die Person eine Prothese benötigt.")]
    public BoolToken HilfsmittelProthese => new(Infos?.HilfsmittelProthese);

    /// <summary>
    /// Gibt an, ob ein Hilfsmittel benutzt wird: Prothese: Details
    /// </summary>
    [Description("Beinhaltet Informationen zur Prothese.")]
    public TextToken HilfsmittelProtheseDetails => new(Infos?.HilfsmittelProtheseDetails);
    
    /// <summary>
    /// Gibt an, ob ein Hilfsmittel benutzt wird: Sehhilfe.
    /// </summary>
    [Description("Gibt an, ob die Person eine Sehhilfe benötigt.")]
    public BoolToken HilfsmittelSehhilfe => new(Infos?.HilfsmittelSehhilfe);
    
    /// <summary>
    /// Gibt an, ob ein Hilfsmittel benutzt wird: Andere.
    /// </summary>
    [Description("Gibt an, ob die Person andere Hilfsmittel benötigt.")]
    public BoolToken HilfsmittelAndere => new(Infos?.HilfsmittelAndere);

    /// <summary>
    /// Gibt an, ob ein Hilfsmittel benutzt wird: Andere: Details
    /// </summary>
    [Description("Beinhaltet Informationen zu den anderen Hilfsmitteln.")]
    public TextToken HilfsmittelAndereDetails => new(Infos?.HilfsmittelAndereDetails);

    /// <summary>
    /// Data comes only through the constructor, so loading by key does nothing. SupportsLoadData is
    /// false accordingly.
    /// </summary>
    public override Task LoadData(object PrimaryKey)
    {
        return Task.CompletedTask;
    }
    
    /// <summary>
    /// Renders as the office contact, which triggers the blocking contact load. With no office ID
    /// the result is null.
    /// </summary>
    public override string? ToString()
    {
        return Institut?.ToString();
    }
}
