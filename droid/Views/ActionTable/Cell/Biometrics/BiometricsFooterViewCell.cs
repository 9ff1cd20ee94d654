/*
 * Creates the biometrics footer cell by inflating its layout against the parent, without attaching
 * it to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Biometrics
{
    public class BiometricsFooterViewCell : ActionTableFooterViewCell
    {
        public BiometricsFooterViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_BiometricsFooter, parent, false))
        {
        }
    }
}
