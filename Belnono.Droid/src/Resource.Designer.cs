#pragma warning disable 1591

namespace Belnono.Droid {
	
	
	/// <summary>
	///  A class to represent application resources bundled into the application
	/// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
		
		public partial class Drawable {
			
			// aapt resource value: 0x7F020000
			public const int notification_icon = 2130837504;
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7F060001
			public const int LoadingOverlay = 2131099649;
			
			// aapt resource value: 0x7F060000
			public const int webView = 2131099648;
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7F040000
			public const int splash_screen = 2130968576;
			
			private Layout() {
			}
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7F030000
			public const int ic_launcher_normal = 2130903040;
			
			private Mipmap() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7F050000
			public const int ApplicationName = 2131034112;
			
			// aapt resource value: 0x7F050001
			public const int BelnonoUrl = 2131034113;
			
			// aapt resource value: 0x7F050002
			public const int BelnonoWebServiceMethod = 2131034114;
			
			// aapt resource value: 0x7F050004
			public const int notification_description = 2131034116;
			
			// aapt resource value: 0x7F050003
			public const int notification_name = 2131034115;
			
			private String() {
			}
		}
		
		public partial class Style {
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
