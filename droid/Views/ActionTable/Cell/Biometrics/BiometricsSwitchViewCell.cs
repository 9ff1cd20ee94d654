/*
 * Creates the biometrics switch row by inflating its layout and handing the view to the shared
 * switch cell base.
 */
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views.ActionTable.Cell.Biometrics
{
    public class BiometricsSwitchViewCell : ActionTableSwitchViewCell
    {
        public BiometricsSwitchViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_BiometricsSwitch, parent, false))
        {
        }
    }
}
