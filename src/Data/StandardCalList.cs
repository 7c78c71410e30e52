using System.Collections.ObjectModel;

namespace dratevex.Data
{
    /// <summary>
    /// The standard calculator's five picker rows, read by position: 0 cable gauge, 1 fixture
    /// voltage, 2 distance, 3 LED forward current, 4 forward current range. Each row's
    /// PickerSelected is the item at its pickerIndex.
    /// </summary>
    public class StandardCalList : ObservableCollection<Template>
    {
        public StandardCalList()
        {
            InitLists();
        }

        private void InitLists()
        {
            Add(CableRow());
            Add(new Template() { lblTitle = "Fixture Voltage", pickerName = "Voltage", picker = new ObservableCollection<string> { "5 V", "12 V", "24 V", "36 V", "48 V", "Custom" }, PickerSelected = "12 V", pickerIndex = 1, PickerWidth = "120", TxtColour = "Black" });
            Add(new Template() { lblTitle = "Distance", pickerName = "Distance", picker = new ObservableCollection<string> { "5m", "10m", "20m", "30m", "50m", "Custom" }, PickerSelected = "20m", pickerIndex = 2, PickerWidth = "120", TxtColour = "Black" });
            Add(new Template() { lblTitle = "LED's forward Current", pickerName = "LEDsCurrent", picker = new ObservableCollection<string> { "100 mA", "200 mA", "350 mA", "500 mA", "700 mA", "1000 mA", "1400 mA", "Custom" }, PickerSelected = "350 mA", pickerIndex = 2, PickerWidth = "120", TxtColour = "Black" });
            Add(new Template() { lblTitle = "Forward Current Range", pickerName = "Current", picker = new ObservableCollection<string> { "10 mA", "20 mA", "50 mA", "100 mA", "Custom" }, PickerSelected = "50 mA", pickerIndex = 2, PickerWidth = "120", TxtColour = "Black" });
        }

        /// <summary>
        /// The gauge row shared with AdvancedCalList: the picker index is the gauge number 0–15.
        /// </summary>
        internal static Template CableRow()
        {
            var gauges = new ObservableCollection<string>();
            for (int awg = 0; awg < 16; awg++)
            {
                gauges.Add(awg + " AWG");
            }
            return new Template() { lblTitle = "Cable Size", pickerName = "Cable", picker = gauges, PickerSelected = gauges[0], pickerIndex = 0, PickerWidth = "120", TxtColour = "Black" };
        }
    }
}
