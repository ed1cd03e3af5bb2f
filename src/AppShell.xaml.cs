/*
 * Defines a MAUI Shell subclass whose content is loaded from its paired XAML when constructed.
 */
using Microsoft.Maui.Controls;

namespace obvetia
{
    public partial class AppShell : Shell
    {
      
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
