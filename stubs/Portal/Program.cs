// `dotnet run --project stubs/Portal <port> [data folder]`: the portal and support server stand-in
// on 127.0.0.1 until Enter is pressed or the process is stopped.
using System;
using System.Threading;
using RenteTix.Portal;

using var server = new PortalServer(int.Parse(args[0]), args.Length > 1 ? args[1] : "portal-data");
Console.WriteLine("Portal stand-in on " + server.Address + "; RENTETIX_PORTAL_URL=" + server.Address + " RENTETIX_SUPPORT_URL=" + server.Address);
if (Console.IsInputRedirected)
    Thread.Sleep(Timeout.Infinite);
else
    Console.ReadLine();
