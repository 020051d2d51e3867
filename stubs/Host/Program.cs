// Stand-in for the Android host: the console program. Starts the app as Android would (options:
// --api URL, --data DIR, --location lat,lon, --gps on|off, --permissions granted|denied, --link URL)
// and reads the user's commands from standard input: show, tap N, tap N URL (a link in a web view),
// type N text, back, wait, link URL (a guest or e-mail link opened on the phone), network on|off,
// leave and return (home, then the app again), quit. Dialogs and
// pickers take their answer from the next input line.
using GalroVex.Host;

var options = HostOptions.Parse(args);
var host = AndroidHost.Start(options);
var reader = new Thread(() =>
{
    while (Console.In.ReadLine() is { } line) host.Input.Add(line);
    host.Input.Close();
}) { IsBackground = true, Name = "stdin" };
reader.Start();
// The start takes a splash delay (1.5 s on Android 12+) and the first synchronisation.
await host.Wait(TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(2.5));
host.Print(AndroidHost.Commands);
while (true)
{
    var line = await host.Input.ReadCommand();
    try
    {
        if (!await host.Execute(line)) break;
        // Lets what the command set off run (and its dialogs ask) before the next command is read.
        if (line.Trim() != "wait") await host.Wait();
    }
    catch (HostException e)
    {
        host.Print($"! {e.Message}");
    }
}
host.Dispose();
return host.Errors.Count == 0 ? 0 : 1;
