/*
 * Holds a gauge number together with its resistance, current limit and diameter, which are looked
 * up once in the constructor and then only read through getters.
 */
namespace dratevex.Calculators
{
    public sealed class Cable
    {
        private readonly int awg;               //wire thickness awg
        private readonly double resistance;     //ohm per km
        private readonly double maxCurrent;     //A
        private readonly double diameter;


        /// <summary>
        /// An unlisted gauge is still accepted, and each of the three looked-up values becomes 0.1.
        /// </summary>
        public Cable(int awg)
        {
            this.awg = awg;
            this.resistance = CabProperties.whatResistance(awg);
            this.maxCurrent = CabProperties.whatMaxCurrent(awg);
            this.diameter = CabProperties.whatDiameter(awg);
        }
        public int getAwg()
        {
            return this.awg;
        }
        public double getResistance()
        {
            return resistance;
        }
        public double getMaxCurrent()
        {
            return maxCurrent;
        }
        public double getDiameter()
        {
            return diameter;
        }
    }
}
