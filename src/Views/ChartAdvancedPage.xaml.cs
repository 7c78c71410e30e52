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
        private List<MaxLedObj> maxLeds = null;
        private List<Template> advancedList = null;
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
            // These sizes are only a first guess taken from the main page. OnSizeAllocated
            // replaces them once the real page size is known.
            plotmodel.HeightRequest = Application.Current.MainPage.Height - 80;
            plotmodel.WidthRequest = Application.Current.MainPage.Width - 50;
        }
        public void Init()
        {
            plotmodel.BackgroundColor = Color.LightBlue;

            // A fresh model is built on every call, so redrawing after a resize never stacks extra
            // series or axes onto the previous one.
            plotModel = new PlotModel();
            // The variable names are swapped relative to where the axes sit. "x" is placed on the
            // left and holds the LED count, while "y" is placed along the bottom and holds
            // distance.
            LinearAxis x = new LinearAxis
            {
                Title = "Max Number of Leds",
                Position = AxisPosition.Left,
                AxislineStyle = LineStyle.Solid,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IsPanEnabled = false,
                IsZoomEnabled = false
            };
            LinearAxis y = new LinearAxis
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

                LineSeries series1 = new LineSeries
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
                // voltage, brightness, voltage drop, and then the two max values.
                Cable cable = new Cable(advancedList[0].pickerIndex);



                double volt = Convert.ToDouble(Regex.Replace(advancedList[1].PickerSelected, "[^\\d]", string.Empty));
                double volt_drop = Convert.ToDouble(Regex.Replace(advancedList[3].PickerSelected, "[^\\d.]", string.Empty));
                double brightness = Convert.ToDouble(Regex.Replace(advancedList[2].PickerSelected, "[^\\d.]", string.Empty));
                double maxTotalValue = Convert.ToDouble(Regex.Replace(advancedList[4].PickerSelected, "[^\\d]", string.Empty));
                double maxSegmentValue = Convert.ToDouble(Regex.Replace(advancedList[5].PickerSelected, "[^\\d]", string.Empty));

                // Reading index 1 and the middle index needs at least two rows. With fewer rows
                // the indexer throws, and the exception ends up in the catch below.
                double min1 = Convert.ToDouble(Regex.Replace(maxLeds[1].lblTextUp, "[^\\d]", string.Empty));
                double minMiddle = Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count / 2].lblTextUp, "[^\\d]", string.Empty));
                double max1 = Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count - 1].lblTextUp, "[^\\d]", string.Empty));
                double min2 = Convert.ToDouble(Regex.Replace(maxLeds[1].lblTextDown, "[^\\d]", string.Empty));
                double minMiddle2 = Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count / 2].lblTextDown, "[^\\d]", string.Empty));
                double max2 = Convert.ToDouble(Regex.Replace(maxLeds[maxLeds.Count - 1].lblTextDown, "[^\\d]", string.Empty));

                // The step splits the range between the first row's and the last row's upper label
                // into 20 equal parts. For example, a min of 10 and a max of 110 give a step of 5.
                double size = (max1 - min1) / 20;

                // The bound is inclusive, so the loop adds 21 points and the last one falls
                // exactly on max1.
                for (int i = 0; i <= 20; i++)
                {
                    // Each point's X is a distance in metres. The divisions by 1000 turn milliamps
                    // into amps and metres into kilometres; the two voltages are read as numbers.
                    // For example, "350 mA" gives 0.35 and "3.20V" or a custom "3.4 V" stay 3.2 and 3.4.
                    series1.Points.Add(new DataPoint(min1 + size * i, Calculator.calcMaxLeds(cable, volt / 1000, volt_drop, brightness, (min1 + size * i) / 1000)));
                }
                plotModel.Series.Add(series1);
                plotModel.Axes.Add(x);
                plotModel.Axes.Add(y);
                plotModel.PlotAreaBorderThickness = new OxyThickness(3, 3, 3, 3);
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
                // The base call has to happen first so the page still lays out its children even
                // if the code below throws.
                base.OnSizeAllocated(width, height);

                // Layout can report the same size several times, and this check stops the chart
                // from being rebuilt each time. Init only runs here, so the chart is first drawn
                // once the first size arrives.
                if (this.width != width || this.height != height)
                {
                    this.width = width;
                    this.height = height;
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
            await PopupNavigation.Instance.PushAsync(new dratevex.Popups.About());
        }
    }
}
