using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using System;
using System.Collections.ObjectModel;
using System.Linq;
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
            var dateList = savedDates.Split('|')
                .Select(item => DateItem.FromSerializedString(item)) // Convert serialized string to DateItem
                .ToList();

            foreach (var dateItem in dateList)
            {
                Dates.Add(dateItem);
            }
        }
        else
        {
            // The thirty days are generated only when nothing is stored; after the first save, the
            // stored list is restored instead.
            GenerateDates(); // Generate default dates if no saved data exists
        }
    }

    private void GenerateDates()
    {
        for (int i = 0; i < 30; i++)
        {
            // Day 0 is today, so the list covers today plus the next 29 days.
            Dates.Add(new DateItem { Date = DateTime.Now.AddDays(i) });
        }
    }

    private void SaveDates()
    {
        // SaveDates joins with the same '|' separator that LoadDates splits on.
        var serializedData = string.Join("|", Dates.Select(d => d.ToSerializedString()));
        Preferences.Set("SavedPlans", serializedData);
    }

    private void OnDateEntryTextChanged(object sender, TextChangedEventArgs e)
    {
        // Both bounds are checked so the picker is only given dates inside its allowed range.
        if (DateTime.TryParse(e.NewTextValue, out var parsedDate) &&
            parsedDate >= DatePicker.MinimumDate &&
            parsedDate <= DatePicker.MaximumDate)
        {
            DatePicker.Date = parsedDate;
        }
        else
        {
            DateEntry.TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#FFBD59");
        }
    }

    private void OnDateSelected(object sender, DateChangedEventArgs e)
    {
        // Setting Text raises OnDateEntryTextChanged, which sets the picker to this same date; the
        // picker does not raise DateSelected for an unchanged date, so the two handlers do not
        // loop.
        DateEntry.Text = e.NewDate?.ToString("MM/dd/yyyy");
    }

    private void OnDateTapped(object sender, EventArgs e)
    {
        var label = sender as Label;

        // Toggle the Entry visibility
        var dateItem = label?.BindingContext as DateItem;
        dateItem!.IsEntryVisible = !dateItem.IsEntryVisible;
    }
}
