/*
 * Defines a MAUI content page whose layout is built from its paired XAML when constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace obvetia;

public partial class Adobo : ContentPage
{
    public Adobo()
    {
        InitializeComponent();
    }
}
