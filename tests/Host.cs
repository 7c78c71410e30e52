using System;
using System.Linq;
using System.Threading.Tasks;
using dratevex.Popups;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

// Xamarin.Forms keeps static state (Application.Current, the platform, the popup stack).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dratevex.Tests
{
    /// <summary>
    /// Starts the App as the start program does, and does the platform's part where a phone would:
    /// taps, clicks, realising a CollectionView's rows and laying a page out.
    /// </summary>
    static class Host
    {
        static Host() => PhonePlatform.Phone.Init();

        public static NavigationPage Navigation => (NavigationPage)Application.Current.MainPage;

        public static MainPage Start(TargetIdiom idiom = TargetIdiom.Phone)
        {
            Device.SetIdiom(idiom);
            new App();
            return (MainPage)Navigation.CurrentPage;
        }

        /// <summary>Taps a main page tile and returns the page it pushed.</summary>
        public static T Open<T>(string tile, TargetIdiom idiom = TargetIdiom.Phone) where T : Page
        {
            Tap(Start(idiom).FindByName<View>(tile));
            return (T)Navigation.CurrentPage;
        }

        public static void Tap(View view)
        {
            var tap = (TapGestureRecognizer)view.GestureRecognizers[0];
            tap.Command.Execute(tap.CommandParameter);
        }

        public static void Click(Element root, string text) =>
            root.Descendants().OfType<Button>().Single(b => b.Text == text).SendClicked();

        /// <summary>Checks that the one open popup is a PickerPop with this prompt, and returns it.</summary>
        public static PickerPop Popup(string prompt)
        {
            var pop = Assert.IsType<PickerPop>(Assert.Single(PopupNavigation.Instance.PopupStack));
            Assert.Equal(prompt, pop.FindByName<Label>("ValueLabel").Text);
            return pop;
        }

        /// <summary>OK with an empty entry keeps the popup open and turns the entry red; OK with the value closes it.</summary>
        public static void EnterCustom(PickerPop pop, string value)
        {
            Click(pop, "OK");
            Assert.Single(PopupNavigation.Instance.PopupStack);
            Assert.Equal(Color.DarkRed, pop.FindByName<Entry>("ValueEntry").BackgroundColor);
            pop.FindByName<Entry>("ValueEntry").Text = value;
            Click(pop, "OK");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        /// <summary>Realises a row of a CollectionView from its item template and returns its Picker.</summary>
        public static Picker Realize(CollectionView view, object row)
        {
            var content = (View)view.ItemTemplate.CreateContent();
            content.BindingContext = row;
            return content.Descendants().OfType<Picker>().Single();
        }

        public static T LaidOut<T>(T page) where T : Page
        {
            page.Layout(new Rectangle(0, 0, 360, 640));
            return page;
        }

        public static async Task Until(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                await Task.Delay(50);
            Assert.True(condition());
        }
    }
}
