#pragma warning disable 1591

namespace pribeRel.Services.Uri.Droid {
	
	
	/// <summary>
	///  Wrapper class for the Android Resource designer class which contains application's assets translated into code.
	/// This encapsulates one Android <c>Resource.Designer</c> type and allows it to be referenced elsewhere in a Xamarin.Android 
	/// Library.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f020000
			public static int library_name = 2130771968;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
