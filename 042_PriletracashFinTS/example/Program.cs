using System.Windows.Forms;
using Priletra.cash.fints;

// Opens the bank-access admin dialog over a contact folder file and saves the folder again when
// the dialog closes; then lists the accounts of the synchronised contacts.
// Usage: mono FinTSAdminExample.exe [folder.xml]
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        string sFolder = args.Length > 0 ? args[0] : "contacts.xml";
        // "EXAMPLE" stands where a real program puts its FinTS product registration number.
        Admin aAdmin = new Admin("EXAMPLE", "1.0");
        if (File.Exists(sFolder))
        {
            using (FileStream s = File.OpenRead(sFolder))
                aAdmin.LoadContactFolder(s);
        }
        Application.EnableVisualStyles();
        aAdmin.ShowAdminDialog();
        using (MemoryStream s = aAdmin.SaveContactFolder())
            File.WriteAllBytes(sFolder, s.ToArray());
        foreach (Account a in aAdmin.GetAccounts())
            Console.WriteLine(a.BLZ + " " + a.Konto + " " + a.IBAN + " " + a.Name);
    }
}
