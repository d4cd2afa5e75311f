// Stand-in for the tax organisation's invoice API server. Usage: TaxApiServer [port=5400] [taxpayers.json]
using TaxApiServer;

var port = args.Length > 0 ? int.Parse(args[0]) : 5400;
using var server = new TaxApiStandInServer { Log = Console.Out };
server.Start(port, args.Length > 1 ? args[1] : null);
Console.WriteLine($"Tax API stand-in listening at {server.BaseUrl} (Ctrl+C stops it)");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) =>
{
    e.Cancel = true;
    stop.Set();
};
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
stop.Wait();
