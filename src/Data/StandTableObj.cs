/*
 * Settable data holder for a two-line table cell, with text, font attributes, width and background
 * colour.
 */
using Xamarin.Forms;

namespace dratevex.Data
{
    public class StandTableObj 
    {
        public string Up { get; set; }
        public string Down { get; set; }
        public FontAttributes FontUp { get; set; }
        public FontAttributes FontDown { get; set; }
        public string width { get; set; }
        public Color backClr { get; set; }
    }
}
