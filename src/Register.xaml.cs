/*
 * Page whose XAML bindings resolve against a RegisterModel built with this page's Navigation.
 */
namespace obvetia;
using obvetia.NewFolder;
public partial class Register : ContentPage
{
	public Register()
	{
        InitializeComponent();
        BindingContext = new RegisterModel(Navigation);
    }
}
