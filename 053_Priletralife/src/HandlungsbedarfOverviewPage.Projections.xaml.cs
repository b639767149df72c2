/*
 * Turns documentation entries of three kinds (EintraegeGespraechsnotizen,
 * EintraegeVerlaufsErfolgskontrolle, EintraegeAusbildungsdoku) into CustomHandlungsbedarf rows for
 * the Handlungsbedarf overview. Every mapping method copies the same fields. Each row keeps the
 * source entity in Instance and is flagged IsEintraege. Herkunft is read from the shared typ field
 * at the moment of the call, so typ must be set first; if it is null, the mapping throws a
 * NullReferenceException.
 */
namespace Priletra.life
{
    using Priletra.life.Attributes;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;
    using System;

    /// <summary>
    /// Interaktionslogik für HandlungsbedarfOverviewPage.xaml
    /// </summary>
    public partial class HandlungsbedarfOverviewPage : BasePage
    {
        private sealed partial class HandlungsbedarfRowMapper
        {
            /// <summary>The source list the rows come from; its description is their Herkunft.</summary>
            internal DokuTypAttribute typ;

            /// <summary>
            /// Maps one EintraegeGespraechsnotizen entry. The entry's Thema becomes the row's
            /// Bezeichnung, and ID and TechDaten are passed through unchanged.
            /// </summary>
            internal CustomHandlungsbedarf GesprächsnotizToRow(EintraegeGespraechsnotizen f)
            {
                // The non-nullable Datum is wrapped into DatumVon, so rows built here always have
                // a start date.
                return new CustomHandlungsbedarf
                {
                    IsEintraege = true,

                    Instance = f,
                    Herkunft = this.typ.Description,
                    _Handlungsbedarf = f.Handlungsbedarf,
                    DatumVon = new Nullable<System.DateTime>(f.Datum),

                    Bezeichnung = f.Thema,
                    Eintrag = f.Eintrag,
                    ID = f.ID,
                    _TechDaten = f.TechDaten
                };

            }

            /// <summary>
            /// Same mapping as GesprächsnotizToRow, for conversation note entries. Keep the two in step if the
            /// fields of CustomHandlungsbedarf change.
            /// </summary>
            internal CustomHandlungsbedarf GesprächsnotizToRowRepeat(EintraegeGespraechsnotizen f)
            {
                // Each call builds a new row, so two calls for the same entry give two separate
                // rows that share one Instance.
                return new CustomHandlungsbedarf
                {
                    IsEintraege = true,

                    Instance = f,
                    Herkunft = this.typ.Description,
                    _Handlungsbedarf = f.Handlungsbedarf,
                    DatumVon = new Nullable<System.DateTime>(f.Datum),

                    Bezeichnung = f.Thema,
                    Eintrag = f.Eintrag,
                    ID = f.ID,
                    _TechDaten = f.TechDaten
                };

            }

            /// <summary>
            /// Maps one EintraegeVerlaufsErfolgskontrolle entry. It copies the same fields as the
            /// conversation-note mapping, with Thema going to Bezeichnung.
            /// </summary>
            internal CustomHandlungsbedarf ErfolgskontrolleToRow(EintraegeVerlaufsErfolgskontrolle f)
            {
                // Herkunft takes typ.Description as it is at this call, so changing typ between
                // calls changes the label on later rows only.
                return new CustomHandlungsbedarf
                {
                    IsEintraege = true,

                    Instance = f,
                    Herkunft = this.typ.Description,
                    _Handlungsbedarf = f.Handlungsbedarf,
                    DatumVon = new Nullable<System.DateTime>(f.Datum),

                    Bezeichnung = f.Thema,
                    Eintrag = f.Eintrag,
                    ID = f.ID,
                    _TechDaten = f.TechDaten
                };

            }

            /// <summary>
            /// Same mapping as ErfolgskontrolleToRow, for progress check entries. Keep the two in step.
            /// </summary>
            internal CustomHandlungsbedarf ErfolgskontrolleToRowRepeat(EintraegeVerlaufsErfolgskontrolle f)
            {
                // Each call returns a fresh row built from the entry's current field values.
                return new CustomHandlungsbedarf
                {
                    IsEintraege = true,

                    Instance = f,
                    Herkunft = this.typ.Description,
                    _Handlungsbedarf = f.Handlungsbedarf,
                    DatumVon = new Nullable<System.DateTime>(f.Datum),

                    Bezeichnung = f.Thema,
                    Eintrag = f.Eintrag,
                    ID = f.ID,
                    _TechDaten = f.TechDaten
                };

            }

            /// <summary>
            /// Maps one EintraegeAusbildungsdoku entry. Its Handlungsbedarf value is copied
            /// straight into _Handlungsbedarf, with no conversion or filtering.
            /// </summary>
            internal CustomHandlungsbedarf AusbildungsdokuToRow(EintraegeAusbildungsdoku f)
            {
                // Instance holds the entry itself, so the row can be traced back to the entity it
                // came from.
                return new CustomHandlungsbedarf
                {
                    IsEintraege = true,

                    Instance = f,
                    Herkunft = this.typ.Description,
                    _Handlungsbedarf = f.Handlungsbedarf,
                    DatumVon = new Nullable<System.DateTime>(f.Datum),

                    Bezeichnung = f.Thema,
                    Eintrag = f.Eintrag,
                    ID = f.ID,
                    _TechDaten = f.TechDaten
                };

            }

            /// <summary>
            /// Same mapping as AusbildungsdokuToRow, for training record entries. Keep the two in step.
            /// </summary>
            internal CustomHandlungsbedarf AusbildungsdokuToRowRepeat(EintraegeAusbildungsdoku f)
            {
                // Fields are copied, not linked, so later edits to the entry do not show in this
                // row.
                return new CustomHandlungsbedarf
                {
                    IsEintraege = true,

                    Instance = f,
                    Herkunft = this.typ.Description,
                    _Handlungsbedarf = f.Handlungsbedarf,
                    DatumVon = new Nullable<System.DateTime>(f.Datum),

                    Bezeichnung = f.Thema,
                    Eintrag = f.Eintrag,
                    ID = f.ID,
                    _TechDaten = f.TechDaten
                };

            }
        }
    }
}
