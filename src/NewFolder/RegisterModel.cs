/*
 * Backs the registration page with bound Email and Password fields, a toggle that flips
 * IsPasswordHidden and raises its change notice, and a register command. The command checks that
 * both fields are filled, stores the account in Preferences and pops back to the previous page.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace obvetia.NewFolder;

public class RegisterModel : INotifyPropertyChanged
{
    private readonly INavigation _navigation;
    /// <summary>
    /// Starts true, so the password stays masked until the toggle is first used.
    /// </summary>
    private bool _isPasswordHidden = true;

    public RegisterModel(INavigation navigation)
    {
        _navigation = navigation;
        ShowPasswordCommand = new Command(() => IsPasswordHidden = !IsPasswordHidden);
        RegisterUser = new Command(OnRegisterUser);
    }

    public string? Email { get; set; }

    public string? Password { get; set; }

    public bool IsPasswordHidden
    {
        get => _isPasswordHidden;
        set
        {
            _isPasswordHidden = value;
            OnPropertyChanged();
        }
    }

    public ICommand ShowPasswordCommand { get; }

    public ICommand RegisterUser { get; }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private async void OnRegisterUser()
    {
        // Alerts are shown on the first window's page, so a window with a page must exist when the
        // command runs.
        var page = Application.Current!.Windows[0].Page!;
        if (string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(Password))
        {
            await page.DisplayAlertAsync("Register", "Please enter your email and password.", "OK");
            return;
        }

        // One entry per email, read back by the LogIn page.
        Preferences.Set("Account:" + Email, Password);
        await page.DisplayAlertAsync("Register", "Your account was registered.", "OK");
        // This is reached only after the account is stored; an empty field leaves the user on this
        // page.
        await _navigation.PopAsync();
    }
}
