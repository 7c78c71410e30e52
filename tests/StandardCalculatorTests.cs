/*
 * Drives the standard calculator from the StandCal tile and checks its texts, its two tables, its
 * two graphs and a direct custom calculation against figures worked by hand. Open realises one
 * Picker per row of standardCol, in row order: 0 cable, 1 fixture voltage, 2 distance, 3 LED
 * current, 4 current range. Setting SelectedIndex therefore updates the view model as a user's
 * pick would. The show commands push pages whose CollectionView or PlotView model is read back,
 * and Green lists the indexes of highlighted rows.
 */
using System.Collections.Generic;
using System.Linq;
using dratevex.Data;
using dratevex.ViewModel;
using dratevex.Views;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace dratevex.Tests
{
    // Figures worked out by hand from Calculators/: gauge 0 is 2.598 Ω/km and 19 A, gauge 13 is
    // 190 Ω/km and 0.5 A; the drop is current × resistance × km × 2.
    public class StandardCalculatorTests
    {
        /// <summary>Opens the standard calculator from the main page and realises its picker rows.</summary>
        static (StandardCalculationViewModel vm, Picker[] pickers) Open()
        {
            var page = Host.Open<StandardCalculation>("StandCal");
            var vm = (StandardCalculationViewModel)page.BindingContext;
            var collection = page.FindByName<CollectionView>("StandardCollection");
            // pickers[i] is the Picker bound to vm.standardCol[i].
            return (vm, vm.standardCol.Select(row => Host.Realize(collection, row)).ToArray());
        }

        [Fact]
        public void PickingValuesRecalculates()
        {
            var (vm, pickers) = Open();
            // The defaults are gauge 0, 12 V, 20m and 350 mA. The drop is 0.35 × 2.598 × 0.02 × 2
            // = 0.036 V, shown as 0.04V, so the driver needs 12.04V.
            Assert.Equal(("@20m", "2.598 Ω/km", "19 A", "0.04V", "Black"), (vm.voltageDrop, vm.cableResistance, vm.cableCurrent, vm.cableVoltage, vm.maxCurrentClr));
            Assert.Equal("At cable length 20m driver Voltage needs to be 12.04V", vm.cableResult);

            // These pick gauge 13, 24 V, 30m and 500 mA.
            pickers[0].SelectedIndex = 13;
            pickers[1].SelectedIndex = 2;
            pickers[2].SelectedIndex = 3;
            pickers[3].SelectedIndex = 3;
            // 500 mA reaches gauge 13's 0.5 A: 0.5 × 190 × 0.03 × 2 = 5.7 V.
            Assert.Equal(("@30m", "190 Ω/km", "0.5 A", "5.7V", "Red"), (vm.voltageDrop, vm.cableResistance, vm.cableCurrent, vm.cableVoltage, vm.maxCurrentClr));
            // 24 V plus the 5.7 V drop gives 29.7 V.
            Assert.Equal("At cable length 30m driver Voltage needs to be 29.7V", vm.cableResult);

            // Back at 350 mA, below gauge 13's 0.5 A, the colour returns to Black, and 0.35 × 190
            // × 0.03 × 2 = 3.99 V.
            pickers[3].SelectedIndex = 2;
            Assert.Equal(("3.99V", "Black"), (vm.cableVoltage, vm.maxCurrentClr));
        }

        [Fact]
        public void CustomValueIsAddedAndCancelStepsBack()
        {
            var (vm, pickers) = Open();
            // Index 5 is Custom in the fixture voltage list.
            pickers[1].SelectedIndex = 5;
            Host.EnterCustom(Host.Popup("Enter Fixture Voltage (V)"), "30");
            Assert.Equal(new[] { "5 V", "12 V", "24 V", "36 V", "48 V", "30 V", "Custom" }, vm.standardCol[1].picker);
            Assert.Equal("30 V", pickers[1].SelectedItem);
            // 30 V plus the default 20m drop of 0.036 V gives 30.04V.
            Assert.Equal("At cable length 20m driver Voltage needs to be 30.04V", vm.cableResult);

            pickers[2].SelectedIndex = 5;
            // Cancelling the Custom distance selects 50m, the item just before Custom.
            Host.Click(Host.Popup("Enter Distance (m)"), "Cancel");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.Equal("50m", pickers[2].SelectedItem);
            // 0.35 × 2.598 × 0.05 × 2 = 0.091 V, so 30 + 0.091 → 30.09V.
            Assert.Equal("At cable length 50m driver Voltage needs to be 30.09V", vm.cableResult);
        }

        [Fact]
        public void TableStepsCurrentAndDistance()
        {
            var (vm, _) = Open();
            vm.ShowTableCommand.Execute(null);
            var table = Assert.IsType<TableStandardPage>(Host.Navigation.CurrentPage);

            // A header, 0 … 400 mA in 20 mA steps, and 350 mA's own row between 340 and 360.
            var current = (IList<StandTableObj>)table.FindByName<CollectionView>("StandTblCol").ItemsSource;
            Assert.Equal(23, current.Count);
            // Index 1 is 0 mA, and 18, 19 and 20 are 340, 350 and 360 mA, so the chosen current
            // sits in order among the steps.
            Assert.Equal(new[] { 0.0, 340, 350, 360, 400 }, new[] { 1, 18, 19, 20, 22 }.Select(i => System.Math.Round(double.Parse(current[i].Up), 6)));
            // Row 19 is 12 + 0.35·2.598·0.02·2 = 12.036 V, and the 400 mA row is 12 + 0.042 =
            // 12.042 V, both shown to three decimals.
            Assert.Equal(("12.036", "12.042"), (current[19].Down, current[22].Down));
            // Only the chosen 350 mA row is highlighted.
            Assert.Equal(new[] { 19 }, Green(current));

            var distance = (IList<StandTableObj>)table.FindByName<CollectionView>("distanceTblCol").ItemsSource;
            // The header comes first, then 0m at index 1, with the chosen 20m last at index 11.
            Assert.Equal(12, distance.Count);
            Assert.Equal(("0m", "20m"), (distance[1].Up, distance[11].Up));
            Assert.Equal(12.036372, double.Parse(distance[11].Down), 6);
            // Only the row of the chosen distance is highlighted.
            Assert.Equal(new[] { 11 }, Green(distance));
        }

        [Fact]
        public void IfGraphPlotsVoltageAgainstCurrentInsideItsAxes()
        {
            var (vm, _) = Open();
            vm.ShowGraphCommand.Execute(null);
            PlotModel model = Host.LaidOut(Assert.IsType<ChartStandardPage>(Host.Navigation.CurrentPage)).FindByName<PlotView>("plotmodel").Model;
            ((IPlotModel)model).Update(true);

            var points = ((LineSeries)Assert.Single(model.Series)).Points;
            // There are 22 points against the table's 23 rows, which include a header. points[18]
            // is therefore the table's row 19: 350 mA at 12.036372 V.
            Assert.Equal(22, points.Count);
            Assert.Equal(350, points[18].X);
            Assert.Equal(12.036372, points[18].Y, 6);
            Axis bottom = model.Axes.Single(a => a.Position == AxisPosition.Bottom);
            Axis left = model.Axes.Single(a => a.Position == AxisPosition.Left);
            Assert.Equal(("Current (mA)", "Voltage (V)"), (bottom.Title, left.Title));
            // Every point must lie inside both axes' computed ranges, so none falls off the plot.
            Assert.All(points, p => Assert.InRange(p.X, bottom.ActualMinimum, bottom.ActualMaximum));
            Assert.All(points, p => Assert.InRange(p.Y, left.ActualMinimum, left.ActualMaximum));
        }

        [Fact]
        public void VfGraphPlotsVoltageAlongTheDistance()
        {
            var (vm, _) = Open();
            vm.ShowVfGraphCommand.Execute(null);
            PlotModel model = Host.LaidOut(Assert.IsType<ChartStandardPageVFDrop>(Host.Navigation.CurrentPage)).FindByName<PlotView>("plotmodel").Model;

            var points = ((LineSeries)Assert.Single(model.Series)).Points;
            // There are 21 points at x = 0 to 20, rising from the bare 12 V to 12.036372 V at the
            // chosen 20m.
            Assert.Equal(Enumerable.Range(0, 21).Select(x => (double)x), points.Select(p => p.X));
            Assert.Equal((12, 12.036372), (points[0].Y, System.Math.Round(points[20].Y, 6)));
        }

        [Fact]
        public void CustomCalculationUsesTheChosenCable()
        {
            var (vm, pickers) = Open();
            // Picking gauge 13 on the page must also set the cable that vm.calc uses for its own
            // calculation.
            pickers[0].SelectedIndex = 13;

            // 0.7 × 190 × 0.05 × 2 = 13.3 V over 50 m.
            Assert.Equal("At cable length 50m driver Voltage needs to be 37.3V", vm.calc.performCustomCalculation("24", "50", "700"));
            // 24 + 13.3 = 37.3 V. The calculator keeps that call's figures in its text properties:
            // gauge 13's values, the drop and the distance.
            Assert.Equal(("190 Ω/km", "0.5 A", "13.3V", "50m"), (vm.calc.resistance_value, vm.calc.max_current_value, vm.calc.voltage_drop_value, vm.calc.voltage_drop_distance_value));
        }

        /// <summary>
        /// Returns the indexes of rows with the #ccffde background, counting the header as index 0.
        /// </summary>
        static IEnumerable<int> Green(IList<StandTableObj> rows) =>
            Enumerable.Range(0, rows.Count).Where(i => rows[i].backClr == Color.FromHex("#ccffde"));
    }
}
