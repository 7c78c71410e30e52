// Stand-in for Rg.Plugins.Popup's PopupNavigation: keeps the stack of open popups and shows and
// hides them through their hooks. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> popupStack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => popupStack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            popupStack.Add(page);
            return page.AppearAsync(animate);
        }

        public async Task PopAsync(bool animate = true)
        {
            if (popupStack.Count == 0)
                throw new InvalidOperationException("No popup is open.");
            PopupPage page = popupStack[popupStack.Count - 1];
            popupStack.Remove(page);
            await page.DisappearAsync(animate);
        }
    }
}
