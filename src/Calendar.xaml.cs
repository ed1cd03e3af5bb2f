using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace obvetia;

public partial class Calendar : ContentPage
{
    public ObservableCollection<DateItem> Dates { get; set; }

    public Calendar()
    {
        InitializeComponent();

        Dates = new ObservableCollection<DateItem>();
        LoadDates(); // Load saved data from Preferences
        // Dates is filled before BindingContext is set, so the ItemsSource binding sees the full
        // list when it first resolves.
        BindingContext = this;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        SaveDates(); // Save data when the page is no longer visible
    }

    private void LoadDates()
    {
        var savedDates = Preferences.Get("SavedPlans", string.Empty);

        if (!string.IsNullOrEmpty(savedDates))
        {
            // A day's text starts with its "O" date, so only a '|' before one separates two days.
            var dateList = Regex.Split(savedDates, @"\|(?=\d{4}-\d\d-\d\dT)")
                .Select(item => DateItem.FromSerializedString(item)) // Convert serialized string to DateItem
                .ToList();

            foreach (var dateItem in dateList)
            {
                if (dateItem.Date.Date >= DateTime.Today) // Days before today have left the list
                    Dates.Add(dateItem);
            }
        }

        // The stored days from today on are kept and the days after them generated, so the list
        // always covers today plus the next 29 days.
        GenerateDates();
    }

    private void GenerateDates()
    {
        for (int i = Dates.Count; i < 30; i++)
        {
            // Day 0 is today, so the list covers today plus the next 29 days.
            Dates.Add(new DateItem { Date = DateTime.Now.AddDays(i) });
        }
    }

    private void SaveDates()
    {
        // SaveDates joins with the '|' separator that LoadDates splits on.
        var serializedData = string.Join("|", Dates.Select(d => d.ToSerializedString()));
        Preferences.Set("SavedPlans", serializedData);
    }

    private void OnDateEntryTextChanged(object sender, TextChangedEventArgs e)
    {
        // Both bounds are checked so the picker is only given dates inside its allowed range. The
        // text is read month first, as OnDateSelected writes it, whatever the device's culture.
        if (DateTime.TryParse(e.NewTextValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate) &&
            parsedDate >= DatePicker.MinimumDate &&
            parsedDate <= DatePicker.MaximumDate)
        {
            DatePicker.Date = parsedDate;
            DateEntry.TextColor = Colors.White;
        }
        else
        {
            DateEntry.TextColor = Color.FromArgb("#FFBD59");
        }
    }

    private void OnDateSelected(object sender, DateChangedEventArgs e)
    {
        // Setting Text raises OnDateEntryTextChanged, which sets the picker to this same date; the
        // picker does not raise DateSelected for an unchanged date, so the two handlers do not
        // loop.
        DateEntry.Text = e.NewDate?.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
    }

    private void OnDateTapped(object sender, EventArgs e)
    {
        var label = sender as Label;

        // Toggle the Entry visibility
        var dateItem = label?.BindingContext as DateItem;
        dateItem!.IsEntryVisible = !dateItem.IsEntryVisible;
    }
}
