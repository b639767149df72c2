// Proxy for the InGe web service AbrechnungAbschnittMeldenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.AbrechnungAbschnittMeldenService23
{
}
