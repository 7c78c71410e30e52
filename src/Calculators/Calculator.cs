/*
 * Computes the voltage drop and the number of LEDs a cable run can feed, and both doubles the
 * distance.
 */
namespace dratevex.Calculators
{
    public class Calculator
    {
        public static double calcVoltDrop(Cable theCable, double ifLed, double distance)
        {
            return ifLed * theCable.getResistance() * distance * 2;
        }

        public static int calcMaxLeds(Cable theCable, double ifLed, double vLed, double vfLed, double distanceInKm)
        {
            // For example, 24 V minus 9.01×0.02×1×2 = 0.3604 leaves 23.6396, and 23.6396 divided
            // by 3 gives 7 after Floor.
            int leds = (int)System.Math.Floor((vLed - (theCable.getResistance() * ifLed * distanceInKm * 2)) / vfLed);
            if (leds <= 0)
            {
                leds = 0;
            }
            return leds;

        }

    }
}
