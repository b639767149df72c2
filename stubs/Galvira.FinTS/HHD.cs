// Stand-in for the Galvira FinTS banking library (not served here): chipTAN (HHD-UC) challenges,
// their optical flicker sequence, and the USB TAN generator, which the stand-in cannot reach.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Galvira.FinTS
{
    /// <summary>An HHD-UC challenge as flicker code: hex digits, shown as half-bytes after a sync
    /// pattern, each with a clock bit.</summary>
    public class FinChallengeHHDUC
    {
        private readonly byte[] m_vbHalfBytes;

        private FinChallengeHHDUC(byte[] vbHalfBytes, string sVersion) { m_vbHalfBytes = vbHalfBytes; Version = sVersion; }

        public string Version { get; private set; }

        /// <summary>Takes the flicker code as hex text; blanks are ignored.</summary>
        public static FinChallengeHHDUC FromString(string sChallenge, string sVersion)
        {
            string s = (sChallenge ?? "").Replace(" ", "");
            List<byte> v = new List<byte> { 0x0, 0xF, 0xF, 0xF };
            for (int i = 0; i + 1 < s.Length; i += 2)
            {
                // Each byte is sent low half first.
                byte b = byte.Parse(s.Substring(i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                v.Add((byte)(b & 0xF));
                v.Add((byte)(b >> 4));
            }
            return new FinChallengeHHDUC(v.ToArray(), sVersion);
        }

        public FinChallengeHHDUCSequencer CreateSequencer() { return new FinChallengeHHDUCSequencer(m_vbHalfBytes); }
    }

    /// <summary>Steps through the flicker frames: every half-byte twice, clock high then low.</summary>
    public class FinChallengeHHDUCSequencer
    {
        private readonly byte[] m_vbHalfBytes;
        private int m_nFrame;

        internal FinChallengeHHDUCSequencer(byte[] vbHalfBytes) { m_vbHalfBytes = vbHalfBytes; }

        /// <summary>Five fields: clock, then the four data bits (lowest first).</summary>
        public BitArray GetCurrentPattern()
        {
            byte b = m_vbHalfBytes[m_nFrame / 2];
            BitArray v = new BitArray(5);
            v[0] = m_nFrame % 2 == 0;
            for (int i = 0; i < 4; i++)
                v[i + 1] = (b & (1 << i)) != 0;
            return v;
        }

        public void NextPattern() { m_nFrame = (m_nFrame + 1) % (2 * m_vbHalfBytes.Length); }
    }
}

namespace Galvira.FinTS.HHD
{
    public enum FinHHDError
    {
        NoError = 0, None = NoError,
        NotSupported = 1,
        NoDevice = 2,
    }

    public static class FinHHD
    {
        public static string GetErrorText(FinHHDError nError, int nDetail)
        {
            switch (nError)
            {
                case FinHHDError.NoError: return "Kein Fehler.";
                case FinHHDError.NotSupported: return "Die Übertragung an einen TAN-Generator per USB wird nicht unterstützt.";
                default: return "Es wurde kein TAN-Generator am USB-Anschluss gefunden.";
            }
        }
    }

    public class FinHHDTanEventArgs : EventArgs
    {
        public FinHHDTanEventArgs(string sTan) { Tan = sTan; }
        public string Tan { get; private set; }
    }

    public class FinHHDFinalizeEventArgs : EventArgs { }

    public class FinHHDErrorEventArgs : EventArgs
    {
        public FinHHDErrorEventArgs(string sErrorText) { ErrorText = sErrorText; }
        public string ErrorText { get; private set; }
    }

    /// <summary>USB (HID) TAN generator. The stand-in has no USB access: not supported.</summary>
    public class FinHHDUSB : IDisposable
    {
        public bool IsSupported { get { return false; } }
        public event EventHandler<FinHHDTanEventArgs> ReceiveTAN;
        public event EventHandler<FinHHDFinalizeEventArgs> ReceiveFinalize;
        public event EventHandler<FinHHDErrorEventArgs> ReceiveError;

        public FinHHDError TransmitHHDUC(FinChallengeHHDUC aChallenge)
        {
            if (ReceiveError != null)
                ReceiveError(this, new FinHHDErrorEventArgs(FinHHD.GetErrorText(FinHHDError.NotSupported, 0)));
            return FinHHDError.NotSupported;
        }

        public FinHHDError FinalizeHHDUC(bool fSuccess)
        {
            if (ReceiveFinalize != null)
                ReceiveFinalize(this, new FinHHDFinalizeEventArgs());
            return FinHHDError.NotSupported;
        }

        public void Dispose() { ReceiveTAN = null; }
    }
}
