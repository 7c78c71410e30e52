/*
 * Builds a fixed four-row collection of display rows for LED counts. The first row is a bold
 * header at the Small named font size. Three placeholder rows follow at the Micro size, and the
 * middle one is bold on top and 4 points larger than its neighbours. Being an
 * ObservableCollection, it notifies bound views when items change.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace dratevex.Data
{
    public class MaxLedsList : ObservableCollection<MaxLedObj>
    {
        public MaxLedsList()
        {
            InitLists();
        }

        private void InitLists()
        {
            // The header stays at index 0 because it is the first row added.
            Add(new MaxLedObj() { lblTextUp = "Distance", lblTextDown = "No of Leds" , FontAttUp = FontAttributes.Bold , FontAttDown = FontAttributes.Bold , FontSize = Device.GetNamedSize(NamedSize.Small,typeof(Label))});
            Add(new MaxLedObj() { lblTextUp = "+m", lblTextDown = "number", FontAttUp = FontAttributes.None, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))-2 });
            // +2 here against -2 on the other rows gives the 4-point difference.
            Add(new MaxLedObj() { lblTextUp = "+m", lblTextDown = "number", FontAttUp = FontAttributes.Bold, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))+2 });
            Add(new MaxLedObj() { lblTextUp = "+m", lblTextDown = "number", FontAttUp = FontAttributes.None, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))-2 });

        }
    }
}
