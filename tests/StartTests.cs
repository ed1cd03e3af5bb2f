/*
 * Checks start-up: the window's root page is AppShell with LogIn and Dashboard items, and MainPage
 * is shown first.
 */
using Xunit;

namespace obvetia.Tests;

public class StartTests
{
    [Fact]
    public void App_starts_with_the_shell_as_its_root_page_on_the_login_page()
    {
        var app = new TestHost().Host;

        Assert.IsType<AppShell>(app.Window.Page);
        Assert.Equal(["LogIn", "Dashboard"], app.Shell.Items.Select(i => i.Title));
        Assert.IsType<MainPage>(app.CurrentPage);
    }
}
