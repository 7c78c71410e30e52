/*
 * Describes one picker row for the view: its title, its options as an ObservableCollection, the
 * selected index and text, and layout values such as position, colour, width, stack height and
 * rotation. Only code in the same assembly can set rotation. OnPropertyChanged defaults to the
 * calling member's name.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
namespace dratevex.Data
{


    public class Template : INotifyPropertyChanged
    {
        public string lblTitle { get; set; }
  
        public ObservableCollection<string> picker { get; set; }
        public int Index { get; set; }

       public string VertPos { get; set; }
       public string TxtColour { get; set; }
       public string PickerWidth { get; set; }
       public int StackHeight { get; set; }
        public string pickerName { get; set; }
       public string PickerSelected { get; set; }
        public int pickerIndex { get; set; }
        public int rotation { get; internal set; }
       


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    
}
