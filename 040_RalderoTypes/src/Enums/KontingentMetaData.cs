namespace Raldero.Types.Enums;

/// <summary>
/// Marks stored in a contingent's property text, each as ",number": AsaFlachBerechnung marks an
/// AsA flex contingent that is calculated flat over the whole project.
/// </summary>
public enum KontingentMetaData
{
    AsaFlachBerechnung = 1
}
