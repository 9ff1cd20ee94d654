#pragma warning disable 1591

// Disable warning CS1591: Missing XML comment for publicly visible type or member
// This warning occurs for the generated resources, that don't have any
// documentation. Since we don't want to get thousands of this warnings,
// it's placed here, to make packaging work

namespace pribeRel.Services.Log.Droid
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public Resource() {
        }
        
        public class Attribute {
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public class String {
            
            // aapt resource value: 0x7f010000
            public static int library_name = 2130771968;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String() {
            }
        }
    }
}
