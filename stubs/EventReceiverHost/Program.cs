// Stands in for IIS: hosts the PostEvent service at the URL given as the first argument until Ctrl+C or kill.
using System;
using System.ServiceModel.Web;
using System.Threading;
using Ralnevio.ESL.WebServices.ESLEventReceiverService;

class Program
{
    static void Main(string[] args)
    {
        var host = new WebServiceHost(typeof(PostEvent), new Uri(args[0]));
        host.Open();
        Console.WriteLine("PostEvent listening at " + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }
}
