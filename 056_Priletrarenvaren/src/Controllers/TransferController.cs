/*
 * Builds one upload batch: each object is serialized and stored as an XML file under a name made
 * from its type, the current date and time, and a per-type index. A CSV of IDs and display names
 * is appended, and the whole list is posted through a lazily created shared client. CheckLocation
 * fills that ID map, so it must run before UploadElements for those entries to appear.
 */
using System.Text;
using Priletra.renvaren.Adapters;
using Priletra.renvaren.AdapterModels;
using Priletra.renvaren.Models;

namespace Priletra.renvaren.Controllers;

public class TransferController
{
    private static Client _Client;

    /// <summary>
    /// Cleared at the start of every UploadElements call, so numbering restarts for each batch.
    /// </summary>
    private static Dictionary<Type, Int32> UploadfileIndex = new Dictionary<Type, Int32>();
    /// <summary>
    /// Never cleared here, so the CSV holds every ID recorded since startup, not just this batch's.
    /// </summary>
    private static Dictionary<String, String> LocationDict;

    private static Client Client
    {
        get
        {
            if (_Client == null)
            {
                _Client = Configuration.GetNewClient();
            }
            return _Client;
        }
    }

    public static async Task StartImport()
    {
        await Client.StartImportFiles();
    }

    public static void UploadElements(List<Object> PISA_Elements)
    {
        String
            TransactionTime = DateTime.Now.ToString("HHmmss"),
            TransferDate = DateTime.Now.ToString("yyyyMMdd");
        List<TransferFile> TransferFileList = new List<TransferFile>();

        UploadfileIndex.Clear();

        foreach (Object pisa_element in PISA_Elements)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                SerializationHelper.Serialize(ms, pisa_element);

                TransferFileList.Add(new TransferFile(GetUploadFileName(pisa_element, TransferDate, TransactionTime), ms.ToArray()));
            }
        }


        TransferFileList.Add(CreateIdCsv());

        // The post task is not awaited, so this method returns before the upload finishes.
        Task.Run(async () =>
        {
            return await Client.PostUploadAsync(TransferFileList);
        });
    }

    private static String GetUploadFileName(Object PISA_Object, String TransferDate, String TransactionTime)
    {
        return $"renvaren{Converter.GetDataTypeFileName(PISA_Object.GetType())}_{TransferDate}_{TransactionTime}_{GetFileIndex(PISA_Object.GetType())}.xml";
    }

    /// <summary>
    /// Two objects of the same type in one batch get 0, then 1; another type starts again at 0.
    /// </summary>
    private static Object GetFileIndex(Type type)
    {
        if (!UploadfileIndex.ContainsKey(type))
        {
            UploadfileIndex.Add(type, 0);
        }
        else
        {
            UploadfileIndex[type] += 1;
        }
        return UploadfileIndex[type];
    }

    private static TransferFile CreateIdCsv()
    {
        StringBuilder sb = new StringBuilder();
        foreach (var entry in LocationDict ?? new Dictionary<String, String>())
        {
            // Writes one line per entry, with the ID and display name joined by a comma.
            String line = $"{entry.Key},{entry.Value}";
            sb.AppendLine(line);
        }

        byte[] rel = Encoding.UTF8.GetBytes(sb.ToString());
        return new TransferFile("sbh_id.csv", rel);
    }

    public static void CheckLocation(String ID, IAdresse Address)
    {
        if (LocationDict == null)
        {
            LocationDict = new Dictionary<String, String>();
        }

        // The first address recorded for an ID is kept and later ones are ignored.
        if (!LocationDict.ContainsKey(ID))
        {
            LocationDict.Add(ID, Address.Anzeigename);
        }
    }
}
