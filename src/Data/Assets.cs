/*
 * Holds an image source paired with a link string.
 */
using Xamarin.Forms;

namespace dratevex.Data
{
    public class Assets
    {
        public ImageSource Img { get; set; }
        public string Link { get; set; }
    }
}
