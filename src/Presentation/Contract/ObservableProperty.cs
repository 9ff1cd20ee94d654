/*
 * Generic observable value. Setting Value raises PropertyChanged only when it changes, while the
 * constructor stores the initial value without notifying.
 */
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract
{
    public class ObservableProperty<T> : ViewModelBase
    {
        private T _value;
        public T Value
        {
            get { return _value; }
            set { Set(nameof(Value), ref _value, value); }
        }

        public ObservableProperty(T value)
        {
            _value = value;
        }
    }
}
