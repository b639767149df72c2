/*
 * Argument-type exception built from a message string alone, without inner exception.
 */
namespace Raldero.bamf.inge;

public class BamfException(string Message) : ArgumentException(Message)
{
}
