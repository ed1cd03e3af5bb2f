/*
 * A MAUI content page whose constructor only loads its XAML-declared layout.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace obvetia;

public partial class BananaProteinShake : ContentPage
{
	public BananaProteinShake()
	{
		// Without this call the page shows none of its XAML controls.
		InitializeComponent();
	}
}
