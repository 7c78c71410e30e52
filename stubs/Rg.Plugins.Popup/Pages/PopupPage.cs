// Stand-in for Rg.Plugins.Popup's PopupPage: a ContentPage that PopupNavigation shows on top of the
// app, with the appearing and disappearing hooks that a popup overrides.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>
        /// Null unless set in this stub, so the Appearing and Disappearing steps are skipped;
        /// Rg.Plugins.Popup's PopupPage defaults it to a ScaleAnimation.
        /// </summary>
        public ScaleAnimation Animation { get; set; }

        protected virtual void OnAppearingAnimationBegin() { }
        protected virtual void OnAppearingAnimationEnd() { }
        protected virtual void OnDisappearingAnimationBegin() { }
        protected virtual void OnDisappearingAnimationEnd() { }
        protected virtual Task OnAppearingAnimationBeginAsync() => Task.CompletedTask;
        protected virtual Task OnAppearingAnimationEndAsync() => Task.CompletedTask;
        protected virtual Task OnDisappearingAnimationBeginAsync() => Task.CompletedTask;
        protected virtual Task OnDisappearingAnimationEndAsync() => Task.CompletedTask;

        // Return false to keep the popup open when its background is tapped.
        protected virtual bool OnBackgroundClicked() => true;

        internal async Task AppearAsync(bool animate)
        {
            SendAppearing();
            if (!animate)
                return;
            OnAppearingAnimationBegin();
            await OnAppearingAnimationBeginAsync();
            if (Animation != null)
                await Animation.Appearing(Content);
            OnAppearingAnimationEnd();
            await OnAppearingAnimationEndAsync();
        }

        internal async Task DisappearAsync(bool animate)
        {
            if (animate)
            {
                OnDisappearingAnimationBegin();
                await OnDisappearingAnimationBeginAsync();
                if (Animation != null)
                    await Animation.Disappearing(Content);
                OnDisappearingAnimationEnd();
                await OnDisappearingAnimationEndAsync();
            }
            SendDisappearing();
        }
    }
}
