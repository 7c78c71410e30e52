/*
 * Supplies only the PropertyChanged event and its raiser for a picker popup view model; it
 * declares no properties of its own, so nothing here raises the event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace dratevex.ViewModel
{
    public class PickerPopViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
