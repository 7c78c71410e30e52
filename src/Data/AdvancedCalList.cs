using System.Collections.ObjectModel;

namespace dratevex.Data
{
    /// <summary>
    /// The advanced calculator's six picker rows, read by position: 0 cable gauge, 1 LED forward
    /// current, 2 forward voltage per LED, 3 max driver voltage, 4 distance, 5 distance range.
    /// Each row's PickerSelected is the item at its pickerIndex.
    /// </summary>
    public class AdvancedCalList : ObservableCollection<Template>
    {
        public AdvancedCalList()
        {
            InitLists();
        }

        private void InitLists()
        {
            Add(StandardCalList.CableRow());
            Add(new Template() { lblTitle = "LED's forward Current", pickerName = "Current", picker = new ObservableCollection<string> { "100 mA", "200 mA", "350 mA", "500 mA", "700 mA", "1000 mA", "1400 mA", "Custom" }, PickerSelected = "350 mA", pickerIndex = 2, PickerWidth = "120", TxtColour = "Black" });
            Add(new Template() { lblTitle = "Forward Voltage per LED", pickerName = "Voltage", picker = new ObservableCollection<string> { "2.00V", "2.80V", "3.00V", "3.20V", "3.40V", "Custom" }, PickerSelected = "3.20V", pickerIndex = 3, PickerWidth = "120", TxtColour = "Black" });
            Add(new Template() { lblTitle = "Max driver Voltage", pickerName = "driverVoltage", picker = new ObservableCollection<string> { "12.00V", "24.00V", "36.00V", "48.00V", "Custom" }, PickerSelected = "24.00V", pickerIndex = 1, PickerWidth = "120", TxtColour = "Black" });
            Add(new Template() { lblTitle = "Distance", pickerName = "Distance", picker = new ObservableCollection<string> { "10m", "20m", "30m", "50m", "100m", "Custom" }, PickerSelected = "30m", pickerIndex = 2, PickerWidth = "120", TxtColour = "Black" });
            // No "Custom" here: PickerPop has no case for the range.
            Add(new Template() { lblTitle = "Distance Range", pickerName = "Range", picker = new ObservableCollection<string> { "±5m", "±10m", "±20m" }, PickerSelected = "±10m", pickerIndex = 1, PickerWidth = "120", TxtColour = "Black" });
        }
    }
}
