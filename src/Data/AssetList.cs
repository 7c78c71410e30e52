/*
 * Fills the carousel's collection when it is built: four images loaded as embedded resources from
 * MainPage.Assembly, each paired with the link that tapping it opens. The items never change after
 * the constructor.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace dratevex.Data
{
    /// <summary>
    /// The four images of the main page's carousel, each with the link it opens.
    /// </summary>
    public class AssetList : ObservableCollection<Assets>
    {
        public AssetList()
        {
            InitLists();
        }

        private void InitLists()
        {
            // Each resource name has to match an embedded resource. MainPageTests awaits every
            // image's stream and fails on a null one.
            Add(new Assets() { Img = ImageSource.FromResource("carousel1", MainPage.Assembly), Link = "https://example.com/led-strips" });
            Add(new Assets() { Img = ImageSource.FromResource("carousel2", MainPage.Assembly), Link = "https://example.com/led-drivers" });
            Add(new Assets() { Img = ImageSource.FromResource("carousel3", MainPage.Assembly), Link = "https://example.com/led-cables" });
            Add(new Assets() { Img = ImageSource.FromResource("carousel4", MainPage.Assembly), Link = "https://example.com/led-fixtures" });
        }
    }
}
