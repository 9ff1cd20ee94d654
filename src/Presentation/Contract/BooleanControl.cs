/*
 * Observable visibility flag. Setting Visible raises PropertyChanged only when the value actually
 * changes, while the constructor sets the field without notifying.
 */
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract
{
    public class BooleanControl : ViewModelBase
    {
        private bool _visible;
        public bool Visible
        {
            get { return _visible; }
            set { Set(nameof(Visible), ref _visible, value); }
        }

        public BooleanControl(bool visible = false)
        {
            _visible = visible;
        }
    }
}
