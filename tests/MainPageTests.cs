/*
 * Checks the main page as the App builds it. The carousel's four images and the title and tile
 * images all load, the tiles push the two calculators, and the carousel moves on by itself and
 * wraps from the last image to the first. A tapped image opens its link, and the About button
 * opens a popup that its Close button shuts. Each test starts a fresh App through Host. Host's
 * platform writes opened links to the console, so the tap test captures Console.Out to see which
 * link opened.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using dratevex.Data;
using dratevex.Popups;
using dratevex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace dratevex.Tests
{
    public class MainPageTests
    {
        [Fact]
        public async Task AppStartsOnMainPageWithItsImages()
        {
            MainPage page = Host.Start();

            Assert.Same(page, Host.Navigation.RootPage);
            var images = (AssetList)page.FindByName<CarouselView>("carousel").ItemsSource;
            Assert.Equal(4, images.Count);
            // The foreach casts each source to StreamImageSource, so a source of any other type
            // fails with a cast exception.
            var sources = images.Select(a => a.Img).Concat(new[] { "TitleImage", "StandardBtn", "AdvanceBtn" }.Select(n => page.FindByName<Image>(n).Source));
            foreach (StreamImageSource source in sources)
                Assert.NotNull(await source.Stream(CancellationToken.None));
        }

        [Fact]
        public void TilesPushTheCalculators()
        {
            // Each Open starts a new App, so the second tile is tapped on a fresh main page.
            Assert.IsType<StandardCalculation>(Host.Open<Page>("StandCal"));
            Assert.IsType<AdvancedCalculation>(Host.Open<Page>("AdvanCal"));
        }

        [Fact]
        public async Task CarouselMovesOnWrapsAndOpensTheTappedLink()
        {
            var carousel = Host.Start().FindByName<CarouselView>("carousel");
            // Position 3 is the last of four images, so the carousel must wrap to 0 and then move
            // on to 1. Until polls up to 200 times, 50 ms apart.
            carousel.Position = 3;
            await Host.Until(() => carousel.Position == 0);
            await Host.Until(() => carousel.Position == 1);

            // Realises one carousel item from its template and binds it to the third asset, as the
            // carousel would.
            var image = (View)carousel.ItemTemplate.CreateContent();
            image.BindingContext = ((AssetList)carousel.ItemsSource)[2];
            var console = Console.Out;
            var output = new StringWriter();
            // Restoring Console.Out in finally keeps later tests' output intact even if the tap
            // throws.
            Console.SetOut(output);
            try
            {
                Host.Tap(image.Descendants().OfType<Image>().Single());
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains(((AssetList)carousel.ItemsSource)[2].Link, output.ToString());
        }

        [Fact]
        public void TitleButtonOpensAboutAndItsButtonClosesIt()
        {
            MainPage page = Host.Start();

            // SendClicked raises Clicked as a tap would. The About popup must then be the only one
            // on the stack.
            page.FindByName<Button>("AboutBtn").SendClicked();
            var about = Assert.IsType<About>(Assert.Single(PopupNavigation.Instance.PopupStack));
            Host.Click(about, "Close");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }
    }
}
