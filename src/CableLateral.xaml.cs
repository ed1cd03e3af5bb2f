/*
 * MAUI page with no logic of its own; its content comes from the paired XAML markup.
 */
using Microsoft.Maui.Controls;

namespace obvetia;

public partial class CableLateral : ContentPage
{
	public CableLateral()
	{
		InitializeComponent();
	}
}
