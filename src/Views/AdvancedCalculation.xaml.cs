/*
 * Code-behind for a Xamarin.Forms page that takes its view model from the binding context, sets
 * the page image and an icon-font About button, and reacts to a picker. Picking "Custom" opens a
 * PickerPop popup given this page and the picker, and any other item asks the view model to start
 * a calculation. Each real size change switches stack orientations and size requests between
 * landscape and portrait, with UWP getting fixed sizes in both.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using dratevex.Popups;
using dratevex.ViewModel;
using Rg.Plugins.Popup.Services;

namespace dratevex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvancedCalculation : ContentPage
    {
        /// <summary>
        /// Last size handled by OnSizeAllocated; both start at 0, so the first allocation always
        /// runs the layout code.
        /// </summary>
        double width;
        double height;
        AdvancedCalculationViewModel AC;

        public AdvancedCalculation()
        {
            InitializeComponent();

            // Read after InitializeComponent so a BindingContext set in XAML is already there; the
            // cast gives null for any other type.
            AC = this.BindingContext as AdvancedCalculationViewModel;

            // Loaded as an embedded resource from the assembly held in MainPage.Assembly.
            AdvancedPageImg.Source = ImageSource.FromResource("ic_launcher", MainPage.Assembly);

            AboutBtn.ImageSource = (new FontImageSource()
            {
                Size = 22,
                Color = Color.White,
                Glyph = "\uf129",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"],
            });
        }

        private async void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker c = sender as Picker;

            // SelectedItem is null when the selection is cleared; nothing happens then.
            if (c.SelectedItem != null)
            {
                if (c.SelectedItem.ToString() == "Custom")
                {
                    PickerPop PP = new PickerPop(this, c);
                    await PopupNavigation.Instance.PushAsync(PP);
                }
                else
                {
                    AC.StartCalculation();
                }
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // OnSizeAllocated can repeat with an unchanged size, so this check reruns the layout
            // only on a real change.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;

                // For example, 800 by 400 takes this landscape branch, while a square size takes
                // the portrait branch.
                if (width > height)
                {
                    // Landscape
                    StackContent.Orientation = StackOrientation.Vertical;
                    CableStack.Orientation = StackOrientation.Horizontal;
                    ButtonStack.Orientation = StackOrientation.Vertical;

                    if (Device.RuntimePlatform != "UWP")
                    {
                        MaxLedStack.WidthRequest = 390;
                    }

                    CableFrame.Padding = 5;

                    // Both branches set the same collection width; only phones also fix
                    // CableFrame's width.
                    if (Device.Idiom == TargetIdiom.Phone)
                    {
                        AdvancedCollection.WidthRequest = 340;
                        CableFrame.WidthRequest = 320;
                    }
                    else
                    {
                        AdvancedCollection.WidthRequest = 340;
                    }


                    // Runs after the idiom branch, so on UWP 500 replaces the 340 set above.
                    if (Device.RuntimePlatform == "UWP")
                    {
                        AdvancedCollection.WidthRequest = 500;
                        AdvancedCollection.HeightRequest = 500;
                        MaxLedStack.HeightRequest = 140;
                    }
                }

                else
                {
                    //Portrait
                    StackContent.Orientation = StackOrientation.Horizontal;
                    CableStack.Orientation = StackOrientation.Vertical;
                    ButtonStack.Orientation = StackOrientation.Vertical;

                    // Undoes the landscape sizes: back to the XAML's widths and the Frame's padding.
                    MaxLedStack.WidthRequest = -1;
                    CableFrame.Padding = 20;
                    AdvancedCollection.WidthRequest = 310;
                    CableFrame.WidthRequest = -1;

                    // Same sizes as in landscape, so on UWP these sizes do not change with
                    // orientation.
                    if (Device.RuntimePlatform == "UWP")
                    {
                        AdvancedCollection.WidthRequest = 500;
                        AdvancedCollection.HeightRequest = 500;
                        MaxLedStack.HeightRequest = 140;
                    }
                }
            }
        }

        private async void AboutBtn_Clicked(object sender, EventArgs e)
        {
            // A new About popup is pushed on every click.
            await PopupNavigation.Instance.PushAsync(new About());
        }
    }
}
