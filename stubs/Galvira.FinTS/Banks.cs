// Stand-in for the Galvira FinTS banking library (not served here): the bank directory. It reads a
// UTF-8 text with one bank per line, fields separated by ';', first line a header:
// BankCode;BankName;BIC;HttpCommAddress;TcpCommAddress;Version;RdhVersions;UseBankCode;UserLabel;CustLabel;Advice
// RdhVersions lists RDH profile versions separated by ',' (e.g. "2,10"); empty fields stay null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Galvira.FinTS.Banks
{
    [Flags]
    public enum FinBanksRdhVersionSet
    {
        None = 0, Null = None, NULL = None,
        Rdh1 = 0x1, Rdh2 = 0x2, Rdh3 = 0x4, Rdh4 = 0x8, Rdh5 = 0x10,
        Rdh6 = 0x20, Rdh7 = 0x40, Rdh8 = 0x80, Rdh9 = 0x100, Rdh10 = 0x200,
        Rdh = Rdh1 | Rdh2 | Rdh3 | Rdh4 | Rdh5 | Rdh6 | Rdh7 | Rdh8 | Rdh9 | Rdh10,
        All = Rdh, DEFAULT = All,
    }

    public class FinBanksServer
    {
        public string HttpCommAddress { get; set; }
        public string TcpCommAddress { get; set; }
        /// <summary>FinTS version, e.g. 300.</summary>
        public int Version { get; set; }
        public FinBanksRdhVersionSet RdhVersionSet { get; set; }
        /// <summary>Bank code to use instead of the one entered, or null.</summary>
        public string UseBankCode { get; set; }
        public string UserLabel { get; set; }
        public string CustLabel { get; set; }
        public string Advice { get; set; }
    }

    public class FinBanksInfo
    {
        public string BankCode { get; set; }
        public string BankName { get; set; }
        public string BIC { get; set; }
        public FinBanksServer Server { get; set; }
        public override string ToString() { return BankCode + " " + BankName; }
    }

    public class FinBanksFile
    {
        private readonly Dictionary<string, FinBanksInfo> m_vBanks = new Dictionary<string, FinBanksInfo>();

        public void Read(Stream aStream)
        {
            m_vBanks.Clear();
            using (StreamReader r = new StreamReader(aStream, Encoding.UTF8))
            {
                string sLine = r.ReadLine();
                int nLine = 1;
                while ((sLine = r.ReadLine()) != null)
                {
                    nLine++;
                    if (sLine.Trim().Length == 0)
                        continue;
                    string[] v = sLine.Split(';');
                    if (v.Length != 11)
                        throw new FormatException("Bankverzeichnis Zeile " + nLine + ": 11 Felder erwartet, " + v.Length + " gefunden.");
                    FinBanksRdhVersionSet nSet = FinBanksRdhVersionSet.None;
                    foreach (string s in v[6].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        nSet |= (FinBanksRdhVersionSet)(1 << (int.Parse(s, CultureInfo.InvariantCulture) - 1));
                    FinBanksInfo aInfo = new FinBanksInfo
                    {
                        BankCode = v[0], BankName = v[1], BIC = _Null(v[2]),
                        Server = new FinBanksServer
                        {
                            HttpCommAddress = _Null(v[3]), TcpCommAddress = _Null(v[4]),
                            Version = v[5].Length == 0 ? 0 : int.Parse(v[5], CultureInfo.InvariantCulture),
                            RdhVersionSet = nSet, UseBankCode = _Null(v[7]), UserLabel = _Null(v[8]),
                            CustLabel = _Null(v[9]), Advice = _Null(v[10]),
                        },
                    };
                    m_vBanks[aInfo.BankCode] = aInfo;
                }
            }
        }

        private static string _Null(string s) { return s.Length == 0 ? null : s; }

        public FinBanksInfo FindBank(string sBankCode)
        {
            FinBanksInfo a;
            return sBankCode != null && m_vBanks.TryGetValue(sBankCode, out a) ? a : null;
        }

        public FinBanksServer FindServer(string sBankCode)
        {
            FinBanksInfo a = FindBank(sBankCode);
            return a == null ? null : a.Server;
        }
    }
}
