// Does the phone host's part: sets up the platform stand-in, creates the App, lays its page out at a
// phone's portrait size and prints which page shows and the texts of its labels.
using System;
using Xamarin.Forms;

PhonePlatform.Phone.Init();
var app = new dratevex.App();
Page page = ((NavigationPage)app.MainPage).CurrentPage;
page.Layout(new Rectangle(0, 0, 360, 640));

Console.WriteLine("Page: " + page.GetType().Name);
PrintLabels(NavigationPage.GetTitleView(page));
PrintLabels(page);

static void PrintLabels(Element element)
{
    if (element is Label label)
        Console.WriteLine("  " + label.Text);
    if (element != null)
        foreach (Element child in element.LogicalChildren)
            PrintLabels(child);
}
