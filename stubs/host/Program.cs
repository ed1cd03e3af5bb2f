// Stand-in for the phone platform and its screen: starts the app in a console, shows the current
// page as text and takes one command a line (see ConsoleHost).
using Host;

var preferencesPath = Environment.GetEnvironmentVariable("OBVETIA_PREFERENCES")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "obvetia", "preferences.json");
var host = new ConsoleHost(preferencesPath, Console.Out);
Console.Write(host.Screen());
while (Console.ReadLine() is { } line)
{
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    if (!host.Execute(line))
        break;
    Console.Write(host.Screen());
}
