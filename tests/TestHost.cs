using Host;
using Xunit;

// The app's state (Application.Current, dispatcher, Preferences) is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obvetia.Tests;

/// <summary>Starts the app in the console host, on a Preferences file of the test's own.</summary>
sealed class TestHost
{
    public readonly string PreferencesPath = Path.Combine(Path.GetTempPath(), $"obvetia-{Guid.NewGuid()}.json");
    public readonly StringWriter Alerts = new();
    public ConsoleHost Host;

    public TestHost()
    {
        // As in the console: no synchronization context (xunit's one makes the app's start hang).
        SynchronizationContext.SetSynchronizationContext(null);
        Host = new ConsoleHost(PreferencesPath, Alerts);
    }

    public void Restart() => Host = new ConsoleHost(PreferencesPath, Alerts);

    /// <summary>Carries out each command on the screen as it stands, as a user would.</summary>
    public string Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Screen();
            Host.Execute(command);
        }
        return Host.Screen();
    }

    public string Preferences => File.Exists(PreferencesPath) ? File.ReadAllText(PreferencesPath) : string.Empty;
}
