using Xamarin.Forms;

namespace dratevex.Data
{
    /// <summary>
    /// One column of the max LEDs table: a distance above its LED count, each with its own font
    /// weight, and one font size for both.
    /// </summary>
    public class MaxLedObj
    {
        public string lblTextUp { get; set; }
        public string lblTextDown { get; set; }
        public FontAttributes FontAttUp { get; set; }
        public FontAttributes FontAttDown { get; set; }
        public double FontSize { get; set; }
    }
}
