using System.ServiceProcess;
using PrisaZo;

namespace PbmAcknoledgementProcessorService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
            { 
                new AllavoPbmFtpClient() 
            };
            // Blocks, handing control to the Service Control Manager, until every listed service
            // has stopped.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
