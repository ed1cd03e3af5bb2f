/*
 * Code-behind for a MAUI page whose content is defined in XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace obvetia;

public partial class SeatedLateral : ContentPage
{
    public SeatedLateral()
    {
        // Loads the XAML elements; must run before any code uses them.
        InitializeComponent();
    }
}
