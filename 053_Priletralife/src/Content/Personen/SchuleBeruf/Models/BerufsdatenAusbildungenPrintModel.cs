/*
 * Flattens one BerufsdatenAusbildungen entity into read-only strings for printing, and passes its
 * Zeitraum and Bemerkungen to BerufsdatenPrintModelBase. Every value is taken once in the
 * constructor, and the get-only properties never change afterwards, so later edits to the entity
 * do not reach an existing instance.
 */
using Priletra.life.data.EntityClasses;
using System;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;

public class BerufsdatenAusbildungenPrintModel : BerufsdatenPrintModelBase
{
    #region BerufsdatenAusbildungen

    public BerufsdatenAusbildungenPrintModel(BerufsdatenAusbildungen DbAusbildung) : base(DbAusbildung.Zeitraum,
                                                                                          DbAusbildung.Bemerkungen)
    {
        // These plain field copies do not depend on any related entity, so they are set even when
        // both blocks below are skipped.
        Ausbildungsberuf = DbAusbildung.Ausbildungsberuf;

        DKZ = DbAusbildung.DKZ;

        EintragungInstitut = DbAusbildung.EintragungInstitut;

        EintragungNr = DbAusbildung.EintragungNr;

        Abschluss = DbAusbildung.Abschluss;

        IstAktuell = DbAusbildung.IstAktuell;

        // Without an Ausbildungsbetrieb, all seven Ausbildungsbetrieb_* properties stay null. When
        // one is present, its Firmenname and Name are read without further checks, so both must be
        // non-null.
        if (DbAusbildung.Ausbildungsbetrieb != null)
        {
            Ausbildungsbetrieb_Anzeigename = DbAusbildung.Ausbildungsbetrieb.Anzeigename;

            Ausbildungsbetrieb_Firmenname_Name1 = DbAusbildung.Ausbildungsbetrieb.Firmenname.Name1;

            Ausbildungsbetrieb_Firmenname_Name2 = DbAusbildung.Ausbildungsbetrieb.Firmenname.Name2;

            Ausbildungsbetrieb_Name_Anrede = DbAusbildung.Ausbildungsbetrieb.Name.Anrede;

            Ausbildungsbetrieb_Name_Titel = DbAusbildung.Ausbildungsbetrieb.Name.Titel;

            Ausbildungsbetrieb_Name_Vorname = DbAusbildung.Ausbildungsbetrieb.Name.Vorname;

            Ausbildungsbetrieb_Name_Nachname = DbAusbildung.Ausbildungsbetrieb.Name.Nachname;

        }

        // The contact person follows the same pattern: no AnsprechpartnerBetrieb leaves the four
        // AnsprechpartnerBetrieb_Name_* properties null, and a present one needs a non-null Name.
        if (DbAusbildung.AnsprechpartnerBetrieb != null)
        {

            AnsprechpartnerBetrieb_Name_Anrede = DbAusbildung.AnsprechpartnerBetrieb.Name.Anrede;

            AnsprechpartnerBetrieb_Name_Titel = DbAusbildung.AnsprechpartnerBetrieb.Name.Titel;

            AnsprechpartnerBetrieb_Name_Vorname = DbAusbildung.AnsprechpartnerBetrieb.Name.Vorname;

            AnsprechpartnerBetrieb_Name_Nachname = DbAusbildung.AnsprechpartnerBetrieb.Name.Nachname;
        }
    }

    public String Ausbildungsberuf { get; }

    public String DKZ { get; }

    public String EintragungInstitut { get; }

    public String EintragungNr { get; }

    /// <summary>
    /// The company's display name is copied alongside its separate company-name and person-name
    /// parts.
    /// </summary>
    public String Ausbildungsbetrieb_Anzeigename { get; }

    public String Ausbildungsbetrieb_Firmenname_Name1 { get; }

    public String Ausbildungsbetrieb_Firmenname_Name2 { get; }

    public String Ausbildungsbetrieb_Name_Anrede { get; }

    public String Ausbildungsbetrieb_Name_Titel { get; }

    public String Ausbildungsbetrieb_Name_Vorname { get; }

    public String Ausbildungsbetrieb_Name_Nachname { get; }

    public String AnsprechpartnerBetrieb_Name_Anrede { get; }

    public String AnsprechpartnerBetrieb_Name_Titel { get; }

    public String AnsprechpartnerBetrieb_Name_Vorname { get; }

    public String AnsprechpartnerBetrieb_Name_Nachname { get;}


    public String Abschluss { get; }

    /// <summary>
    /// IstAktuell is copied from the entity in the constructor.
    /// </summary>
    public Boolean IstAktuell { get; }
    #endregion
}
