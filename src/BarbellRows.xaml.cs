/*
 * MAUI page whose constructor loads the controls declared in its XAML markup.
 */
using Microsoft.Maui.Controls;

namespace obvetia
{
    public partial class BarbellRows : ContentPage
    {
        public BarbellRows()
        {
            InitializeComponent();
        }
    }
}
