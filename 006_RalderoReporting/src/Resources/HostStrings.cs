namespace Raldero.Reporting.Resources;

// The host's resource strings that TokenTable imports with "using static"; it reads none of them.
public static class HostStrings
{
}
