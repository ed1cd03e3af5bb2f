/*
 * Each button carries a page type as its CommandParameter; a click creates that page and pushes it
 * onto the navigation stack.
 */
namespace obvetia;

public partial class Dashboard : ContentPage
{
    public Dashboard()
    {
        InitializeComponent();
    }

    private async void OnPageClicked(object sender, EventArgs e)
    {
        var pageType = (Type)((Button)sender).CommandParameter;
        await Navigation.PushAsync((Page)Activator.CreateInstance(pageType)!);
    }
}
