/*
 * A vertical, centered tab that inflates its icon-and-title layout into itself. When it is created
 * from XML attributes, it reads its title text and image from the DashboardTabView styleable.
 * Setting ImportantForAccessibility on the tab also sets it on the title.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace  pribeRel.Droid.Steps.Dashboard
{
	public class DashboardTabView : LinearLayout
	{
		TextView Title { get; set; }

		public DashboardTabView(Context context) : base(context)
		{
			CommonInit(context);
		}

		public DashboardTabView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			CommonInit(context, attrs);
		}

		public DashboardTabView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			CommonInit(context, attrs);
		}

		public DashboardTabView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			CommonInit(context, attrs);
		}

		void CommonInit(Context context, IAttributeSet attrs = null)
		{
			SetGravity(GravityFlags.Center);
			Orientation = Orientation.Vertical;

			LayoutInflater.FromContext(context).Inflate(Resource.Layout.dashboard_tab_view, this, true);

			// Only constructors that receive attributes set the title and image; a tab built from
			// code alone leaves Title null and shows the layout's defaults.
			if (attrs != null)
			{
				var array = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.DashboardTabView, 0, 0);
				Title = FindViewById<TextView>(Resource.Id.TitleTextView);
				// GetString returns null when the title attribute is absent, which leaves the text
				// empty.
				Title.Text = array.GetString(Resource.Styleable.DashboardTabView_title);
				FindViewById<ImageView>(Resource.Id.ImageView).SetImageDrawable(array.GetDrawable(Resource.Styleable.DashboardTabView_image));
			}
		}

		public override ImportantForAccessibility ImportantForAccessibility
		{
			get
			{
				return base.ImportantForAccessibility;
			}
			set
			{
				base.ImportantForAccessibility = value;
				// Title is null for tabs built without attributes, so the value is then applied
				// only to the tab itself.
				if (Title != null)
				{
					Title.ImportantForAccessibility = value;
				}
			}
		}
	}
}
