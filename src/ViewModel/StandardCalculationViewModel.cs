/*
 * Turns five picker selections held in a StandardCalList into a standard cable calculation shown
 * through bindable strings. StartCalculation writes entries 0 to 4 of standardCol onto the same
 * PerformCalculation instance each time. It stores the returned text in cableResult and copies the
 * resistance, max current, voltage drop and max current title into properties whose setters raise
 * PropertyChanged. The constructor runs it once. Three commands push chart, table and
 * forward-voltage chart pages built from the current list and, for the chart, the current result
 * strings.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Input;
using Xamarin.Forms;
using dratevex.Views;
using dratevex.Data;
using dratevex.Calculators;

namespace dratevex.ViewModel
{
    public class StandardCalculationViewModel : INotifyPropertyChanged
    {
        string _cableResult = "";
        string _cableResistance = "";
        string _cableCurrent = "";
        string _cableVoltage = "";
        /// <summary>
        /// Starts as "Black", but StartCalculation overwrites it with calc.max_current_title during
        /// construction.
        /// </summary>
        string _maxCurrentClr = "Black";
        /// <summary>
        /// This initial text is replaced during construction, because StartCalculation sets
        /// voltageDrop from the distance selection.
        /// </summary>
        string _voltageDrop = "Voltage drop@20m";
        /// <summary>
        /// StartCalculation reads indexes 0 through 4, so this list must hold at least five
        /// entries.
        /// </summary>
        StandardCalList _standardCol = new StandardCalList();

        /// <summary>
        /// The same instance is public and kept across StartCalculation calls, so anything set on
        /// it from outside survives a rerun.
        /// </summary>
        public PerformCalculation calc = new PerformCalculation();


        //Properties
        public string cableVoltage
        {
            get { return _cableVoltage; }
            set
            {
                _cableVoltage = value;
                OnPropertyChanged(nameof(cableVoltage));
            }
        }
        public string voltageDrop
        {
            get { return _voltageDrop; }
            set
            {
                _voltageDrop = value;
                OnPropertyChanged(nameof(voltageDrop));
            }
        }
        public string cableCurrent
        {
            get { return _cableCurrent; }
            set
            {
                _cableCurrent = value;
                OnPropertyChanged(nameof(cableCurrent));
            }
        }
        public string cableResistance
        {
            get { return _cableResistance; }
            set
            {
                _cableResistance = value;
                OnPropertyChanged(nameof(cableResistance));
            }
        }
        public string cableResult
        {
            get { return _cableResult; }
            set
            {
                _cableResult = value;
                OnPropertyChanged(nameof(cableResult));
            }
        }
        public string maxCurrentClr
        {
            get { return _maxCurrentClr; }
            set
            {
                _maxCurrentClr = value;
                OnPropertyChanged(nameof(maxCurrentClr));
            }
        }
        public StandardCalList standardCol
        {
            get { return _standardCol; }
            set
            {
                // Replacing the list raises the event but does not rerun StartCalculation.
                _standardCol = value;
                OnPropertyChanged(nameof(standardCol));
            }
        }

        public StandardCalculationViewModel()
        {
            // Fills every output string from the default selections before any view binds to them.
            StartCalculation();



        }
        public void StartCalculation()
        {
            // Entry 2 feeds both this label and Distance_Picker; for example, a selection string
            // "20m" would give "@20m".
            voltageDrop = "@" + standardCol[2].PickerSelected;
            // Entry 0 is passed by its position (pickerIndex), the rest by their selected values.
            calc.Cable_AWG_Diameter_Picker = standardCol[0].pickerIndex;
            calc.Fixture_Voltage_Picker = standardCol[1].PickerSelected;
            calc.Distance_Picker = standardCol[2].PickerSelected;
            calc.LED_Forward_Current_Picker = standardCol[3].PickerSelected;
            calc.F_Current_Range_Picker = standardCol[4].PickerSelected;
            // The result text goes to cableResult, and the four fields below are read from calc
            // only after this call, so all of them come from one run.
            cableResult = calc.performStandardCalculation();
            cableResistance = calc.resistance_value;
            cableCurrent = calc.max_current_value;
            cableVoltage = calc.voltage_drop_value;
            maxCurrentClr = calc.max_current_title;
        }
        public ICommand ShowGraphCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The four strings are passed as they stand when the command runs, so the
                    // chart page does not see a later recalculation.
                    await Application.Current.MainPage.Navigation.PushAsync(new ChartStandardPage(standardCol, cableResistance, cableCurrent, cableVoltage, maxCurrentClr));
                });

            }
        }
        public ICommand ShowTableCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The table page gets only the selection list, not the computed strings.
                    await Application.Current.MainPage.Navigation.PushAsync(new TableStandardPage(standardCol));
                });
            }
        }
        public ICommand ShowVfGraphCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Like the table, this page receives only the selection list.
                    await Application.Current.MainPage.Navigation.PushAsync(new ChartStandardPageVFDrop(standardCol));
                });
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter passes nameof, so the CallerMemberName default is never used here.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // With no subscribers the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
