/*
 * Content page whose code-behind only builds the layout declared in its XAML.
 */
namespace obvetia;

public partial class HammerCurls : ContentPage
{
    public HammerCurls()
    {
        InitializeComponent();
    }
}
