/*
 * Code-behind for the About popup. Its Close button pops the topmost popup off PopupNavigation's
 * stack, which closes this page.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms.Xaml;

namespace dratevex.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class About
    {
        public About()
        {
            InitializeComponent();
        }

        async void Close_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
        }
    }
}
