/*
 * Looks up the electrical and physical properties of a wire gauge number from three lookup tables.
 * Each method switches on the gauge and returns the matching array entry. Any gauge without a
 * case, including negative ones, gets 0.1 instead of an error. Cable calls all three methods once,
 * when it is constructed.
 */
namespace dratevex.Calculators
{
    public sealed class CabProperties
    {
        /// <summary>
        /// Sixteen entries in ohm per km, where the index equals the gauge from 0 to 15.
        /// </summary>
        private static double[] ResistanceValue = { 2.598, 3.277, 5.61, 5.211, 9.01, 10.45, 16.5, 13.17, 25.8, 20.95, 52.96, 48.00, 96.00, 190.00, 84.22, 133.90 };
        /// <summary>
        /// Sixteen entries in amps, lined up by gauge with ResistanceValue.
        /// </summary>
        private static double[] MaxCurrent = { 19.00, 15.00, 15.00, 9.30, 11.00, 4.70, 8.00, 3.70, 6.00, 2.30, 0.92, 2.00, 1.00, 0.50, 0.577, 0.361 };
        /// <summary>
        /// Only twelve entries, so the index here does not equal the gauge, and whatDiameter maps
        /// gauges to positions.
        /// </summary>
        private static double[] Diameter = {2.90576, 2.588, 2.05232, 1.45034, 1.29032, 1.02362, 0.64516, 2.0653, 1.0326,0.5163, 0.51054, 0.40386 };

        /// <summary>
        /// For example, gauge 4 returns 9.01, while gauge 16 or -1 falls through to 0.1.
        /// </summary>
        public static double whatResistance(int awg)
        {
            switch (awg)
            {
                case 0: return ResistanceValue[0];      //ohm per km
                case 1: return ResistanceValue[1];
                case 2: return ResistanceValue[2];
                case 3: return ResistanceValue[3];
                case 4: return ResistanceValue[4];
                case 5: return ResistanceValue[5];
                case 6: return ResistanceValue[6];
                case 7: return ResistanceValue[7];
                case 8: return ResistanceValue[8];
                case 9: return ResistanceValue[9];
                case 10: return ResistanceValue[10];
                case 11: return ResistanceValue[11];
                case 12: return ResistanceValue[12];
                case 13: return ResistanceValue[13];
                case 14: return ResistanceValue[14];
                case 15: return ResistanceValue[15];
                default: return 0.1;
            }
        }
        /// <summary>
        /// The 0.1 fallback has the same value as in whatResistance, so an unknown gauge gives both
        /// a resistance and a current of 0.1.
        /// </summary>
        public static double whatMaxCurrent(int awg)
        {
            switch (awg)
            {
                case 0: return MaxCurrent[0];           //A
                case 1: return MaxCurrent[1];
                case 2: return MaxCurrent[2];
                case 3: return MaxCurrent[3];
                case 4: return MaxCurrent[4];
                case 5: return MaxCurrent[5];
                case 6: return MaxCurrent[6];
                case 7: return MaxCurrent[7];
                case 8: return MaxCurrent[8];
                case 9: return MaxCurrent[9];
                case 10: return MaxCurrent[10];
                case 11: return MaxCurrent[11];
                case 12: return MaxCurrent[12];
                case 13: return MaxCurrent[13];
                case 14: return MaxCurrent[14];
                case 15: return MaxCurrent[15];
                default: return 0.1;
            }
        }

        /// <summary>
        /// Gauges 2, 4, 6 and 8 have no case and return 0.1; gauge 3 reads Diameter[2] (2.05232)
        /// and gauge 10 reads Diameter[6] (0.64516).
        /// </summary>
        public static double whatDiameter(int awg)
        {
            switch (awg)
            {
                case 0: return Diameter[0];
                case 1: return Diameter[1];
                case 3: return Diameter[2];
                case 5: return Diameter[3];
                case 7: return Diameter[4];
                case 9: return Diameter[5];
                case 10: return Diameter[6];
                case 11: return Diameter[7];
                case 12: return Diameter[8];
                case 13: return Diameter[9];
                case 14: return Diameter[10];
                case 15: return Diameter[11];
                default: return 0.1;
            }
        }

    }
}
