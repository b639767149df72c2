/*
 * Reply categories from Incomplete at zero through Invalid at six.
 */
namespace Xceed.Ftp
{
  public enum FtpReplyType
  {
    Incomplete = 0,
    PositivePreliminary,
    PositiveCompletion,
    PositiveIntermediate,
    TransientNegativeCompletion,
    PermanentNegativeCompletion,
    Invalid
  }
}
