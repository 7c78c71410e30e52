/*
 * Shows a popup where the user types a custom value for one calculator picker and writes it back
 * into that picker's list. Each constructor takes the Template bound to the given picker and picks
 * a prompt from its title. OK adds a unit suffix chosen by the row's pickerName and stores the
 * value in the list's last slot. It then appends a fresh "Custom" entry, selects the new value and
 * has the owning page's view model recalculate before closing. Cancel reselects the entry before
 * the last one and also recalculates.
 */
using dratevex.Data;
using dratevex.Popups;
using dratevex.Views;
using dratevex.ViewModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratevex.Popups
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickerPop
    {
        /// <summary>
        /// Template bound to the picker; its picker list is edited in place, so changes land in the
        /// object the page's picker is bound to.
        /// </summary>
        Template row;
        StandardCalculation standardCalculation;
        /// <summary>
        /// Set only by the first constructor; OK and Cancel test it to choose between the standard
        /// and the advanced page.
        /// </summary>
        Picker standardPicker;
        AdvancedCalculation advancedCalculation;
        /// <summary>
        /// Set only by the second constructor and used whenever standardPicker is null.
        /// </summary>
        Picker advancedPicker;
        /// <summary>
        /// Reads the picker's Template from its BindingContext. The picker must carry one, because
        /// every later step uses row.
        /// </summary>
        public PickerPop(StandardCalculation standardCalculation, Picker p) //for stddefault
        {
            InitializeComponent();
            BindingContext = new PickerPopViewModel();
            this.standardCalculation = standardCalculation;
            standardPicker = p;
            // Both branches read the same picker, since standardPicker was just set to p.
            if (standardCalculation != null)
            {
                row = standardPicker.BindingContext as Template;
            }
            else
            {

                row = p.BindingContext as Template;
            }

            // Runs right after InitializeComponent, so it copies whatever text the entry holds
            // before the user types.
            row.PickerSelected = ValueEntry.Text;

            // Chooses the prompt from the row title; any title not listed leaves ValueLabel as it
            // is.
            switch (row.lblTitle)
            {
                case "Fixture Voltage":

                    ValueLabel.Text = "Enter Fixture Voltage (V)";
                    break;

                case "Distance":

                    ValueLabel.Text = "Enter Distance (m)";
                    break;

                case "LED's forward Current":

                    ValueLabel.Text = "Enter LED's Forward Current (mA)";
                    break;
                case "Max driver Voltage":
                    ValueLabel.Text = "Enter Driver Voltage (V)";
                    break;

                case "Forward Voltage per LED":
                    ValueLabel.Text = "Enter Forward Voltage (V)";
                    break;
            }
        }


        /// <summary>
        /// Same steps as the first constructor, but for the advanced page, and it leaves the
        /// popup's BindingContext as it is.
        /// </summary>
        public PickerPop(AdvancedCalculation advancedCalculation, Picker p) //for advancedefault
        {
            InitializeComponent();
            this.advancedCalculation = advancedCalculation;

            advancedPicker = p;
            // This constructor never sets standardCalculation, so row always comes from p.
            if (standardCalculation != null)
            {

                row = standardPicker.BindingContext as Template;
            }
            else
            {

                row = p.BindingContext as Template;
            }

            row.PickerSelected = ValueEntry.Text;

            switch (row.lblTitle)
            {
                case "Fixture Voltage":
                    ValueLabel.Text = "Enter Fixture Voltage (V)";
                    break;

                case "Distance":

                    ValueLabel.Text = "Enter Distance (m)";
                    break;

                case "LED's forward Current":

                    ValueLabel.Text = "Enter LED's Forward Current (mA)";
                    break;
                case "Max driver Voltage":
                    ValueLabel.Text = "Enter Driver Voltage (V)";
                    break;

                case "Forward Voltage per LED":
                    ValueLabel.Text = "Enter Forward Voltage (V)";
                    break;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Puts the cursor in the entry so the user can type as soon as the popup shows.
            ValueEntry.Focus();
        }

        async void OnClose(object sender, EventArgs e)
        {
            // Close current opened popup, but keep others still opened
            await PopupNavigation.Instance.PopAsync();
        }



        protected override void OnDisappearing()
        {


            base.OnDisappearing();
        }


        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();

        }



        protected override void OnAppearingAnimationEnd()
        {


            base.OnAppearingAnimationEnd();
        }

        protected override void OnDisappearingAnimationBegin()
        {

            base.OnDisappearingAnimationBegin();
        }

        protected override void OnDisappearingAnimationEnd()
        {

            base.OnDisappearingAnimationEnd();
        }

        protected override Task OnAppearingAnimationBeginAsync()
        {

            return base.OnAppearingAnimationBeginAsync();
        }

        protected override Task OnAppearingAnimationEndAsync()
        {

            return base.OnAppearingAnimationEndAsync();
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {


            // Animates the content's opacity to 1 with the default duration, in place of the base
            // disappearing animation.
            return Content.FadeTo(1);
        }

        protected override Task OnDisappearingAnimationEndAsync()
        {
            return base.OnDisappearingAnimationEndAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            // Return true to prevent back button to work
            return base.OnBackButtonPressed();
        }

        // Invoked when background is clicked


        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup
            return false;
        }

        /// <summary>
        /// Example: list ["12 V", "24 V", "Custom"] with pickerName "Voltage" and input "36"
        /// becomes ["12 V", "24 V", "36 V", "Custom"], and index 2 ("36 V") is selected.
        /// </summary>
        async void OK_Clicked(object sender, EventArgs e)
        {
            // Null or empty input skips the update, so the popup stays open.
            if (ValueEntry.Text != null && !ValueEntry.Text.Equals(""))
            {
                // "Distance" appends "m" with no space, while the others use a space; a name not
                // listed leaves the last entry unchanged, but "Custom" is still appended.
                switch (row.pickerName)
                {
                    case "Voltage":
                        row.picker[row.picker.Count - 1] = ValueEntry.Text + " V";
                        break;

                    case "Distance":
                        row.picker[row.picker.Count - 1] = ValueEntry.Text + "m";
                        break;

                    case "LEDsCurrent":
                        row.picker[row.picker.Count - 1] = ValueEntry.Text + " mA";
                        break;
                    case "Current":
                        row.picker[row.picker.Count - 1] = ValueEntry.Text + " mA";
                        break;
                    case "driverVoltage":
                        row.picker[row.picker.Count - 1] = ValueEntry.Text + " V";
                        break;

                }
                // Re-adding "Custom" keeps the custom option last and moves the typed value to
                // Count - 2.
                row.picker.Add("Custom");

                // Only the page whose picker was passed in gets its picker updated and its
                // calculation rerun.
                if (standardPicker != null)
                {
                    standardPicker.ItemsSource = row.picker;
                    // Count - 2 is the slot just overwritten, because "Custom" now follows it.
                    standardPicker.SelectedIndex = row.picker.Count - 2;
                    (standardCalculation.BindingContext as StandardCalculationViewModel).StartCalculation();
                }
                else
                {
                    advancedPicker.ItemsSource = row.picker;
                    advancedPicker.SelectedIndex = row.picker.Count - 2;
                    (advancedCalculation.BindingContext as AdvancedCalculationViewModel).StartCalculation();
                }
                // Closes only after the picker and the calculation are updated.
                await PopupNavigation.Instance.PopAsync();
            }
            ValueEntry.BackgroundColor = Color.DarkRed;
        }
        /// <summary>
        /// Drops the input and reselects the entry before the last one. With ["12 V", "24 V",
        /// "Custom"] that is index 1, "24 V".
        /// </summary>
        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            if (standardPicker != null)
            {
                // Resetting the selection moves the picker off the last entry before the results
                // are recalculated.
                standardPicker.SelectedIndex = row.picker.Count - 2;
                (standardCalculation.BindingContext as StandardCalculationViewModel).StartCalculation();
            }
            else
            {
                advancedPicker.SelectedIndex = row.picker.Count - 2;
                (advancedCalculation.BindingContext as AdvancedCalculationViewModel).StartCalculation();
            }
            // Closes only this popup after the page has been refreshed.
            await PopupNavigation.Instance.PopAsync();
        }
    }
}
