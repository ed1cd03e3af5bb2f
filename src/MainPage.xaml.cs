/*
 * Lets a user into the dashboard only when the typed password matches the one saved in preferences
 * under "Account:" plus the email. It also defines a date-and-plan item that notifies bindings
 * when it changes and converts to and from a semicolon-separated string. A missing account reads
 * as an empty string, which never matches because empty fields are rejected first.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;

namespace obvetia
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private async void OnLoginClicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(EmailEntry.Text) || string.IsNullOrEmpty(PasswordEntry.Text))
            {
                await DisplayAlertAsync("Login", "Please enter your email and password.", "OK");
            }
            // Register keeps each account's password under its email.
            else if (Preferences.Get("Account:" + EmailEntry.Text, string.Empty) != PasswordEntry.Text)
            {
                await DisplayAlertAsync("Login", "Wrong email or password.", "OK");
            }
            else
            {
                await Navigation.PushAsync(new Dashboard());
            }
        }

        private async void OnRegisterClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Register());
        }
    }

     public class DateItem : INotifyPropertyChanged
{
    private bool _isEntryVisible;
    private string _plan;

    public DateTime Date { get; set; }
    public string DateString => Date.ToString("dddd, MMMM dd, yyyy");

    public string Plan
    {
        get => _plan;
        set
        {
            _plan = value;
            OnPropertyChanged();
        }
    }

    public bool IsEntryVisible
    {
        get => _isEntryVisible;
        set
        {
            _isEntryVisible = value;
            OnPropertyChanged(); // Optional: if you need to bind to it elsewhere
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the calling property's name, so each setter raises the event for
    /// itself, even when the value is unchanged.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    
    /// <summary>
    /// The "O" round-trip date format contains no semicolon, so the first ';' always separates the
    /// date from the plan.
    /// </summary>
    public string ToSerializedString() => $"{Date:O};{Plan}";

    public static DateItem FromSerializedString(string serializedString)
    {
        // The limit of two parts keeps later semicolons in the plan, so "D;a;b" yields plan "a;b".
        var parts = serializedString.Split(';', 2);
        return new DateItem
        {
            Date = DateTime.Parse(parts[0]),
            Plan = parts[1],
        };
    }
}
}
