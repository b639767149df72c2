/*
 * Entry point that hands a DelegationServiceHost to the service control manager to run.
 */
using System.ServiceProcess;

namespace Priletra.WindowsService.Delegation
{
    public class Program
    {
        public static void Main(string[] args)
        {
            ServiceBase.Run(new DelegationServiceHost());
        }
    }
}
