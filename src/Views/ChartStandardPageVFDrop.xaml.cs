/*
 * Shows a line chart of voltage against distance along a cable, built from the selections in the
 * standard calculation list passed in. The constructor keeps that list and sizes the chart view
 * from the main page. Init parses the picker text, computes 21 points through
 * Calculator.calcVoltDrop and assigns a new plot model to the view. OnSizeAllocated calls Init
 * whenever the page size changes, so the chart is rebuilt and resized on each rotation. The about
 * button opens a popup.
 */
using System;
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
    public partial class ChartStandardPageVFDrop : ContentPage
    {
        private StandardCalList standardCol;
        /// <summary>
        /// Last size seen by OnSizeAllocated; both start at 0, so the first allocation with any
        /// nonzero dimension triggers a build.
        /// </summary>
        private double width, height;
        /// <summary>
        /// Model built by Init; it differs only in case from plotmodel, the chart view from the
        /// XAML that displays it.
        /// </summary>
        private PlotModel plotModel;

        public ChartStandardPageVFDrop(StandardCalList standardCol)
        {
            InitializeComponent();

            this.standardCol = standardCol;

            TitleImage.Source = ImageSource.FromResource("ic_launcher", MainPage.Assembly);

            //Setting image source
            AboutBtn.ImageSource = new FontImageSource()
            {
                Size = 22,
                Color = Color.White,
                Glyph = "\uf129",
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]
            };

            // Keeps the chart 80 units shorter and 50 narrower than the main page, the same
            // margins OnSizeAllocated applies later.
            this.plotmodel.HeightRequest = Application.Current.MainPage.Height - 80;
            this.plotmodel.WidthRequest = Application.Current.MainPage.Width - 50;
        }

        public void Init()
        {
            this.plotmodel.BackgroundColor = Color.LightBlue;

            this.plotModel = new PlotModel();

            var voltageYAxis = new LinearAxis
            {
                Title = "Voltage (V)",
                Position = AxisPosition.Left,
                AxislineStyle = LineStyle.Solid,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IsPanEnabled = false,
                IsZoomEnabled = false
            };

            var distanceXAxis = new LinearAxis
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
                var series = new LineSeries()
                {
                    StrokeThickness = 3,
                    MarkerFill = OxyColors.DarkRed,
                    MarkerType = MarkerType.Circle,
                    MarkerSize = 4,
                    LineStyle = LineStyle.Solid,
                    LineLegendPosition = LineLegendPosition.Start,
                    Color = OxyColors.Black,
                    BrokenLineColor = OxyColors.LightCyan,
                };

                double fixtureCurrent = System.Convert.ToDouble(Regex.Replace(standardCol[3].PickerSelected, "[^\\d]", string.Empty));
                double currentRange = System.Convert.ToDouble(Regex.Replace(standardCol[4].PickerSelected, "[^\\d]", string.Empty));
                double supplyV = System.Convert.ToDouble(Regex.Replace(standardCol[1].PickerSelected, "[^\\d]", string.Empty));

                //Create cable, then calculate voltage drop
                Cable cable = new Cable(standardCol[0].pickerIndex);

                double totalDistance = System.Convert.ToDouble(Regex.Replace(standardCol[2].PickerSelected, "[^\\d]", string.Empty)) / 1000;

                // The axis floor is the supply voltage plus the drop returned for zero current
                // over the full distance.
                voltageYAxis.Minimum = supplyV + Calculator.calcVoltDrop(cable, 0, totalDistance);

                // Splitting the distance into 20 steps gives 21 points from 0 to the full
                // distance; for example, 100 gives steps of 5 at 0, 5, ..., 100.
                double distanceSplit = System.Convert.ToDouble(Regex.Replace(standardCol[2].PickerSelected, "[^\\d]", string.Empty)) / 20;

                for (int i = 0; i <= 20; i++)
                {
                    // The x value stays in the picker's units, while the calculator receives both
                    // current and distance divided by 1000; with 350 and 100, the last point
                    // passes 0.35 and 0.1.
                    series.Points.Add(new DataPoint(distanceSplit * i, Calculator.calcVoltDrop(cable, (fixtureCurrent/1000), (distanceSplit * i) / 1000) + supplyV));
                }

                plotModel.Series.Add(series);

                plotModel.Axes.Add(voltageYAxis);
                plotModel.Axes.Add(distanceXAxis);

                plotModel.PlotAreaBorderThickness = new OxyThickness(3,3,3,3);


                this.plotmodel.Model = this.plotModel;
            }

            catch (Exception) { }
        }

        //Change the layout properties when orientation changes
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            try
            {
                // Change orientation
                if (this.width != width || this.height != height)
                {
                    this.width = width;
                    this.height = height;

                    //Redraw the graph for landscape or portrait
                    if (width > height)  // Landscape
                    {
                        // Init replaces the whole model before the new size is requested, so the
                        // chart is redrawn fresh for the new orientation.
                        this.Init();

                        this.plotmodel.HeightRequest = height - 80;
                        this.plotmodel.WidthRequest = width - 50;

                        this.plotmodel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                        this.plotmodel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    }

                    else // Portrait
                    {
                        this.Init();

                        this.plotmodel.HeightRequest = height - 80;
                        this.plotmodel.WidthRequest = width - 50;

                        this.plotmodel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                        this.plotmodel.VerticalOptions = LayoutOptions.CenterAndExpand;
                    }
                }
            }

            catch (Exception) { }
        }

        #region Navigational button methods

        async private void AboutBtn_Clicked(object sender, EventArgs e)
        {
            // The second argument asks the popup to animate as it opens.
            await PopupNavigation.Instance.PushAsync(new About(), true);
        }
        #endregion
    }
}
