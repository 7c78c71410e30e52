/*
 * Builds two read-only tables from the picker selections passed in. The first gives driver voltage
 * at 21 current steps from zero up to fixture current plus current range. The second gives the
 * voltage at eleven points along the run at the fixture current. Each voltage is the fixture
 * voltage plus the drop that Calculator.calcVoltDrop returns for the chosen cable, a current in
 * amps and the run length divided by 1000. Rows are StandTableObj items in ObservableCollections
 * bound to two list views, with a bold header row first and backgrounds alternating by index. The
 * info button opens a popup.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratevex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TableStandardPage : ContentPage
    {
        Data.StandardCalList standardCol;
        /// <summary>
        /// Last size seen by OnSizeAllocated; both start at 0, so the first allocation always
        /// stores a size.
        /// </summary>
        double width = 0;
        double height = 0;
        /// <summary>
        /// Expects standardCol in this order: 0 cable picker index, 1 fixture voltage, 2 run length,
        /// 3 fixture current, 4 current range. Any exception in the body is swallowed, leaving only
        /// the rows built up to that point.
        /// </summary>
        public TableStandardPage(Data.StandardCalList standardCol)
        {
            InitializeComponent();
            try 
            {
                this.standardCol = standardCol;
                TitleImage.Source = ImageSource.FromResource("ic_launcher", MainPage.Assembly);
                // The font family comes from the FontAwesomeSolid app resource cast to
                // OnPlatform<string>. A failure here happens before any rows exist, so both tables
                // stay unset.
                AboutBtn.ImageSource = new FontImageSource() { Size = 22, Color = Color.White, Glyph = "\uF129", FontFamily = (OnPlatform<string>)Xamarin.Forms.Application.Current.Resources["FontAwesomeSolid"] };
            
                standTableObjs = new ObservableCollection<Data.StandTableObj>() { new Data.StandTableObj() { Down = "Driver Voltage (V)", width = "120", FontUp = FontAttributes.Bold, backClr = Color.AliceBlue, Up = "Current (mA)", FontDown = FontAttributes.Bold } };
                // The source is bound before rows are added, so rows appended later show through
                // the collection's change notifications, even if a later step throws.
                StandTblCol.ItemsSource = standTableObjs;

                double fixtureCur = Convert.ToDouble(Regex.Replace(standardCol[3].PickerSelected, "[^\\d]", string.Empty));
                double currentRange = Convert.ToDouble(Regex.Replace(standardCol[4].PickerSelected, "[^\\d]", string.Empty));
                double fixtureVolt = Convert.ToDouble(Regex.Replace(standardCol[1].PickerSelected, "[^\\d]", string.Empty));
                // The cable is chosen by the index of the first picker, not by its text.
                Calculators.Cable cable = new Calculators.Cable(standardCol[0].pickerIndex);
                double length = Convert.ToDouble(Regex.Replace(standardCol[2].PickerSelected, "[^\\d]", string.Empty))/1000;
                // Step in amps splits fixture current plus current range into 20 parts, giving 21
                // rows from 0. For example, 350 and 50 give 0.02 A, so the rows run 0, 20, ... 400
                // mA.
                double fixedIncremental = (fixtureCur/1000+ currentRange/1000)/20;
                for (int i = 0; i <= 20; i++)
                {
                    // Voltage for step i uses fixedIncremental * i amps, so with a 0.02 A step,
                    // row 5 uses 0.1 A.
                    double driverVoltage = fixtureVolt + Calculators.Calculator.calcVoltDrop(cable, fixedIncremental * i, length);
                    // Parity only picks the background, AntiqueWhite for even steps and AliceBlue
                    // for odd ones. The fixture-row check is the same in both branches.
                    if (i%2 == 0)
                    {
                        // The fixture row goes in just before the first step above it. With 350 mA
                        // and a 20 mA step it lands between 340 and 360. Both checks are strict,
                        // so a fixture current equal to a step gets no highlighted row. With zero
                        // current range that is always the case, because the last step equals the
                        // fixture current.
                        if (fixtureCur < fixedIncremental * i * 1000 && fixtureCur > fixedIncremental * (i - 1) * 1000)
                        {
                            // This row's voltage uses the exact fixture current rather than a
                            // step, and its Up text is the fixture current without a unit.
                            standTableObjs.Add(new Data.StandTableObj()
                            {
                                Down = ( fixtureVolt + Calculators.Calculator.calcVoltDrop(cable, fixtureCur / 1000, length)).ToString("0.000"),
                                backClr = Color.FromHex("#ccffde"),
                                width = "120",
                                FontUp = FontAttributes.None,
                                Up = fixtureCur.ToString(),
                                FontDown = FontAttributes.None
                            });
                        }

                        standTableObjs.Add(new Data.StandTableObj()
                        {
                            Down = driverVoltage.ToString("0.000"),
                            backClr = Color.AntiqueWhite,
                            width = "120",
                            FontUp = FontAttributes.None,
                            Up = (fixedIncremental * i * 1000).ToString(),
                            FontDown = FontAttributes.None
                        });

                    }
                    else
                    {
                        // At i = 0 the lower bound is negative and the upper bound is 0, so no
                        // fixture row can come before the zero row.
                        if (fixtureCur < fixedIncremental * i * 1000 && fixtureCur > fixedIncremental*(i-1) * 1000)
                        {
                            standTableObjs.Add(new Data.StandTableObj()
                            {
                                Down = (fixtureVolt + Calculators.Calculator.calcVoltDrop(cable, fixtureCur /1000, length)).ToString("0.000"),
                                backClr = Color.FromHex("#ccffde"),
                                width = "120",
                                FontUp = FontAttributes.None,
                                Up = fixtureCur.ToString(),
                                FontDown = FontAttributes.None
                            });
                        }

                        standTableObjs.Add(new Data.StandTableObj()
                        {
                            Down = driverVoltage.ToString("0.000"),
                            backClr = Color.AliceBlue,
                            width = "120",
                            FontUp = FontAttributes.None,
                            Up = (fixedIncremental * i * 1000).ToString(),
                            FontDown = FontAttributes.None
                        });
                    }
                }

                // This is assigned to the backing field, so no OnPropertyChanged is raised here.
                // The list gets this collection when its ItemsSource is set further down.
                _disTableObjs = new ObservableCollection<Data.StandTableObj>() { new Data.StandTableObj() { Down = "Voltage (V)", width = "120", FontUp = FontAttributes.Bold, backClr = Color.AliceBlue, Up = "Distance (m)", FontDown = FontAttributes.Bold } };
                // The run length is split into ten steps in its own units. For example, 50 gives
                // 5, so the rows read 0m, 5m ... 50m.
                double distanceStep = Convert.ToDouble(Regex.Replace(standardCol[2].PickerSelected, "[^\\d]", string.Empty)) / 10;
                for (int i = 0;i<11;i++)
                {
                    if (i % 2 == 0)
                    {
                        // Only the last row, the full run length, is green. Other even rows are
                        // AntiqueWhite, as in the current table.
                        if (i == 10)
                        {
                            disTableObjs.Add(new Data.StandTableObj()
                            {
                                Down = Convert.ToString(Calculators.Calculator.calcVoltDrop(cable,fixtureCur/1000,distanceStep*i/1000) + fixtureVolt),
                                backClr = Color.FromHex("#ccffde"),
                                width = "120",
                                FontUp = FontAttributes.None,
                                Up = Convert.ToString(distanceStep * i)+"m",
                                FontDown = FontAttributes.None
                            });
                        }
                        else
                        {
                            disTableObjs.Add(new Data.StandTableObj()
                            {
                                Down = Convert.ToString(Calculators.Calculator.calcVoltDrop(cable, fixtureCur / 1000, distanceStep * i / 1000) + fixtureVolt),
                                backClr = Color.AntiqueWhite,
                                width = "120",
                                FontUp = FontAttributes.None,
                                Up = Convert.ToString(distanceStep * i)+"m",
                                FontDown = FontAttributes.None
                            });
                        }
                    }
                    else
                    {
                        disTableObjs.Add(new Data.StandTableObj()
                        {
                            Down = Convert.ToString(Calculators.Calculator.calcVoltDrop(cable, fixtureCur / 1000, distanceStep * i / 1000) + fixtureVolt),
                            backClr = Color.AliceBlue,
                            width = "120",
                            FontUp = FontAttributes.None,
                            Up = Convert.ToString(distanceStep * i)+"m",
                            FontDown = FontAttributes.None
                        });
                    }
                }
                // Both tables are bound only if every row built without an exception.
                distanceTblCol.ItemsSource = disTableObjs;

                // This is the same collection bound earlier, now holding the full set of rows.
                StandTblCol.ItemsSource = standTableObjs;
            }
            catch (Exception) 
            {
            
            }
        }

        private ObservableCollection<Data.StandTableObj> standTableObjs = new ObservableCollection<Data.StandTableObj>();

        private ObservableCollection<Data.StandTableObj> _disTableObjs = new ObservableCollection<Data.StandTableObj>();
        /// <summary>
        /// The setter is the only path that raises a change notification for this collection.
        /// </summary>
        public ObservableCollection<Data.StandTableObj> disTableObjs { get { return _disTableObjs; } set { _disTableObjs = value; OnPropertyChanged("disTableObjs"); } }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The size is stored only when it differs from the last one, so repeated layout passes
            // with the same size change nothing.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
            }
        }

        //Show the information popup page 
        private async void AboutBtn_Clicked(object sender, EventArgs e)
        {
            // The second argument asks the popup service to animate the About popup as it opens.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new dratevex.Popups.About(), true);
        }
    }
}
