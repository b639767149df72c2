/*
 * Names cipher algorithms, with None as zero and Unknown as -1, apart from every other value.
 */
namespace Xceed.Ftp
{
  public enum CipherAlgorithmType
  {
    None = 0x00,
    Des = 0x6601,
    Rc2 = 0x6602,
    TripleDes = 0x6603,
    DesX = 0x6604,
    TripleDes112 = 0x6609,
    Tek = 0x660B,
    CylinkMek = 0x660C,
    Aes128 = 0x660E,
    Aes192 = 0x660F,
    Aes256 = 0x6610,
    Aes = 0x6611,
    Rc4 = 0x6801,
    Rc5 = 0x660D,
    Seal = 0x6802,
    Skipjack = 0x01,
    Unknown = -1
  }
}
