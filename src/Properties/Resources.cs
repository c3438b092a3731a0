/*
 * Gives typed access to images embedded in the assembly's resources. A ResourceManager is created
 * on first use and cached, and each bitmap property asks it for one named object under the
 * optional Culture override, then casts the result to Bitmap. Culture must be set before a lookup
 * for it to take effect; left null, the manager falls back to the current UI culture.
 */
namespace obvalor.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The first caller builds the manager and later calls reuse it. The base name must
                // match the embedded resource name, or GetObject finds nothing.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("obvalor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap aboutbox {
            get {
                // If no entry named aboutbox exists, GetObject returns null and the cast yields a
                // null Bitmap rather than throwing; an entry of another type makes the cast throw
                // InvalidCastException.
                object obj = ResourceManager.GetObject("aboutbox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap blue_bulb {
            get {
                object obj = ResourceManager.GetObject("blue_bulb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gray_bulb {
            get {
                object obj = ResourceManager.GetObject("gray_bulb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap green_bulb {
            get {
                object obj = ResourceManager.GetObject("green_bulb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap red_bulb {
            get {
                object obj = ResourceManager.GetObject("red_bulb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yellow_bulb {
            get {
                object obj = ResourceManager.GetObject("yellow_bulb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
