using dratevex.Calculators;
using Xunit;

namespace dratevex.Tests
{
    public class CalculatorTests
    {
        [Fact]
        public void VoltDropCountsTheWayThereAndBack()
        {
            Assert.Equal(1 * 2.598 * 0.1 * 2, Calculator.calcVoltDrop(new Cable(0), 1, 0.1), 10);
        }

        [Fact]
        public void MaxLedsFloorsAndClampsAtZero()
        {
            // 12 V less a 0.5196 V drop, at 3 V an LED: 3.83 → 3.
            Assert.Equal(3, Calculator.calcMaxLeds(new Cable(0), 1, 12, 3, 0.1));
            // A drop larger than the supply would give a negative count.
            Assert.Equal(0, Calculator.calcMaxLeds(new Cable(13), 1, 12, 3, 0.1));
        }

        [Fact]
        public void GaugeOutsideTheTableFallsBack()
        {
            var cable = new Cable(16);
            Assert.Equal((0.1, 0.1), (cable.getResistance(), cable.getMaxCurrent()));
            Assert.Equal(133.90, new Cable(15).getResistance());
        }
    }
}
