/*
 * Flattens one BerufsdatenWerdegang entry into read-only strings for printing, with Zeitraum and
 * Bemerkungen handled by BerufsdatenPrintModelBase. The constructor copies Tätigkeit, then fills
 * the company and contact-person groups only when the related entity exists, leaving the whole
 * group null otherwise.
 */
using Priletra.life.data.EntityClasses;
using System;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;
public class BerufsdatenWerdegangPrintModel : BerufsdatenPrintModelBase
{
    public BerufsdatenWerdegangPrintModel(BerufsdatenWerdegang DbWerdegang) : base(DbWerdegang.Zeitraum,
                                                                                    DbWerdegang.Bemerkungen)
    {
        Tätigkeit = DbWerdegang.Tätigkeit;

        // A present Betrieb must have non-null Firmenname and Name, since both are dereferenced
        // directly. Without a Betrieb, the seven Betrieb_* properties stay null.
        if (DbWerdegang.Betrieb != null)
        {
            Betrieb_Anzeigename = DbWerdegang.Betrieb.Anzeigename;

            Betrieb_Firmenname_Name1 = DbWerdegang.Betrieb.Firmenname.Name1;

            Betrieb_Firmenname_Name2 = DbWerdegang.Betrieb.Firmenname.Name2;

            Betrieb_Name_Anrede = DbWerdegang.Betrieb.Name.Anrede;

            Betrieb_Name_Titel = DbWerdegang.Betrieb.Name.Titel;

            Betrieb_Name_Vorname = DbWerdegang.Betrieb.Name.Vorname;

            Betrieb_Name_Nachname = DbWerdegang.Betrieb.Name.Nachname;
        }

        // Unlike the Ausbildungen print model, this one also carries the contact person's own
        // Bemerkungen, separate from the entry's Bemerkungen kept in the base.
        if (DbWerdegang.AnsprechpartnerBetrieb != null)
        {
            AnsprechpartnerBetrieb_Name_Anrede = DbWerdegang.AnsprechpartnerBetrieb.Name.Anrede;

            AnsprechpartnerBetrieb_Name_Titel = DbWerdegang.AnsprechpartnerBetrieb.Name.Titel;

            AnsprechpartnerBetrieb_Name_Vorname = DbWerdegang.AnsprechpartnerBetrieb.Name.Vorname;

            AnsprechpartnerBetrieb_Name_Nachname = DbWerdegang.AnsprechpartnerBetrieb.Name.Nachname;

            AnsprechpartnerBetrieb_Bemerkungen = DbWerdegang.AnsprechpartnerBetrieb.Bemerkungen;
        }
    }

    /// <summary>
    /// Tätigkeit is the only plain field copied, and it is set whether or not a Betrieb is linked.
    /// </summary>
    public String Tätigkeit { get; }

    public String Betrieb_Anzeigename { get; }

    public String Betrieb_Firmenname_Name1 { get; }

    public String Betrieb_Firmenname_Name2 { get; }

    public String Betrieb_Name_Anrede { get; }

    public String Betrieb_Name_Titel { get; }

    public String Betrieb_Name_Vorname { get; }

    public String Betrieb_Name_Nachname { get; }

    public String AnsprechpartnerBetrieb_Name_Anrede { get; }

    public String AnsprechpartnerBetrieb_Name_Titel { get; }

    public String AnsprechpartnerBetrieb_Name_Vorname { get; }

    public String AnsprechpartnerBetrieb_Name_Nachname { get; }

    public String AnsprechpartnerBetrieb_Bemerkungen { get; }
}
