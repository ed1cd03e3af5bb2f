/*
 * Drives the login and registration pages through the console host with tap and type commands on
 * numbered screen elements, then checks the alerts, the current page and the stored preferences.
 * Register walks from the login page to the Register page and back again. The third test expects
 * accounts to outlast app.Restart() and expects each email to keep its own password.
 */
using Xunit;

namespace obvetia.Tests;

public class AccountTests
{
    // LogIn page: 2 email, 3 password, 4 Login, 5 Register.
    // Register page: 3 email, 4 password, 5 show password, 6 Register.
    static void Register(TestHost app, string email, string password) =>
        app.Run("tap 5", "type 3 " + email, "type 4 " + password, "tap 6");

    [Fact]
    public void Register_stores_the_account_only_when_email_and_password_are_given()
    {
        var app = new TestHost();

        app.Run("tap 5", "type 3 ann@example.org", "tap 6");
        Assert.IsType<Register>(app.Host.CurrentPage);
        Assert.Contains("ALERT Register: Please enter your email and password.", app.Alerts.ToString());
        // With the password empty, nothing is written and the page stays on Register.
        Assert.DoesNotContain("ann@example.org", app.Preferences);

        // The email typed earlier is still in its entry, so only the password is added before
        // tapping Register again.
        app.Run("type 4 secret", "tap 6");
        Assert.Contains("ALERT Register: Your account was registered.", app.Alerts.ToString());
        Assert.IsType<MainPage>(app.Host.CurrentPage);
        Assert.Contains("ann@example.org", app.Preferences);
    }

    [Fact]
    public void Show_password_button_unmasks_then_masks_the_password()
    {
        var app = new TestHost();

        Assert.Contains("[Password] ******", app.Run("tap 5", "type 4 secret"));
        Assert.Contains("[Password] secret", app.Run("tap 5"));
        Assert.Contains("[Password] ******", app.Run("tap 5"));
    }

    [Fact]
    public void Login_opens_the_dashboard_for_each_account_after_a_restart_and_refuses_a_wrong_password()
    {
        var app = new TestHost();
        Register(app, "ann@example.org", "first");
        Register(app, "bob@example.org", "second");
        app.Restart();

        // Ann's email with Bob's password must be refused, because each email keeps its own
        // password.
        app.Run("type 2 ann@example.org", "type 3 second", "tap 4");
        Assert.Contains("ALERT Login: Wrong email or password.", app.Alerts.ToString());
        Assert.IsType<MainPage>(app.Host.CurrentPage);

        app.Run("type 3 first", "tap 4");
        Assert.IsType<Dashboard>(app.Host.CurrentPage);

        app.Run("back", "type 2 bob@example.org", "type 3 second", "tap 4");
        Assert.IsType<Dashboard>(app.Host.CurrentPage);

        // "type 2" with nothing after it clears the email entry, because the host sets empty text
        // when no text follows the number.
        app.Run("back", "type 2", "tap 4");
        Assert.Contains("ALERT Login: Please enter your email and password.", app.Alerts.ToString());
    }
}
