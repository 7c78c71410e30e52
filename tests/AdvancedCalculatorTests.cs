/*
 * Drives the advanced calculator from the main page's tile, as a user would, and checks its
 * figures against values worked by hand. Open builds a fresh App through Host and realises one
 * Picker per row of advancedCol, in row order, so setting SelectedIndex flows through the bindings
 * into the view model and recalculates MaxLeds. Rows flattens that table to "distance count"
 * strings, header first. ShowTable and ShowChart push new pages, and the tests read back their
 * ItemsSource or plot model.
 */
using System.Collections.Generic;
using System.Linq;
using dratevex.Data;
using dratevex.ViewModel;
using dratevex.Views;
using OxyPlot.Series;
using OxyPlot.Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace dratevex.Tests
{
    // Figures worked out by hand from Calculators/. At the start (gauge 0, 2.598 Ω/km, 350 mA,
    // 3.20V per LED, 24.00V driver, 30m ±10m): floor((24 − 0.35·2.598·d·2)/3.2) = 7 LEDs for
    // d from 0.02 to 0.04 km.
    public class AdvancedCalculatorTests
    {
        /// <summary>Opens the advanced calculator from the main page and realises its picker rows.</summary>
        static (AdvancedCalculationViewModel vm, Picker[] pickers) Open(TargetIdiom idiom = TargetIdiom.Phone)
        {
            // Host.Open starts a new App at the given idiom and taps the AdvanCal tile, so each
            // test begins from the default rows.
            var page = Host.Open<AdvancedCalculation>("AdvanCal", idiom);
            var vm = (AdvancedCalculationViewModel)page.BindingContext;
            var collection = page.FindByName<CollectionView>("AdvancedCollection");
            // pickers[i] is bound to vm.advancedCol[i]: 0 cable, 1 current, 2 volts per LED, 3
            // driver voltage, 4 distance, 5 range.
            return (vm, vm.advancedCol.Select(row => Host.Realize(collection, row)).ToArray());
        }

        /// <summary>
        /// Joins each column's two texts, so the header column reads "Distance No of Leds".
        /// </summary>
        static string[] Rows(MaxLedsList maxLeds) => maxLeds.Select(m => m.lblTextUp + " " + m.lblTextDown).ToArray();

        /// <summary>Shows the table page and returns its rows, header first.</summary>
        static IList<StandTableObj> ShowTable(AdvancedCalculationViewModel vm)
        {
            vm.ShowTable.Execute(null);
            var table = Assert.IsType<TableAdvancedPage>(Host.Navigation.CurrentPage);
            return (IList<StandTableObj>)table.FindByName<CollectionView>("AdvTblCol").ItemsSource;
        }

        [Fact]
        public void PickingValuesRecalculatesMaxLeds()
        {
            var (vm, pickers) = Open();
            Assert.Equal(("2.598 Ω/km", "19 A", "0.18 V"), (vm.cableResistance, vm.cableCurrent, vm.cableVoltage));
            // Around 30m with ±10m, the columns are 20m, 30m and 40m. At 40m the drop is
            // 0.35·2.598·0.04·2 = 0.073 V, and (24 − 0.073)/3.2 = 7.48 → 7.
            Assert.Equal(new[] { "Distance No of Leds", "20m 7", "30m 7", "40m 7" }, Rows(vm.MaxLeds));

            // The indexes follow the row lists: gauge 13, 500 mA, 3.00V, 36.00V, 10m and ±20m.
            pickers[0].SelectedIndex = 13;
            pickers[1].SelectedIndex = 3;
            pickers[2].SelectedIndex = 2;
            pickers[3].SelectedIndex = 2;
            pickers[4].SelectedIndex = 0;
            pickers[5].SelectedIndex = 2;
            // 190 Ω/km, 500 mA, 3.00V per LED, 36.00V driver, 10m ±20m: the lower end is clamped
            // at 0m; at 30m floor((36 − 0.5·190·0.03·2)/3) = 10.
            Assert.Equal(("190 Ω/km", "0.5 A", "19.00 V"), (vm.cableResistance, vm.cableCurrent, vm.cableVoltage));
            // At 0m, 36/3 = 12. At 10m the drop is 0.5·190·0.01·2 = 1.9, so (36 − 1.9)/3 = 11.37 →
            // 11.
            Assert.Equal(new[] { "Distance No of Leds", "0m 12", "10m 11", "30m 10" }, Rows(vm.MaxLeds));
        }

        [Fact]
        public void TabletShowsQuarterSteps()
        {
            var (vm, _) = Open(TargetIdiom.Tablet);
            // Eight steps of 2.5m span ±10m. Only 20m, 30m and 40m print without a decimal; the
            // steps between print with one, even 25.0m.
            Assert.Equal(new[] { "Distance", "20m", "22.5m", "25.0m", "27.5m", "30m", "32.5m", "35.0m", "37.5m", "40m" }, vm.MaxLeds.Select(m => m.lblTextUp));
        }

        [Fact]
        public void CustomValueIsAddedAndCancelStepsBack()
        {
            var (vm, pickers) = Open();
            // Index 4 is Custom in the driver voltage list, so picking it opens the driver voltage
            // popup.
            pickers[3].SelectedIndex = 4;
            // EnterCustom first tries OK on an empty entry, then enters 30. The value is inserted
            // just before Custom as "30 V" and selected.
            Host.EnterCustom(Host.Popup("Enter Driver Voltage (V)"), "30");
            Assert.Equal(new[] { "12.00V", "24.00V", "36.00V", "48.00V", "30 V", "Custom" }, vm.advancedCol[3].picker);
            Assert.Equal("30 V", pickers[3].SelectedItem);
            // MaxLeds[2] is the 30m column: floor((30 − 0.35·2.598·0.03·2)/3.2) = floor(9.36) = 9.
            Assert.Equal("9", vm.MaxLeds[2].lblTextDown);

            // Index 5 is Custom in the forward voltage list. Cancelling selects 3.40V, the item
            // just before Custom, not the earlier 3.20V.
            pickers[2].SelectedIndex = 5;
            Host.Click(Host.Popup("Enter Forward Voltage (V)"), "Cancel");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.Equal("3.40V", pickers[2].SelectedItem);
            // (30 − 0.055)/3.4 = 8.81 → 8, still with the custom 30 V driver.
            Assert.Equal("8", vm.MaxLeds[2].lblTextDown);

            // The table reads the custom "30 V" as the page does, at each of the page's distances.
            var rows = ShowTable(vm);
            // Skip(1) drops the header. Each page column must match exactly one table row with the
            // same distance text.
            Assert.All(vm.MaxLeds.Skip(1), m => Assert.Equal(m.lblTextDown, rows.Single(r => r.Up == m.lblTextUp).Down));
        }

        [Fact]
        public void TableMarksTheChosenDistance()
        {
            var (vm, _) = Open();
            var rows = ShowTable(vm);
            // There are 21 rows, one per metre from 20m to 40m. Every row gives 7, since even
            // 40m's 0.073 V drop leaves the count at 7.48.
            Assert.Equal(Enumerable.Range(20, 21).Select(d => d + "m 7"), rows.Skip(1).Select(r => r.Up + " " + r.Down));
            // Only the chosen 30m row carries the #ccffde background.
            var green = rows.Where(r => r.backClr == Color.FromHex("#ccffde"));
            Assert.Equal("30m", Assert.Single(green).Up);
        }

        [Fact]
        public void GraphPlotsMaxLedsAlongTheDistance()
        {
            var (vm, _) = Open();
            vm.ShowChart.Execute(null);
            // LaidOut gives the chart page a 360×640 layout before its PlotView's model is read.
            var chart = Host.LaidOut(Assert.IsType<ChartAdvancedPage>(Host.Navigation.CurrentPage));

            var points = ((LineSeries)Assert.Single(chart.FindByName<PlotView>("plotmodel").Model.Series)).Points;
            // There is one point per metre from 20 to 40, each at 7 LEDs, matching the table.
            Assert.Equal(Enumerable.Range(20, 21).Select(d => (double)d), points.Select(p => p.X));
            Assert.All(points, p => Assert.Equal(7, p.Y));
        }
    }
}
