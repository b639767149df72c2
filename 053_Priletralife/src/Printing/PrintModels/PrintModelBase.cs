/*
 * Empty common base type shared by the print model classes.
 */
namespace Priletra.life.Printing.PrintModels;

public abstract class PrintModelBase
{
}
