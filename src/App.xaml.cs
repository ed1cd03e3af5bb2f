namespace obvetia;

public partial class App : Application
{
    /// <summary>
    /// Order matters: XAML resources must load before pages that use them.
    /// </summary>
    public App()
    {
        InitializeComponent();

        // NavigationPage wraps the shell so pages can be pushed and popped.
        MainPage = new NavigationPage(new AppShell());
    }
}
