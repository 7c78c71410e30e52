/*
 * Plots how many LEDs a cable run can carry against its distance, using the inputs picked on the
 * advanced calculator and the rows of a max-LEDs result list. The constructor copies both
 * collections into lists and sizes the plot view from the main page. The chart itself is built
 * later by Init, which OnSizeAllocated calls whenever the page's size changes. Init parses the
 * picker texts into numbers, samples 21 distances between the list's start and end rows, asks
 * Calculator.calcMaxLeds for each one and hands a fresh PlotModel to the plot view. Any failure
 * while building the chart is swallowed, so the view keeps whatever model it had before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using dratevex.Calculators;
using dratevex.Data;
using dratevex.Popups;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratevex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartAdvancedPage : ContentPage
    {
        double width;
        double height;
        /// <summary>
        /// Rows of the max-LEDs result. Init reads distances from each row's lblTextUp and LED
        /// counts from lblTextDown, and it indexes row 1, so it needs at least two rows.
        /// </summary>
        private List<MaxLedObj> maxLeds = null;
        /// <summary>
        /// Calculator inputs in picker order. Init reads indices 0 to 5, so fewer than six entries
        /// make it throw into its catch.
        /// </summary>
        private List<Template> advancedList = null;
        /// <summary>
        /// Rebuilt on each Init call and then assigned to the plotmodel view, so an older model is
        /// replaced rather than updated.
        /// </summary>
        private PlotModel plotModel;
        public ChartAdvancedPage(MaxLedsList maxLeds, AdvancedCalList advancedCol)
        {
            InitializeComponent();
            this.maxLeds = maxLeds.ToList<MaxLedObj>();
            advancedList = advancedCol.ToList<Template>();
            TitleImage.Source = ImageSource.FromResource("ic_launcher", MainPage.Assembly);
            AboutBtn.ImageSource = new FontImageSource
            {
                Size = 22,
                Color = Color.White,
                Glyph = "\uF129",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };
            // The starting size leaves a margin of 80 in height and 50 in width, and
            // OnSizeAllocated reapplies the same margins to the page's own size.
            plotmodel.HeightRequest = Application.Current.MainPage.Height - 80;
            plotmodel.WidthRequest = Application.Current.MainPage.Width - 50;
        }
        public void Init()
        {
            plotmodel.BackgroundColor = Color.LightBlue;

            // A new model on each call means points from an earlier size never pile up on the
            // chart.
            plotModel = new PlotModel();
            LinearAxis ledsAxis = new LinearAxis
            {
                Title = "Max Number of Leds",
                Position = AxisPosition.Left,
                AxislineStyle = LineStyle.Solid,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IsPanEnabled = false,
                IsZoomEnabled = false
            };
            // Panning and zooming are off on both axes, so the view stays on the range OxyPlot
            // computes from the 21 points.
            LinearAxis distanceAxis = new LinearAxis
            {
                Title = "Distance (m)",
                Position = AxisPosition.Bottom,
                AxislineStyle = LineStyle.Solid,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IsPanEnabled = false,
                IsZoomEnabled = false
            };
            try
            {

                LineSeries series = new LineSeries
                {
                    StrokeThickness = 3,
                    MarkerFill = OxyColors.DarkRed,
                    MarkerType = MarkerType.Circle,
                    MarkerSize = 4,
                    LineStyle = LineStyle.Solid,
                    LineLegendPosition = OxyPlot.Series.LineLegendPosition.Start,
                    Color = OxyColors.Black,
                    BrokenLineColor = OxyColors.LightCyan,
                };

                // The indices into advancedList follow the order of the calculation inputs: cable,
                // forward current, forward voltage, driver voltage, distance and distance range.
                Cable cable = new Cable(advancedList[0].pickerIndex);



                double forwardCurrent = Convert.ToDouble(Regex.Replace(advancedList[1].PickerSelected, "[^\\d]", string.Empty));
                double driverVoltage = Convert.ToDouble(Regex.Replace(advancedList[3].PickerSelected, "[^\\d.]", string.Empty));
                double forwardVoltage = Convert.ToDouble(Regex.Replace(advancedList[2].PickerSelected, "[^\\d.]", string.Empty));
                double distance = Convert.ToDouble(Regex.Replace(advancedList[4].PickerSelected, "[^\\d]", string.Empty));
                double distanceRange = Convert.ToDouble(Regex.Replace(advancedList[5].PickerSelected, "[^\\d]", string.Empty));

                // The start comes from row 1 rather than row 0, and the end from the last row. For
                // example, "10 m" in row 1 and "110 m" in the last row give 10 and 110.
                double startDist = Convert.ToDouble(Regex.Replace(maxLeds[1].lblTextUp, "[^\\d]", string.Empty));
                double midDist = Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count / 2].lblTextUp, "[^\\d]", string.Empty));
                double endDist = Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count - 1].lblTextUp, "[^\\d]", string.Empty));
                double startLeds = Convert.ToDouble(Regex.Replace(maxLeds[1].lblTextDown, "[^\\d]", string.Empty));
                double midLeds = Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count / 2].lblTextDown, "[^\\d]", string.Empty));
                double endLeds = Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count - 1].lblTextDown, "[^\\d]", string.Empty));

                // The range is split into twenty equal gaps. With a start of 10 and an end of 110
                // the step is 5, giving X values 10, 15, … 110.
                double step = (endDist - startDist) / 20;

                // The bound is inclusive, so the loop adds 21 points and the last one falls
                // exactly on endDist.
                for (int i = 0; i <= 20; i++)
                {
                    // Each point's X is a distance in metres. The divisions by 1000 turn milliamps
                    // into amps and metres into kilometres; the two voltages are read as numbers.
                    // For example, "350 mA" gives 0.35 and "3.20V" or a custom "3.4 V" stay 3.2 and 3.4.
                    series.Points.Add(new DataPoint(startDist + step * i, Calculator.calcMaxLeds(cable, forwardCurrent / 1000, driverVoltage, forwardVoltage, (startDist + step * i) / 1000)));
                }
                // The left axis carries the LED counts and the bottom axis the distance, and the
                // series is placed on them by their positions.
                plotModel.Series.Add(series);
                plotModel.Axes.Add(ledsAxis);
                plotModel.Axes.Add(distanceAxis);
                plotModel.PlotAreaBorderThickness = new OxyThickness(3, 3, 3, 3);
                // Assigning the model is what redraws the view. If any earlier step throws, this
                // line is skipped.
                plotmodel.Model = plotModel;
            }
            catch (Exception e)
            {
            }


        }

        protected override void OnSizeAllocated(double width, double height)
        {
            try
            {
                base.OnSizeAllocated(width, height);

                // Layout can report the same size more than once. Comparing it with the stored
                // size rebuilds the chart only when the width or height really changes, such as on
                // rotation.
                if (this.width != width || this.height != height)
                {
                    this.width = width;
                    this.height = height;
                    // Landscape and portrait get the same margins and centring here, and both then
                    // rebuild the chart.
                    if (width > height)
                    {
                        plotmodel.HeightRequest = height - 80;
                        plotmodel.WidthRequest = width - 50;
                        plotmodel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                        plotmodel.VerticalOptions = LayoutOptions.CenterAndExpand;
                        Init();
                    }
                    else
                    {
                        plotmodel.HeightRequest = height - 80;
                        plotmodel.WidthRequest = width - 50;
                        plotmodel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                        plotmodel.VerticalOptions = LayoutOptions.CenterAndExpand;
                        Init();
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        private async void AboutBtn_Clicked(object sender, EventArgs e)
        {
            // Shows the About popup above the page through the popup plugin's navigation and waits
            // for the push to finish.
            await PopupNavigation.Instance.PushAsync(new dratevex.Popups.About());
        }
    }
}
