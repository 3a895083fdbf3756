// Stand-in for the job API server of the app, written for running and testing the app here.
// Usage: dotnet run --project stubs/JobApi -- --port 5080 [--gone] [--data FOLDER]
namespace JobApi;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = 5080;
        bool gone = false;
        string data = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
            else if (args[i] == "--gone") gone = true;
            else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else { Console.Error.WriteLine("usage: JobApi --port N [--gone] [--data FOLDER]"); return 2; }
        }
        var server = new JobApiServer(data) { ApiGone = gone };
        server.Start(port);
        Console.WriteLine($"job API stand-in listening on http://127.0.0.1:{port}/v3/de/jobapp");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
