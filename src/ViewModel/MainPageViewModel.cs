using System;
using System.Windows.Input;
using Xamarin.Forms;
using dratevex.Data;
using dratevex.Views;

namespace dratevex.ViewModel
{
    /// <summary>
    /// View model for the main page: the two calculator tiles and the carousel's images.
    /// </summary>
    public class MainPageViewModel
    {
        public AssetList carouselImages { get; } = new AssetList();

        public ICommand StandardCalcCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await Application.Current.MainPage.Navigation.PushAsync(new StandardCalculation());
                });
            }
        }
        public ICommand AdvancedCalcCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await Application.Current.MainPage.Navigation.PushAsync(new AdvancedCalculation());
                });
            }
        }
        /// <summary>
        /// Opens the tapped carousel image's link.
        /// </summary>
        public ICommand ImageTapped
        {
            get
            {
                return new Command<string>(link => Device.OpenUri(new Uri(link)));
            }
        }
    }
}
