using dratevex.Popups;
using dratevex.ViewModel;
using Rg.Plugins.Popup.Services;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratevex
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public static Assembly Assembly => typeof(App).GetTypeInfo().Assembly;

        public MainPage()
        {
            InitializeComponent();
            // Resource names are looked up in the App assembly, so the embedded images must live
            // in that assembly.
            TitleImage.Source = ImageSource.FromResource("ic_launcher", Assembly);
            StandardBtn.Source = ImageSource.FromResource("standard", Assembly);
            AdvanceBtn.Source = ImageSource.FromResource("advanced", Assembly);
            // Setting the About button image
            AboutBtn.ImageSource = new FontImageSource
            {
                Size = 22,
                Color = Color.White,
                Glyph = "\uf129",
                FontFamily = Application.Current.Resources["FontAwesomeSolid"] as OnPlatform<string>
            };
            // Calling the play method
            Play();
        }

        // Instance variable
        private int i;
        // Play method for carouselView
        private void Play()
        {
            dratevex.Data.AssetList assetList = new Data.AssetList();
            // The timer callback runs on the UI thread, so it can set the carousel position
            // directly.
            Device.StartTimer(TimeSpan.FromSeconds(6), () =>
            {
                // Wraps back to the first item after the last, so for Count 4 the positions run
                // 0,1,2,3,0. An empty AssetList would make Count zero and throw here.
                carousel.Position = (carousel.Position + 1) % assetList.Count;
                // Returning true keeps the timer repeating every six seconds for as long as the
                // app runs, since nothing ever returns false.
                return true;
            });
             
        }

        // Getting the height and width of the screen
        protected override async void OnSizeAllocated(double width, double height)
        {
            // The base call has to come first so the page still lays out before the padding and
            // visibility change.
            base.OnSizeAllocated(width, height);
            // Creating conditions based on the screen's height and width
            if (width > height)
            {
                // Adjusting the padding for grid
                Grd.Padding = new Thickness(20, 5, 20, 10);
                // Hiding the carousel view in landscape mode for mobile
                if (Device.Idiom == TargetIdiom.Phone)
                {
                    // This only hides the carousel on phones, so tablets keep it visible in
                    // landscape mode.
                    carousel.IsVisible = false;
                }
            }
            else
            {
                // Adjusting the padding for grid
                Grd.Padding = new Thickness(20, 80, 30, 10);
                // Showing the carousel view if the device is a mobile
                if (Device.Idiom == TargetIdiom.Phone)
                {
                    carousel.IsVisible = true;
                }
                // Implementing a little bump effect (the movement of the carouselView is very calm)
                await carousel.ScaleTo(1.1, 100, Easing.Linear);
                // This short pause holds the enlarged scale for a moment before it shrinks back to
                // normal size.
                await Task.Delay(100);
                await carousel.ScaleTo(1, 100, Easing.Linear);
                // Set the position to default
                carousel.Position = 0;
            }
        }
        async void AboutBtn_Clicked(object sender, EventArgs e)
        {
            // Showing the Popup page
            await PopupNavigation.Instance.PushAsync(new About());
        }
    }

}
