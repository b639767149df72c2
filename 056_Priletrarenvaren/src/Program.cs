/*
 * Builds four linked sample records in memory, serializes each to UTF-8 XML and uploads them
 * through a client bound to a single connection. The records share identifiers. The project takes
 * its partner id from the subadmin. The master-data record takes its event and group ids from the
 * project and its subadmin id from the subadmin's partner id. The subadmin-participant record ties
 * all three together. Each upload is awaited before the next file is built, in the order subadmin,
 * project, master data, subadmin participant.
 */
using Priletra.renvaren;
using System;
using System.IO;
using System.Security;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Data = Priletra.renvaren.Data;

namespace Priletra.renvaren
{
    public class App
    {
        [STAThread]
        static void Main()
        {
            // Wait() blocks the synchronous entry point until the whole upload sequence has
            // finished; an exception from any upload surfaces here wrapped in an
            // AggregateException.
            MainAsync().Wait();
        }

        static async Task MainAsync()
        {
            // The connection takes its password as a SecureString, so the characters are appended
            // one by one.
            SecureString password = new SecureString();
            foreach (char x in "<password>") { password.AppendChar(x); }
            // The service address comes from the RENVAREN_URL environment variable when it is set;
            // otherwise the built-in default address is used.
            Connection connection = new Connection(Environment.GetEnvironmentVariable("RENVAREN_URL") ?? "https://jobmatching.portal.example/crm-ws/", "crm-user", "crm-ws", password);
            Priletra.renvaren.Client client = new Priletra.renvaren.Client(connection);

            // Reused for each of the four files; after each block it holds the file just uploaded,
            // whose SourceBuffer length is then printed.
            Priletra.renvaren.Models.TransferFile newXmlFile1 = null;

            /* Subadmin Upload */
            Data.Subadmin.PISA _oXmlsubadm = new Data.Subadmin.PISA();

            // Every uploaded file name carries this transaction number, e.g.
            // renvarensubadmin_20180118_154500_0.xml.
            string TransactionsID = "154500";
            // This group id is shared: it becomes the subadmin's single BEARBEITERGRUPPE_ID entry
            // and the project's BEARBEITERGRUPPE_ID, which the later records copy from the
            // project.
            string cClassName = "1144";

            _oXmlsubadm.renvarensubadmin = new Data.Subadmin.PISARenvarensubadmin();
            _oXmlsubadm.renvarensubadmin.GESCHLECHT = Data.Subadmin.PISARenvarensubadminGESCHLECHT.Item0;
            _oXmlsubadm.renvarensubadmin.PARTNER_ID = "123";
            _oXmlsubadm.renvarensubadmin.VORNAME = "Berater";
            _oXmlsubadm.renvarensubadmin.NACHNAME = "Seltania";
            _oXmlsubadm.renvarensubadmin.STRASSE = "Musterstr. 1";
            _oXmlsubadm.renvarensubadmin.PLZ = "12345";
            _oXmlsubadm.renvarensubadmin.ORT = "Musterort";
            _oXmlsubadm.renvarensubadmin.TELEFON = "0123456789";
            _oXmlsubadm.renvarensubadmin.EMAIL = "info@seltania.example";
            _oXmlsubadm.renvarensubadmin.ORGANISATIONSEINHEIT = "OG 1";
            _oXmlsubadm.renvarensubadmin.SUBADMIN = true;
            _oXmlsubadm.renvarensubadmin.BEARBEITERGRUPPE_ID = new string[]{ cClassName };

            /* Projekt Upload */
            Data.Projekt.PISA _oXmlprjt = new Data.Projekt.PISA();
            _oXmlprjt.renvarenprojekt = new Data.Projekt.PISARenvarenprojekt();
            _oXmlprjt.renvarenprojekt.MASSNAHME_BEZ = "Mein erste Maßnahme";
            _oXmlprjt.renvarenprojekt.MASSNAHME_NAME = "Eine Testmaßnahmebeschreibung";
            _oXmlprjt.renvarenprojekt.MASSNAHME_VON = DateTime.Parse("2018-01-01");
            _oXmlprjt.renvarenprojekt.MASSNAHME_BIS = DateTime.Parse("2018-12-31");
            _oXmlprjt.renvarenprojekt.MASSNAHME_NR = "123/1/15/00";
            _oXmlprjt.renvarenprojekt.KURSORT = "Musterort";
            _oXmlprjt.renvarenprojekt.EMAIL = "info@seltania.example";
            // Links the project to the subadmin by reusing the subadmin's partner id, so changing
            // the subadmin's PARTNER_ID also changes the project's.
            _oXmlprjt.renvarenprojekt.PARTNER_ID = _oXmlsubadm.renvarensubadmin.PARTNER_ID;
            _oXmlprjt.renvarenprojekt.VERANSTALTUNG_ID = "123123";
            _oXmlprjt.renvarenprojekt.BEARBEITERGRUPPE_ID = cClassName;

            /* Stammdaten Upload */
            Data.Stammdaten.PISA _oXmlStammd = new Data.Stammdaten.PISA();

            _oXmlStammd.renvarenstammdaten = new Data.Stammdaten.renvarenstammdaten();
            // Copied from the project so the master-data record refers to the same event and
            // group; SUBADMIN_ID below is the subadmin's partner id, not a separate id.
            _oXmlStammd.renvarenstammdaten.VERANSTALTUNG_ID = _oXmlprjt.renvarenprojekt.VERANSTALTUNG_ID;
            _oXmlStammd.renvarenstammdaten.BEARBEITERGRUPPE_ID = _oXmlprjt.renvarenprojekt.BEARBEITERGRUPPE_ID;
            _oXmlStammd.renvarenstammdaten.SUBADMIN_ID = _oXmlsubadm.renvarensubadmin.PARTNER_ID;
            _oXmlStammd.renvarenstammdaten.PARTNER_ID = "112288";
            _oXmlStammd.renvarenstammdaten.GESCHLECHT = Data.Stammdaten.renvarenstammdatenGESCHLECHT.Item0;
            _oXmlStammd.renvarenstammdaten.VORNAME = "Max";
            _oXmlStammd.renvarenstammdaten.NACHNAME = "Mustermann";
            _oXmlStammd.renvarenstammdaten.KUNDENNUMMER = "111D123123";
            _oXmlStammd.renvarenstammdaten.GEBURTSDATUM = DateTime.Parse("2000-12-31");
            _oXmlStammd.renvarenstammdaten.GEBURTSORT = "Musterstadt";
            _oXmlStammd.renvarenstammdaten.STRASSE = "Muster Str. 10";
            _oXmlStammd.renvarenstammdaten.PLZ = "112233";
            _oXmlStammd.renvarenstammdaten.ORT = "Musterstadt";
            _oXmlStammd.renvarenstammdaten.TELEFON = "0233325";
            _oXmlStammd.renvarenstammdaten.EMAIL = "max@mustermann.example";
            _oXmlStammd.renvarenstammdaten.FAX = "0123456";
            _oXmlStammd.renvarenstammdaten.MOBILTELEFON = "0125588";
            _oXmlStammd.renvarenstammdaten.STAATSANGEHOERIGKEIT = "DEU";

            // The array holds exactly one entry here, filled in by the following lines.
            Data.SubadminTn.PISA newPISASubTn = new Data.SubadminTn.PISA()
            {
                renvarensubadmintn = new Data.SubadminTn.renvarensubadmintn[]
                {
                    new Data.SubadminTn.renvarensubadmintn()
                }
            };

            // The link record reuses ids from the three earlier records: event and group from the
            // project, participant from the master data, and subadmin from the subadmin's partner
            // id.
            newPISASubTn.renvarensubadmintn[0].VERANSTALTUNG_ID = _oXmlprjt.renvarenprojekt.VERANSTALTUNG_ID;
            newPISASubTn.renvarensubadmintn[0].PARTNER_ID = _oXmlStammd.renvarenstammdaten.PARTNER_ID;
            newPISASubTn.renvarensubadmintn[0].BEARBEITERGRUPPE_ID = _oXmlprjt.renvarenprojekt.BEARBEITERGRUPPE_ID;
            newPISASubTn.renvarensubadmintn[0].SUBADMIN_ID = _oXmlsubadm.renvarensubadmin.PARTNER_ID;

            System.IO.MemoryStream MemStream = new System.IO.MemoryStream();

            // Disposes the first stream when the block ends; each following block assigns a fresh
            // MemoryStream to the same variable.
            using (MemStream)
            {
                // FromTypes returns one serializer per type passed in, so index 0 is the
                // serializer for the single type requested.
                XmlSerializer serializer = XmlSerializer.FromTypes(new Type[] { typeof(Data.Subadmin.PISA) })[0];
                // The writer is flushed but never closed, so the stream stays open for ToArray.
                // Encoding.UTF8 writes a byte order mark, unlike the encoding used in
                // SerializationHelper.Serialize.
                XmlTextWriter textWriter = new XmlTextWriter(MemStream, System.Text.Encoding.UTF8);
                serializer.Serialize(textWriter, _oXmlsubadm);
                textWriter.Flush();

                // The name prefix selects the schema in SerializationHelper.Validate:
                // "renvarensubadmin" minus its first 8 characters gives "subadmin".
                newXmlFile1 = new Priletra.renvaren.Models.TransferFile("renvarensubadmin_20180118_" + TransactionsID + "_0.xml", MemStream.ToArray());
                Console.WriteLine("Uploading " + newXmlFile1.Name);
                // Awaited before the next block starts, so uploads run strictly one after another;
                // if an upload throws, the files after it are not sent.
                await client.PostUploadAsync(newXmlFile1);
                Console.WriteLine("Ended: " + newXmlFile1.SourceBuffer.Length);
            }
            // Same steps as the first block, for the project record.
            using (MemStream = new System.IO.MemoryStream())
            {
                XmlSerializer serializer = XmlSerializer.FromTypes(new Type[] { typeof(Data.Projekt.PISA) })[0];
                XmlTextWriter textWriter = new XmlTextWriter(MemStream, System.Text.Encoding.UTF8);
                serializer.Serialize(textWriter, _oXmlprjt);
                textWriter.Flush();

                newXmlFile1 = new Priletra.renvaren.Models.TransferFile("renvarenprojekt_20180118_" + TransactionsID + "_0.xml", MemStream.ToArray());
                Console.WriteLine("Uploading " + newXmlFile1.Name);
                await client.PostUploadAsync(newXmlFile1);
                Console.WriteLine("Ended: " + newXmlFile1.SourceBuffer.Length);
            }
            // Same steps again, for the master-data record.
            using (MemStream = new System.IO.MemoryStream())
            {
                XmlSerializer serializer = XmlSerializer.FromTypes(new Type[] { typeof(Data.Stammdaten.PISA) })[0];
                XmlTextWriter textWriter = new XmlTextWriter(MemStream, System.Text.Encoding.UTF8);
                serializer.Serialize(textWriter, _oXmlStammd);
                textWriter.Flush();

                newXmlFile1 = new Priletra.renvaren.Models.TransferFile("renvarenstammdaten_20180118_" + TransactionsID + "_0.xml", MemStream.ToArray());
                Console.WriteLine("Uploading " + newXmlFile1.Name);
                await client.PostUploadAsync(newXmlFile1);
                Console.WriteLine("Ended: " + newXmlFile1.SourceBuffer.Length);
            }
            // Same steps again, for the subadmin-participant record, which refers to the ids of
            // the three files uploaded before it.
            using (MemStream = new System.IO.MemoryStream())
            {
                XmlSerializer serializer = XmlSerializer.FromTypes(new Type[] { typeof(Data.SubadminTn.PISA) })[0];
                XmlTextWriter textWriter = new XmlTextWriter(MemStream, System.Text.Encoding.UTF8);
                serializer.Serialize(textWriter, newPISASubTn);
                textWriter.Flush();

                newXmlFile1 = new Priletra.renvaren.Models.TransferFile("renvarensubadmintn_20180118_" + TransactionsID + "_0.xml", MemStream.ToArray());
                Console.WriteLine("Uploading " + newXmlFile1.Name);
                await client.PostUploadAsync(newXmlFile1);
                Console.WriteLine("Ended: " + newXmlFile1.SourceBuffer.Length);
            }

            // Waits for a key press so the console window stays open after the last upload.
            Console.WriteLine("\n\rPresse 'anykey'-Taste...");
            Console.ReadKey();
        }
    }
}
