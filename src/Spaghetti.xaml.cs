/*
 * Code-behind for a MAUI page whose layout is defined in compiled XAML.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace obvetia;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Spaghetti : ContentPage
{
	public Spaghetti()
	{
		InitializeComponent();
	}
}
