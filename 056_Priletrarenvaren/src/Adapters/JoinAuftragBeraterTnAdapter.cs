/*
 * Builds the SubadminTn payload that links a project order, participants and advisers, with one
 * renvarensubadmintn record per participant-adviser pair. The first Adapt links one participant to
 * a list of adviser ids. The second forms every participant-adviser pair and also writes the
 * project's group id into each adviser's own group list.
 */
using Priletra.renvaren.AdapterModels;
using Priletra.renvaren.Data.SubadminTn;

namespace Priletra.renvaren.Adapters {

    /// <summary>
    /// <inheritdoc cref="JobCenterUploader.Interface.API.IJoinAuftragBeraterTnAPI"/>
    /// </summary>
    public class JoinAuftragBeraterTnAdapter
    {
        /// <summary>
        /// <inheritdoc cref="JobCenterUploader.Interface.API.IJoinAuftragBeraterTnAPI.InsertAuftragTn">
        ///     <param name="Teilnehmer" />
        /// </inheritdoc>
        /// </summary>
        public static Data.SubadminTn.PISA Adapt(IAuftragID Auftrag, Data.Stammdaten.PISA Teilnehmer, string[] BeraterJ4U_IDs)
        {
            // One record per adviser id, all sharing order, group and participant id; an empty id
            // array gives an empty record array.
            Data.SubadminTn.PISA stn = new Data.SubadminTn.PISA()
            {
                renvarensubadmintn =
                    BeraterJ4U_IDs.Select(J4U_ID => new renvarensubadmintn()
                    {
                        VERANSTALTUNG_ID = Auftrag.VERANSTALTUNG_ID,
                        BEARBEITERGRUPPE_ID = Auftrag.BEARBEITERGRUPPE_ID,
                        PARTNER_ID = Teilnehmer.renvarenstammdaten.PARTNER_ID,
                        SUBADMIN_ID = J4U_ID,
                    }).ToArray()
            };
            return stn;
        }

        /// <summary>
        /// <inheritdoc cref="JobCenterUploader.Interface.API.IJoinAuftragBeraterTnAPI.InsertAuftragTn">
        ///     <param name="Teilnehmer" />
        ///     <param name="Berater" />
        /// </inheritdoc>
        /// </summary>
        public static Data.SubadminTn.PISA Adapt(Data.Projekt.PISA Auftrag, IEnumerable<Data.Stammdaten.PISA> Teilnehmer, IEnumerable<Data.Subadmin.PISA> Berater)
        {
            Data.SubadminTn.PISA stn = new Data.SubadminTn.PISA();
            List<renvarensubadmintn> bstn = new List<renvarensubadmintn>();
            // Records follow participant order, then adviser order, so 2 participants and 3
            // advisers give 6 records. Berater is enumerated once for each participant.
            foreach (var teiln in Teilnehmer)
            {
                foreach (var berat in Berater)
                {
                    bstn.Add(new renvarensubadmintn()
                    {
                        VERANSTALTUNG_ID = Auftrag.renvarenprojekt.VERANSTALTUNG_ID,
                        BEARBEITERGRUPPE_ID = Auftrag.renvarenprojekt.BEARBEITERGRUPPE_ID,
                        PARTNER_ID = teiln.renvarenstammdaten.PARTNER_ID,
                        SUBADMIN_ID = berat.renvarensubadmin.PARTNER_ID,
                    });
                    // Each adviser object passed in is changed: the project's group id is appended
                    // to its BEARBEITERGRUPPE_ID when absent. Because of the Contains check,
                    // repeating this for later participants adds no duplicates.
                    List<string> bgl = berat.renvarensubadmin.BEARBEITERGRUPPE_ID != null ? new List<string>(berat.renvarensubadmin.BEARBEITERGRUPPE_ID) : new List<string>();
                    if (!bgl.Contains(Auftrag.renvarenprojekt.BEARBEITERGRUPPE_ID))
                    {
                        bgl.Add(Auftrag.renvarenprojekt.BEARBEITERGRUPPE_ID);
                    }
                    berat.renvarensubadmin.BEARBEITERGRUPPE_ID = bgl.ToArray();
                }
            }
            stn.renvarensubadmintn = bstn.ToArray();
            return stn;
        }
    }
}
