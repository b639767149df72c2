/*
 * Names key exchange algorithms, with None as zero and Unknown as -1.
 */
namespace Xceed.Ftp
{
  public enum ExchangeAlgorithmType
  {
    None = 0x00,
    RsaSign = 0x2400,
    RsaKeyX = 0xA400,
    DhStoreForward = 0xAA01,
    DhEphemeral = 0xAA02,
    DhAgreedkey = 0xAA03,
    Dhec = 0xAA05,
    DhecEphemeral = 0xAE06,
    Ecmqv = 0xA001,
    Kea = 0xAA04,
    Unknown = -1
  }
}
