// Stand-in for Rg.Plugins.Popup's ScaleAnimation: scales the popup's content in from ScaleIn and
// out to ScaleOut.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }

    public class ScaleAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }

        /// <summary>
        /// This stub only scales the content. Rg.Plugins.Popup's ScaleAnimation also slides it from
        /// PositionIn or PositionOut and fades the background.
        /// </summary>
        internal Task Appearing(View content)
        {
            content.Scale = ScaleIn;
            return content.ScaleTo(1, DurationIn, EasingIn);
        }

        internal Task Disappearing(View content) => content.ScaleTo(ScaleOut, DurationOut, EasingOut);
    }
}
