/*
 * Opens each Dashboard button's page and then exercises the Calendar page. The Calendar should
 * show thirty day labels starting today, toggle a plan entry when a day is tapped, keep plans in
 * the SavedPlans preference across restarts, and keep its date entry and picker in step. Element
 * numbers come from the host's screen listing, so every number after an open plan entry shifts by
 * one.
 */
using System.Globalization;
using Microsoft.Maui.Storage;
using Xunit;

namespace obvetia.Tests;

public class DashboardTests
{
    // Reached as a user reaches it: through the Shell's Dashboard item.
    static TestHost OpenDashboard()
    {
        var app = new TestHost();
        app.Run("go Dashboard");
        Assert.IsType<Dashboard>(app.Host.CurrentPage);
        return app;
    }

    [Theory]
    [InlineData(2, typeof(BarbellRows), "5 sets of 5 reps")]
    [InlineData(3, typeof(CableLateral), "PROCEDURE:")]
    [InlineData(4, typeof(DumBellSingleArm), "BENEFITS:")]
    [InlineData(5, typeof(HammerCurls), "PROCEDURE:")]
    [InlineData(6, typeof(SeatedLateral), "BENEFITS:")]
    [InlineData(7, typeof(Adobo), "1 cup soy sauce")]
    [InlineData(8, typeof(BananaProteinShake), "Procedure:")]
    [InlineData(9, typeof(Spaghetti), "Benefits:")]
    [InlineData(10, typeof(Calendar), "DatePicker")]
    public void Each_button_opens_its_page_with_its_content_and_back_returns(int button, Type page, string content)
    {
        var app = OpenDashboard();

        var screen = app.Run($"tap {button}");
        Assert.IsType(page, app.Host.CurrentPage);
        Assert.Contains(content, screen);

        app.Run("back");
        Assert.IsType<Dashboard>(app.Host.CurrentPage);
    }

    // Calendar: 1 date entry, 2 date picker, then each day's label, followed by its plan entry
    // when shown.
    [Fact]
    public void Calendar_lists_thirty_days_and_tapping_a_day_toggles_its_plan_entry()
    {
        var app = OpenDashboard();

        var screen = app.Run("tap 10");
        Assert.Contains($"3 Label: {DateTime.Now:dddd, MMMM dd, yyyy}", screen);
        // Day labels run from 3 to 32: today is at 3, so the day 29 days ahead is at 3 + 29 = 32.
        Assert.Contains($"32 Label: {DateTime.Now.AddDays(29):dddd, MMMM dd, yyyy}", screen);
        Assert.DoesNotContain("[Enter plan]", screen);

        // Tapping today's label inserts its plan entry right after it as element 4; a second tap
        // removes it again.
        Assert.Contains("4 Entry: [Enter plan]", app.Run("tap 3"));
        Assert.DoesNotContain("[Enter plan]", app.Run("tap 3"));

        // Days saved five days ago, with a plan for tomorrow: the list still starts today.
        app.Run("back");
        // Writes thirty days from five days ago (i = -5 to 24), joined with "|". Only i = 1,
        // tomorrow, has a plan.
        Preferences.Set("SavedPlans", string.Join("|", Enumerable.Range(-5, 30).Select(i =>
            new DateItem { Date = DateTime.Now.AddDays(i), Plan = i == 1 ? "Swim" : "" }.ToSerializedString())));
        // "tap 4" is tomorrow's label, since today is at 3; its entry appears at 5 and shows the
        // saved plan.
        screen = app.Run("tap 10", "tap 4");
        Assert.Contains($"3 Label: {DateTime.Now:dddd, MMMM dd, yyyy}", screen);
        Assert.Contains("5 Entry: [Enter plan] Swim", screen);
        // The list still ends 29 days ahead, now at 33, because the open entry takes one number.
        Assert.Contains($"33 Label: {DateTime.Now.AddDays(29):dddd, MMMM dd, yyyy}", screen);
    }

    [Fact]
    public void Calendar_saves_plans_on_leaving_and_restores_them_after_a_restart()
    {
        var app = OpenDashboard();
        // After day one's entry opens at 4, tomorrow's label moves to 5 and its entry to 6. The
        // plans contain ';' and '|' to check that both survive saving.
        app.Run("tap 10", "tap 3", "type 4 Legs; then stretch", "tap 5", "type 6 Rest | walk", "back");
        app.Restart();
        app.Run("go Dashboard");

        var screen = app.Run("tap 10", "tap 3", "tap 5");
        Assert.Contains("4 Entry: [Enter plan] Legs; then stretch", screen);
        Assert.Contains("6 Entry: [Enter plan] Rest | walk", screen);
    }

    [Fact]
    public void Calendar_date_entry_and_picker_follow_each_other_and_a_bad_date_is_coloured()
    {
        var app = OpenDashboard();
        app.Run("tap 10");

        Assert.Contains("2 DatePicker: 07/04/2030", app.Run("type 1 07/04/2030"));
        // Setting the picker writes its date back to the entry as MM/dd/yyyy, shown with the
        // colour used for an accepted date.
        Assert.Contains("1 Entry: [Enter date (MM/DD/YYYY)] 01/02/2031 (#FFFFFF)", app.Run("date 2 01/02/2031"));
        // A day-first culture reads the entry month first too, as the picker writes it.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-GB");
        // Under en-GB, a day-first reading would reject 01/20/2031, so this shows the entry is
        // still read month first.
        Assert.Contains("1 Entry: [Enter date (MM/DD/YYYY)] 01/20/2031 (#FFFFFF)", app.Run("date 2 01/20/2031"));
        Assert.Contains("2 DatePicker: 03/05/2031", app.Run("type 1 03/05/2031"));
        CultureInfo.CurrentCulture = culture;
        // Before the picker's minimum date: coloured, and the picker keeps its date.
        var screen = app.Run("type 1 01/01/2020");
        // A date before the picker's minimum changes the entry's colour and leaves the picker at
        // its last date.
        Assert.Contains("(#FFBD59)", screen);
        Assert.Contains("2 DatePicker: 03/05/2031", screen);
    }
}
