/*
 * Builds a two-column table of distances against maximum LED counts for the advanced calculator
 * page. The constructor reads the first, middle and last entries of a max-LED list to set the
 * distance range. It then parses the user's cable, current and voltage picks and fills 21 rows,
 * stepping the distance and asking Calculator.calcMaxLeds for each new count. The rows go into an
 * observable collection that is bound to AdvTblCol. Page size is cached as layout arrives, and an
 * info button opens an About popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using dratevex.Data;
using dratevex.Calculators;
using dratevex.Popups;
using Rg.Plugins.Popup.Services;


namespace dratevex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TableAdvancedPage : ContentPage, INotifyPropertyChanged
    {

        /// <summary>
        /// Last size passed to OnSizeAllocated; both stay 0 until layout runs.
        /// </summary>
        private double width, height;
        private List<MaxLedObj> maxLeds;
        private List<dratevex.Data.Template> advancedList;
        private bool locked;
        private ObservableCollection<StandTableObj> _advTableObjs
            = new ObservableCollection<StandTableObj>();
        /// <summary>
        /// Public wrapper used as the table's ItemsSource; assigning it raises PropertyChanged
        /// through this class's own event.
        /// </summary>
        public ObservableCollection<StandTableObj> advTableObjs
        {
            get { return _advTableObjs; }
            set { _advTableObjs = value; OnPropertyChanged(nameof(advTableObjs)); }
        }

        public TableAdvancedPage(MaxLedsList maxLeds, AdvancedCalList advancedCol)
        {
            InitializeComponent();

            try
            {
                this.Padding = new Thickness(30, 30, 30, 30);

                TitleImage.Source = ImageSource.FromResource("ic_launcher", MainPage.Assembly);
                // Info icon drawn from a glyph in the FontAwesomeSolid font resource; the cast
                // expects that resource to be an OnPlatform<string>.
                AboutBtn.ImageSource = new FontImageSource()
                {
                    Size = 22,
                    Color = Color.White,
                    Glyph = "\uF129",
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
                };


                // Copies both inputs into the fields; the index reads below still use the
                // MaxLedsList parameter, which shadows the field of the same name.
                this.maxLeds = maxLeds.ToList();
                advancedList = advancedCol.ToList();

                // max dist 
                double startDist = System.Convert.ToDouble(Regex.Replace(maxLeds[1].lblTextUp, "[^\\d]", ""));
                // Only digits survive the Regex, so a label such as "120m" converts to 120. Entry
                // 1 gives the start, entry Count/2 the middle and the last entry the end.
                double midDist = System.Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count / 2].lblTextUp, "[^\\d]", ""));
                double endDist = System.Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count - 1].lblTextUp, "[^\\d]", ""));
                double startLeds = System.Convert.ToDouble(Regex.Replace(maxLeds[1].lblTextDown, "[^\\d]", ""));
                double midLeds = System.Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count / 2].lblTextDown, "[^\\d]", ""));
                double endLeds = System.Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count - 1].lblTextDown, "[^\\d]", ""));

                double currentMaxLeds = startLeds;

                // Twenty equal steps span startDist to endDist, so the 21 rows end exactly at
                // endDist. For example, start 10 and end 210 give step 10 and rows 10, 20, …, 210.
                double distanceStep = (endDist - startDist) / 20;
                double widthIncrement = (width - 30) / 20;


                // selections
                Cable cable = new Cable(advancedList[0].pickerIndex);
                double forwardCurrent = Convert.ToDouble(Regex.Replace(advancedList[1].PickerSelected, "[^\\d]", ""));
                // The voltage picks keep the decimal point, so "12.5V" parses as 12.5. Current and
                // distance keep digits only.
                double driverVoltage = Convert.ToDouble(Regex.Replace(advancedList[3].PickerSelected, "[^\\d.]", ""));
                double forwardVoltage = Convert.ToDouble(Regex.Replace(advancedList[2].PickerSelected, "[^\\d.]", ""));
                double distance = Convert.ToDouble(Regex.Replace(advancedList[4].PickerSelected, "[^\\d]", ""));


                // get our objects ready
                _advTableObjs = new ObservableCollection<StandTableObj> {
                        //**Header**
                        new StandTableObj{Up = "Distance (m)", Down = "Max Leds", width = "120", backClr=Color.AliceBlue, FontUp = FontAttributes.Bold, FontDown = FontAttributes.Bold }                     
                };


                for (int i = 0; i < 21; i++)
                {
                    // Even rows default to AntiqueWhite and odd rows to AliceBlue, which gives
                    // alternating stripes; the green highlight overrides either colour. With step
                    // 10 and midDist 110, only the row at 110 meets |d − 110| < 5.
                    if ((i % 2) == 0)
                    {
                        // A row is green when its distance lies within half a step of midDist, so
                        // a chosen distance between two rows marks the nearer one.
                        if (Math.Abs(startDist - midDist) < distanceStep / 2)
                        {
                            _advTableObjs.Add(new StandTableObj
                            {
                                Down = Convert.ToString(currentMaxLeds),
                                backClr = Color.FromHex("#ccffde"),
                                width = "120",
                                FontUp = FontAttributes.None,
                                Up = Convert.ToString(startDist) + "m",
                                FontDown = FontAttributes.None
                            }
                            );

                        }
                        else
                        {
                            _advTableObjs.Add(new StandTableObj
                            {
                                Down = Convert.ToString(currentMaxLeds),
                                backClr = Color.AntiqueWhite,
                                width = "120",
                                FontUp = FontAttributes.None,
                                Up = Convert.ToString(startDist) + "m",
                                FontDown = FontAttributes.None
                            }
                            );

                        }

                    }
                    else
                    {
                        if (Math.Abs(startDist - midDist) < distanceStep / 2)
                        {
                            _advTableObjs.Add(new StandTableObj
                            {
                                Down = Convert.ToString(currentMaxLeds),
                                backClr = Color.FromHex("#ccffde"),
                                width = "120",
                                FontUp = FontAttributes.None,
                                Up = Convert.ToString(startDist) + "m",
                                FontDown = FontAttributes.None
                            }
                            );

                        }
                        else
                        {
                            _advTableObjs.Add(new StandTableObj
                            {
                                Down = Convert.ToString(currentMaxLeds),
                                backClr = Color.AliceBlue,
                                width = "120",
                                FontUp = FontAttributes.None,
                                Up = Convert.ToString(startDist) + "m",
                                FontDown = FontAttributes.None
                            }
                            );

                        }
                    }

                    //recalc table for diff dist to leds
                    startDist += distanceStep;
                    widthIncrement += (width - 30) / 20;
                    // The first row shows startLeds read straight from the list. Every later row's
                    // count comes from calcMaxLeds at the newly advanced distance, with current
                    // and distance each divided by 1000 before the call.
                    currentMaxLeds = Calculators.Calculator.calcMaxLeds(cable, forwardCurrent / 1000, driverVoltage, forwardVoltage, startDist / 1000);
                }


                // Bound only after the loop finishes. Because _advTableObjs was replaced directly,
                // the setter's notification never fired for it. If any parse or index step throws,
                // the empty catch ends construction before this line, and the list stays unbound.
                AdvTblCol.ItemsSource = advTableObjs;
                
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Caches the allocated size in the fields only when it changes. Nothing here rebuilds the
        /// table, so the rows built in the constructor keep their values.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
            }
        }

        private async void AboutBtn_Clicked(object sender, EventArgs e)
        {
            // Pushes a new About popup onto the Rg.Plugins popup stack with animation.
            await PopupNavigation.Instance.PushAsync(new About(), true);

        }

        /// <summary>
        /// Hides the PropertyChanged event inherited from BindableObject, so only handlers attached
        /// through this type's event receive the setter's notifications.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        protected new virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local before the null check keeps a concurrent unsubscribe
            // from nulling it between the check and the invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
