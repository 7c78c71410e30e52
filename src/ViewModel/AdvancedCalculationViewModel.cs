/*
 * Runs the advanced cable calculation from a list of picker selections and exposes the results to
 * bound views. StartCalculation copies entries 0 to 5 of advancedCol onto a new
 * PerformCalculation, keeps the returned MaxLedsList in MaxLeds, and copies the resistance, max
 * current and voltage drop strings into properties whose setters raise PropertyChanged so bindings
 * refresh. The constructor runs it once, so the results match the selections only as of the last
 * call. ShowChart and ShowTable push pages that receive the current MaxLeds and advancedCol.
 */
using dratevex.Calculators;
using dratevex.Data;
using dratevex.Views;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratevex.ViewModel
{
    public class AdvancedCalculationViewModel : INotifyPropertyChanged
    {
        string _cableResult = "";
        string _cableResistance = "";
        string _cableCurrent = "";
        string _cableVoltage = "";
        /// <summary>
        /// Starts as "Black", and StartCalculation never assigns maxCurrentClr, so it keeps this
        /// value unless something else sets it; voltageDrop below likewise stays empty.
        /// </summary>
        string _maxCurrentClr = "Black";
        string _voltageDrop = "";
        /// <summary>
        /// Replaced by a new instance on every StartCalculation, so no inputs or outputs carry over
        /// from an earlier run.
        /// </summary>
        PerformCalculation calc = new PerformCalculation();
        /// <summary>
        /// StartCalculation reads indexes 0 through 5, so this list must hold at least six entries.
        /// </summary>
        AdvancedCalList _advancedCol = new AdvancedCalList();
        MaxLedsList _MaxLeds = new MaxLedsList();

        //Properties 
        public AdvancedCalList advancedCol
        {
            get { return _advancedCol; }
            set
            {
                // Replacing the list raises PropertyChanged but does not recompute anything;
                // StartCalculation has to be called again for the results to follow.
                _advancedCol = value;
                OnPropertyChanged(nameof(advancedCol));
            }
        }
        public MaxLedsList MaxLeds
        {
            get { return _MaxLeds; }
            set
            {
                _MaxLeds = value;
                OnPropertyChanged(nameof(MaxLeds));
            }
        }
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

        public AdvancedCalculationViewModel()
        {
            // Fills MaxLeds and the cable strings from the default selections so bound outputs
            // have values from the start.
            StartCalculation();


        }
        public void StartCalculation()
        {
            calc = new PerformCalculation();
            // Entry 0 is passed by its position (pickerIndex), while every other entry passes its
            // selected value.
            calc.Cable_AWG_Diameter_Picker = advancedCol[0].pickerIndex;
            calc.LED_Forward_Current_Picker = advancedCol[1].PickerSelected;
            // The list positions do not follow the assignment order: entry 3 feeds driverVoltage
            // and entry 2 feeds forVoltage.
            calc.driverVoltage = advancedCol[3].PickerSelected;
            calc.forVoltage = advancedCol[2].PickerSelected;
            calc.Distance_Picker = advancedCol[4].PickerSelected;
            calc.F_Current_Range_Picker = advancedCol[5].PickerSelected;
            // The three strings below are read from calc only after this call, so they come from
            // the same run as MaxLeds.
            MaxLeds = calc.performAdvancedCalculation();
            cableResistance = calc.resistance_value;
            cableCurrent = calc.max_current_value;
            cableVoltage = calc.voltage_drop_value;
        }
        public ICommand ShowChart
        {
            get
            {
                // Each read of ShowChart builds a new Command, and any exception from the push is
                // caught and discarded, so the user stays on the current page with no message.
                return new Command(async () =>
                {
                    try
                    {
                        await Application.Current.MainPage.Navigation.PushAsync(new ChartAdvancedPage(MaxLeds, advancedCol));
                    }
                    catch (Exception) { }

                });

            }
        }
        public ICommand ShowTable
        {
            get
            {
                return new Command(async () =>
                {
                    // There is no try/catch here, so exceptions from the push are not swallowed
                    // the way ShowChart swallows them.
                    await Application.Current.MainPage.Navigation.PushAsync(new TableAdvancedPage(MaxLeds, advancedCol));
                });
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName would supply the caller's name, but every setter here passes nameof
        /// explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // With no subscribers the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
