/*
 * Turns picker selections for cable gauge, fixture voltage, distance and LED current into display
 * strings for a cable voltage-drop calculation, with Cable supplying per-gauge resistance and
 * current limit and Calculator supplying voltage drop and LED counts. performStandardCalculation
 * and performAdvancedCalculation each build a new Cable from Cable_AWG_Diameter_Picker and keep it
 * in the cable field, which performCustomCalculation reuses, so one of those two must run first.
 * Every method writes its formatted results into the public string properties for the view to
 * read. The advanced path also refills the shared maxLed list with distance and LED-count rows,
 * whose count depends on the device idiom.
 */
using dratevex.Data;
using Rg.Plugins.Popup.Pages;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace dratevex.Calculators
{
    public class PerformCalculation : INotifyPropertyChanged
    {

        /// <summary>
        /// The picker properties hold the displayed text of each selection, unit included; each
        /// method strips the unit before parsing. The gauge is an int passed straight to the Cable
        /// constructor.
        /// </summary>
        public int Cable_AWG_Diameter_Picker { get; set; }
        public string Fixture_Voltage_Picker { get; set; }
        public string Distance_Picker { get; set; }
        public string LED_Forward_Current_Picker { get; set; }
        public string F_Current_Range_Picker { get; set; }
        public string forVoltage { get; set; }
        public string driverVoltage { get; set; }
        private const int FIXTURE_VOLTAGE_CUSTOM_ELEMENT = 5;
        private const int DISTANCE_CUSTOM_ELEMENT = 5;
        private const int LED_FORWARD_CURRENT_CUSTOM_ELEMENT = 7;

        /// <summary>
        /// Stays null until performStandardCalculation or performAdvancedCalculation has run.
        /// </summary>
        Cable cable;
        internal string cableResult;
        MaxLedsList _maxLeds;
        public string max_current_title { get; set; }
        public string max_current_value { get; set; }
        public string resistance_value { get; set; }
        public string voltage_drop_distance_value { get; set; }
        public string voltage_drop_value { get; set; }
        public string driver_voltage_value { get; set; }
        string StandardResult { get; set; }
        string CustomResult { get; set; }
        /// <summary>
        /// The same instance is cleared and refilled on each performAdvancedCalculation call, so a
        /// caller holding an earlier return value sees the new rows.
        /// </summary>
        public MaxLedsList maxLed = new MaxLedsList();

        public string performStandardCalculation()
        {
            int awg_size_picker = Cable_AWG_Diameter_Picker;
            // Every non-digit is removed, so "12V" becomes "12" and "350mA" becomes "350". Text
            // with no digits leaves an empty string, and Double.Parse then throws FormatException.
            string fixture_voltage_picker_number_only = Regex.Replace(Fixture_Voltage_Picker, "[^\\d]", string.Empty);
            string distance_picker_number_only = Regex.Replace(Distance_Picker, "[^\\d]", string.Empty);
            string led_forward_current_picker_number_only = Regex.Replace(LED_Forward_Current_Picker, "[^\\d]", string.Empty);
            string led_current_range_picker_number_only = Regex.Replace(F_Current_Range_Picker, "[^\\d]", string.Empty);
            cable = new Cable(awg_size_picker);
            double fixture_voltage_double = Double.Parse(fixture_voltage_picker_number_only);
            // Metres become kilometres for calcVoltDrop (50 → 0.05). The length is turned back
            // into whole metres for display further down.
            double cable_length_km_double = (Double.Parse(distance_picker_number_only)) / 1000;
            // Milliamps become amps: 350 mA → 0.35.
            double led_forward_current_double_A = (Double.Parse(led_forward_current_picker_number_only)) / 1000;
            double led_current_range_double = (Double.Parse(led_current_range_picker_number_only)) / 1000;
            double resistance = cable.getResistance();
            string res_str = resistance.ToString();
            res_str = res_str + " Ω/km";
            resistance_value = res_str;

            // A current equal to the cable limit counts as over it and sets "Red".
            if (led_forward_current_double_A >= cable.getMaxCurrent())
            {
                max_current_title = "Red";
            } else
            {
                max_current_title = "Black";
            }
            double max_current = cable.getMaxCurrent();
            string max_current_str = max_current.ToString();
            max_current_str = max_current_str + " A";
            max_current_value = max_current_str;

            var voltage_drop = Calculator.calcVoltDrop(cable, led_forward_current_double_A, cable_length_km_double);
            int distance_distance_int = (int)Math.Round(cable_length_km_double * 1000);
            string distance_distance_string = distance_distance_int.ToString();
            distance_distance_string = distance_distance_string + "m";
            voltage_drop_distance_value = distance_distance_string;
            // Rounds to two decimals: 0.8437 becomes 84.37, is rounded to 84, and gives 0.84.
            // Math.Round rounds halves to even by default.
            double voltage_drop_round = (Math.Round(voltage_drop * 100)) / 100;
            string voltage_drop_round_str = voltage_drop_round.ToString();
            voltage_drop_value = voltage_drop_round_str + "V";
            // The unrounded drop is added, and only the sum is rounded. For example, a 12 V
            // fixture and a 0.84 V drop at 50 m give "At cable length 50m driver Voltage needs to
            // be 12.84V".
            double driver_voltage = fixture_voltage_double + voltage_drop;
            StandardResult = $"At cable length " + (int)Math.Round(cable_length_km_double * 1000);
            StandardResult = StandardResult + "m" + $" driver Voltage needs to be " + (Math.Round(driver_voltage * 100) / 100 + "V");
            return StandardResult;
        }

        /// <summary>
        /// The arguments must already be plain numbers, because no unit is stripped and "12V" makes
        /// Double.Parse throw. If neither of the other methods ran first, cable is null and
        /// getResistance throws NullReferenceException. max_current_title is left unchanged.
        /// </summary>
        public string performCustomCalculation(string fixture_voltage_picker_number_only, string distance_picker_number_only, string led_forward_current_picker_number_only)
        {
            double fixture_voltage_double = Double.Parse(fixture_voltage_picker_number_only);
            double cable_length_km_double = (Double.Parse(distance_picker_number_only)) / 1000;
            double led_forward_current_double_A = (Double.Parse(led_forward_current_picker_number_only)) / 1000;
            double resistance = cable.getResistance();
            string res_str = resistance.ToString();
            res_str = res_str + " Ω/km";
            resistance_value = res_str;
            double led_current_range_double = led_forward_current_double_A;

            double max_current = cable.getMaxCurrent();
            string max_current_str = max_current.ToString();
            max_current_str = max_current_str + " A";
            max_current_value = max_current_str;

            var voltage_drop = Calculator.calcVoltDrop(cable, led_forward_current_double_A, cable_length_km_double);
            int distance_distance_int = (int)Math.Round(cable_length_km_double * 1000);
            string distance_distance_str = distance_distance_int.ToString();
            distance_distance_str = distance_distance_str + "m";
            voltage_drop_distance_value = distance_distance_str;
            double voltage_drop_round = (Math.Round(voltage_drop * 100)) / 100;
            string voltage_drop_round_str = voltage_drop_round.ToString();
            voltage_drop_value = voltage_drop_round_str + "V";
            double driver_voltage = fixture_voltage_double + voltage_drop;
            CustomResult = $"At cable length " + (int)Math.Round(cable_length_km_double * 1000);
            CustomResult = CustomResult + "m" + $" driver Voltage needs to be " + (Math.Round(driver_voltage * 100) / 100 + "V");
            return CustomResult;
        }


        /// <summary>
        /// Here F_Current_Range_Picker holds a distance tolerance such as "±20m", and the result
        /// lists how many LEDs Calculator allows at distances from picked minus tolerance to picked
        /// plus tolerance.
        /// </summary>
        public MaxLedsList performAdvancedCalculation()
        {
            
            int awg_size_picker = Cable_AWG_Diameter_Picker;
            // Units are removed by literal Replace, so decimals survive: forVoltage "3.2V" parses
            // as 3.2.
            string led_forward_current_picker_number_only = LED_Forward_Current_Picker.Replace("mA", "");
            string supplied_voltage_str = driverVoltage.Replace("V", "");
            string forwardVoltage = forVoltage.Replace("V", "");
            cable = new Cable(awg_size_picker);
            double led_forward_current_double_A = (Double.Parse(led_forward_current_picker_number_only)) / 1000;
            double supplied_voltage = Double.Parse(supplied_voltage_str);
            double forvoltage = Double.Parse(forwardVoltage);
            double resistance = cable.getResistance();
            string res_str = resistance.ToString();
            res_str = res_str + " Ω/km";
            resistance_value = res_str;

            double max_current = cable.getMaxCurrent();
            string max_current_str = max_current.ToString();
            max_current_str = max_current_str + " A";
            max_current_value = max_current_str;

            // The shown drop is computed for a fixed 0.1 km of cable, not the picked distance. The
            // "0.00" format gives the two decimals, so 0.8437 shows as "0.84 V".
            var voltage_drop = (Calculator.calcVoltDrop(cable, led_forward_current_double_A, 0.1) * 100 )/ 100;
            string voltage_drop_str = voltage_drop.ToString("0.00");
            voltage_drop_value = voltage_drop_str + " V";
            double cable_length_km_double = 0.0;
            string distance_number_only = Distance_Picker.Replace("m", "");
            cable_length_km_double = (Double.Parse(distance_number_only)) / 1000;
            // "±20m" becomes "20". With a picked "50m", the upper row uses 50 + 20 = 70 m, which
            // is 0.07 km.
            string distance_range_number_only = F_Current_Range_Picker.Replace("±", "").Replace("m", "");
            double distance_range_km_double = (Double.Parse(distance_range_number_only)) / 1000;

            string MaxLedsForKmInput = Convert.ToString(Calculator.calcMaxLeds(cable, led_forward_current_double_A, supplied_voltage, forvoltage, cable_length_km_double));

            string MaxLedsForUpperLimit = Convert.ToString(Calculator.calcMaxLeds(cable, led_forward_current_double_A, supplied_voltage, forvoltage, (Convert.ToDouble(distance_range_number_only) + Convert.ToDouble(distance_number_only.Trim())) / 1000));


            // Clamped at zero so the lower row never uses a negative length: 10 m ± 20 m gives 0
            // m, not -10 m.
            double minDistance = Convert.ToDouble(distance_number_only.Trim()) - Convert.ToDouble(distance_range_number_only);
            if (minDistance < 0)
            {
                minDistance = 0;
            }

            string maxLedsForMinPos = Convert.ToString(Calculator.calcMaxLeds(cable, led_forward_current_double_A, supplied_voltage, forvoltage, (minDistance) / 1000));

            maxLed.Clear();

            // These are quarter steps. For 50 m ± 20 m both steps are 5 m, giving rows at 35, 40
            // and 45 m, then 55, 60 and 65 m. After clamping, 10 m ± 20 m gives 2.5 m below and 5
            // m above. Convert.ToInt32 needs whole-number texts, or it throws FormatException.
            double RangeBetweenMinToPicker = ((cable_length_km_double * 1000) - (minDistance)) / 4;
            double RangeBetweenPickerToMax = ((Convert.ToInt32(distance_range_number_only)) + Convert.ToInt32(distance_number_only.Trim()) - (cable_length_km_double * 1000)) / 4;

            // Phones get four rows: header, lower end, picked distance and upper end. Other idioms
            // add three stepped rows on each side, for ten in all. The picked row is bold at micro
            // size plus 2, and the others use micro size minus 2.
            if (Device.Idiom == TargetIdiom.Phone)
            {
                maxLed.Add(new MaxLedObj() { lblTextUp = "Distance", lblTextDown = "No of Leds", FontAttUp = FontAttributes.Bold, FontAttDown = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) });

                maxLed.Add(new MaxLedObj() { lblTextUp = Convert.ToString(minDistance) + "m", lblTextDown = maxLedsForMinPos, FontAttUp = FontAttributes.None, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) - 2 });

                maxLed.Add(new MaxLedObj() { lblTextUp = Distance_Picker, lblTextDown = MaxLedsForKmInput, FontAttUp = FontAttributes.Bold, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) + 2 });

                maxLed.Add(new MaxLedObj() { lblTextUp = (Convert.ToInt32(distance_range_number_only) + Convert.ToInt32(distance_number_only.Trim())) + "m", lblTextDown = MaxLedsForUpperLimit, FontAttUp = FontAttributes.None, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) - 2 });
            }
            else
            {
                maxLed.Add(new MaxLedObj() { lblTextUp = "Distance", lblTextDown = "No of Leds", FontAttUp = FontAttributes.Bold, FontAttDown = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) });

                maxLed.Add(new MaxLedObj() { lblTextUp = Convert.ToString(minDistance) + "m", lblTextDown = maxLedsForMinPos, FontAttUp = FontAttributes.None, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) - 2 });

                // i stops at 3, so the end rows come only from the separately computed values.
                for (int i = 1; i < 4; i++)
                {
                    maxLed.Add(new MaxLedObj() { lblTextUp = (minDistance + RangeBetweenMinToPicker * i).ToString("0.0") + "m", lblTextDown = Calculator.calcMaxLeds(cable, led_forward_current_double_A, supplied_voltage, forvoltage, (minDistance + RangeBetweenMinToPicker * i) / 1000).ToString(), FontAttUp = FontAttributes.None, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) - 2 });
                }

                maxLed.Add(new MaxLedObj() { lblTextUp = Distance_Picker, lblTextDown = MaxLedsForKmInput, FontAttUp = FontAttributes.Bold, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) + 2 });

                for (int i = 1; i < 4; i++)
                {
                    maxLed.Add(new MaxLedObj() { lblTextUp = (((cable_length_km_double * 1000) + (RangeBetweenPickerToMax * i))).ToString("0.0") + "m", lblTextDown = Calculator.calcMaxLeds(cable, led_forward_current_double_A, supplied_voltage, forvoltage, (((cable_length_km_double * 1000) + (RangeBetweenPickerToMax * i))) / 1000).ToString(), FontAttUp = FontAttributes.None, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) - 2 });
                }

                maxLed.Add(new MaxLedObj() { lblTextUp = (Convert.ToInt32(distance_range_number_only) + Convert.ToInt32(distance_number_only.Trim())) + "m", lblTextDown = MaxLedsForUpperLimit, FontAttUp = FontAttributes.None, FontAttDown = FontAttributes.None, FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) - 2 });
            }

            return maxLed;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the handler before the null check stops a concurrent unsubscribe from nulling it
        /// between the check and the call. CallerMemberName supplies the calling member's name when
        /// no name is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
