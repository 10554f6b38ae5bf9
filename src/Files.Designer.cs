#pragma warning disable 1591

namespace ZendeNia {
    
    
    /// <summary>
    ///   Güçlü türlere sahip kaynakları aramak üzere kullanılan bir kaynak sınıfı, vb.
    /// </summary>
    // Bu sınıf ResGen veya Visual Studio gibi bir araç tarafından
    // StronglyTypedResourceBuilder otomatik olarak oluşturulmuştur.
    // Üye eklemek veya kaldırmak için bir .ResX dosyasını düzenleyin, sonra da ResGen
    // veya Visual Studio yaptığında bu sınıfı tekrar oluşturun.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Files {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Files() {
        }
        
        /// <summary>
        ///   Bu sınıf tarafından kullanılan önbelleğe alınmış ResourceManager örneğini döndürür.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZendeNia.Files", typeof(Files).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Bu güçlü türlere sahip kaynak sınıfını kullanarak tüm kaynak aramaları için geçerli olan
        ///   CurrentUICulture özelliğini büyük/küçük harfe duyarlı olmayan aramalar için
        ///   geçersiz kılar, vb.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   'arm64-v8a-finger tipinde bir önbelleğe alınmış bayt dizisi arar.
        /// </summary>
        internal static byte[] arm64_v8a_finger {
            get {
                object obj = ResourceManager.GetObject("arm64-v8a-finger", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   'armebi-v7a-finger tipinde bir önbelleğe alınmış bayt dizisi arar.
        /// </summary>
        internal static byte[] armebi_v7a_finger {
            get {
                object obj = ResourceManager.GetObject("armebi-v7a-finger", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   'db tipinde bir önbelleğe alınmış bayt dizisi arar.
        /// </summary>
        internal static byte[] db {
            get {
                object obj = ResourceManager.GetObject("db", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   'localtonet-agent tipinde bir önbelleğe alınmış bayt dizisi arar.
        /// </summary>
        internal static byte[] localtonet_agent {
            get {
                object obj = ResourceManager.GetObject("localtonet-agent", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   'localtonet-wifi tipinde bir önbelleğe alınmış bayt dizisi arar.
        /// </summary>
        internal static byte[] localtonet_wifi {
            get {
                object obj = ResourceManager.GetObject("localtonet-wifi", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
#pragma warning restore 1591
