using Xunit;

namespace obvetia.Tests;

public class StartTests
{
    [Fact]
    public void App_starts_with_the_shell_inside_a_navigation_page_on_the_login_page()
    {
        var app = new TestHost().Host;

        var navigation = Assert.IsType<NavigationPage>(app.Window.Page);
        Assert.IsType<AppShell>(navigation.RootPage);
        Assert.Equal(["LogIn", "Dashboard"], app.Shell.Items.Select(i => i.Title));
        Assert.IsType<MainPage>(app.CurrentPage);
    }
}
