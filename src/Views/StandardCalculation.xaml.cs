/*
 * Code-behind for a page whose view model is read from its binding context. It lays out a stack
 * horizontally in landscape and vertically in portrait. Picker changes either open a popup for a
 * custom value or run the view model's calculation, and a button opens an About popup.
 */
using dratevex.Popups;
using dratevex.ViewModel;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratevex.Views
    {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StandardCalculation : ContentPage
    {
        double width;
        double height;
        StandardCalculationViewModel SC;

        public StandardCalculation()
        {
            InitializeComponent();
            // Read after InitializeComponent; the as-cast leaves SC null if the context is not a
            // StandardCalculationViewModel.
            SC = this.BindingContext as StandardCalculationViewModel;
            StandardPageImg.Source = ImageSource.FromResource("ic_launcher", MainPage.Assembly);
            AboutBtn.ImageSource = new FontImageSource { Size = 22, Color = Color.White, Glyph = "\uF129", FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"] };
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Size allocation can repeat with unchanged dimensions, so the cached width and height
            // skip redundant orientation changes; e.g. 800x400 becomes horizontal.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                if (width > height)
                {
                    StackContent.Orientation = StackOrientation.Horizontal;
                }
                else
                {
                    StackContent.Orientation = StackOrientation.Vertical;
                }
            }
        }


        private async void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = sender as Picker;
            // A cleared selection gives null and does nothing.
            if(picker.SelectedItem != null) {
                // The last item counts as custom even when its text differs.
                if(picker.SelectedItem.ToString() == "Custom" || picker.SelectedIndex == (picker.Items.Count - 1))//if custom is selected
                {
                    var popup = new PickerPop(this, picker);
                    await PopupNavigation.Instance.PushAsync(popup);
                }
                else
                {
                    SC.StartCalculation();
                }

            }

        }

        private async void AboutBtn_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new About());
        }
    }
}
