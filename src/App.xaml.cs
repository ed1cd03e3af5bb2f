namespace obvetia;

public partial class App : Application
{
    /// <summary>
    /// Order matters: XAML resources must load before pages that use them.
    /// </summary>
    public App()
    {
        InitializeComponent();

        // The shell is the root page; pages are pushed and popped on its navigation stack.
        MainPage = new AppShell();
    }
}
