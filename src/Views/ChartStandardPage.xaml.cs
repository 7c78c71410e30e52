/*
 * Draws a line chart of voltage against current for a cable, using the picker selections in a
 * StandardCalList and the voltage drop from Calculator.calcVoltDrop. No chart is built in the
 * constructor; the first OnSizeAllocated call runs Init, and every later size change runs it
 * again. Each run makes a new PlotModel and assigns it to the plotmodel view from the XAML.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using System;
using System.Text.RegularExpressions;
using dratevex.Calculators;
using dratevex.Data;
using dratevex.Popups;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace dratevex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartStandardPage : ContentPage
    {
        /// <summary>
        /// Last size seen by OnSizeAllocated, so the chart is only rebuilt when the size actually
        /// changes.
        /// </summary>
        double width;
        double height;
        StandardCalList standardCol;
        PlotModel plotModel;
        LinearAxis bottomAxis;

        public ChartStandardPage(StandardCalList standardCol, string cableResistance, string cableCurrent, string cableVoltage, string maxCurrentClr)
        {
            InitializeComponent();

            this.standardCol = standardCol;
            TitleImage.Source = ImageSource.FromResource("ic_launcher", MainPage.Assembly);
            AboutBtn.ImageSource = new FontImageSource()
            {
                Size = 22,
                Color = Color.White,
                Glyph = "\uF129",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };

            // Starting size taken from the main page; OnSizeAllocated replaces it with the page's
            // own size.
            plotmodel.HeightRequest = Application.Current.MainPage.Height - 80;
            plotmodel.WidthRequest = Application.Current.MainPage.Width - 50;
        }

        public void Init()
        {
            plotmodel.BackgroundColor = Color.LightBlue;

            // A new model is made on each call, so a rebuild leaves nothing from the previous
            // chart.
            plotModel = new PlotModel();
          
            var voltageAxis = new LinearAxis
            {
                Title = "Voltage (V)",
                Position = AxisPosition.Left,
                AxislineStyle = OxyPlot.LineStyle.Solid,
                MajorGridlineStyle = OxyPlot.LineStyle.Solid,
                MinorGridlineStyle = OxyPlot.LineStyle.Dot,
                IsPanEnabled = false,
                IsZoomEnabled = false
            };
          
            var currentAxis = new LinearAxis
            {
                Title = "Current (mA)",
                Position = AxisPosition.Bottom,
                AxislineStyle = OxyPlot.LineStyle.Solid,
                MajorGridlineStyle = OxyPlot.LineStyle.Solid,
                MinorGridlineStyle = OxyPlot.LineStyle.Dot,
                IsPanEnabled = false,
                IsZoomEnabled = false
            };

            try
            {
                var series = new LineSeries()
                {
                    StrokeThickness = 3,
                    MarkerFill = OxyColors.DarkRed,
                    MarkerType = MarkerType.Circle,
                    MarkerSize = 4,
                    LineStyle = OxyPlot.LineStyle.Solid,
                    LineLegendPosition = LineLegendPosition.End,
                    Color = OxyColors.Black,
                    BrokenLineColor = OxyColors.LightCyan,
                };

                // The regex keeps only digit characters, so a selection such as "24 V" becomes 24.
                // Index 3 is read as fixture current and index 4 as current range, both plotted in
                // mA.
                double fixtureCurrent = Convert.ToDouble(Regex.Replace(standardCol[3].PickerSelected, "[^\\d]", string.Empty));
                double currentRange = Convert.ToDouble(Regex.Replace(standardCol[4].PickerSelected, "[^\\d]", string.Empty));
              
                double supplyV = Convert.ToDouble(Regex.Replace(standardCol[1].PickerSelected, "[^\\d]", string.Empty));
                Cable cable = new Cable(standardCol[0].pickerIndex);
                // The digits are divided by 1000, so a selection of 500 gives 0.5.
                var cableLength = Convert.ToDouble(Regex.Replace(standardCol[2].PickerSelected, "[^\\d]", string.Empty))/1000;

                // The sampled span is cut into 20 steps. For example, fixture 200 and range 300
                // give (0.2 + 0.3) / 20 = 0.025, so 21 samples are plotted at 0, 25, ... 500 mA.
                double step = ((fixtureCurrent/1000) + (currentRange/1000)) / 20;

                voltageAxis.Minimum = supplyV + Calculator.calcVoltDrop(cable, 0, cableLength);

                for (int i = 0; i <= 20; i++)
                {
                    var voltage = supplyV + Calculator.calcVoltDrop(cable, step * i, cableLength);
                    if(i == 20)
                    {
                        // The axis top is computed one step beyond the last sample (step * 21).
                        voltageAxis.Maximum = supplyV + Calculator.calcVoltDrop(cable, step * 21, cableLength);
                    }
                    // If the fixture current falls strictly between the previous sample and this
                    // one, its point is added first. This keeps points in order of increasing
                    // current. With a 25 mA step, 210 is added before the 225 sample, while 200
                    // adds nothing because it is a sample itself.
                    if(fixtureCurrent < step * i * 1000 && fixtureCurrent > (step * (i-1) * 1000))
                    {
                        series.Points.Add(new DataPoint(fixtureCurrent, supplyV + Calculator.calcVoltDrop(cable, fixtureCurrent / 1000, cableLength)));
                    }
                    series.Points.Add(new DataPoint(step * i * 1000, voltage));


                }

                plotModel.Series.Add(series);
                plotModel.Axes.Add(voltageAxis);
                plotModel.Axes.Add(currentAxis);
                plotModel.PlotAreaBorderThickness = new OxyThickness(3, 3, 3, 3);

                // If any parse or calculation above throws, the catch is reached before this line
                // and the view's Model is not replaced.
                plotmodel.Model = plotModel;
            }
          
            catch (Exception)
            {
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();


        }

        protected override async void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);



            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;

                // Both orientations run the same steps: rebuild the chart, then size the view to
                // the new page size less a margin.
                if (width > height)
                {
                    Init();

                    plotmodel.HeightRequest = height - 80;
                    plotmodel.WidthRequest = width - 50;
                    plotmodel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    plotmodel.VerticalOptions = LayoutOptions.CenterAndExpand;

                }
                else
                {
                    Init();

                    plotmodel.HeightRequest = height - 80;
                    plotmodel.WidthRequest = width - 50;
                    plotmodel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    plotmodel.VerticalOptions = LayoutOptions.CenterAndExpand;
                }
            }

        }

        async void AboutBtn_Clicked(System.Object sender, System.EventArgs e)
        {
            // The About popup is shown with animation.
            await PopupNavigation.Instance.PushAsync(new About(), true);
        }
    }
}
