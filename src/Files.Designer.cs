#pragma warning disable 1591

namespace ZendeNia {
    
    
    /// <summary>
    ///   GÃ¼Ã§lÃ¼ tÃ¼rlere sahip kaynaklarÄ± aramak Ã¼zere kullanÄ±lan bir kaynak sÄ±nÄ±fÄ±, vb.
    /// </summary>
    // Bu sÄ±nÄ±f ResGen veya Visual Studio gibi bir araÃ§ tarafÄ±ndan
    // StronglyTypedResourceBuilder otomatik olarak oluÅŸturulmuÅŸtur.
    // Ãœye eklemek veya kaldÄ±rmak iÃ§in bir .ResX dosyasÄ±nÄ± dÃ¼zenleyin, sonra da ResGen
    // veya Visual Studio yaptÄ±ÄŸÄ±nda bu sÄ±nÄ±fÄ± tekrar oluÅŸturun.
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
        ///   Bu sÄ±nÄ±f tarafÄ±ndan kullanÄ±lan Ã¶nbelleÄŸe alÄ±nmÄ±ÅŸ ResourceManager Ã¶rneÄŸini dÃ¶ndÃ¼rÃ¼r.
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
        ///   Bu gÃ¼Ã§lÃ¼ tÃ¼rlere sahip kaynak sÄ±nÄ±fÄ±nÄ± kullanarak tÃ¼m kaynak aramalarÄ± iÃ§in geÃ§erli olan
        ///   CurrentUICulture Ã¶zelliÄŸini bÃ¼yÃ¼k/kÃ¼Ã§Ã¼k harfe duyarlÄ± olmayan aramalar iÃ§in
        ///   geÃ§ersiz kÄ±lar, vb.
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
        ///   'arm64-v8a-finger tipinde bir Ã¶nbelleÄŸe alÄ±nmÄ±ÅŸ bayt dizisi arar.
        /// </summary>
        internal static byte[] arm64_v8a_finger {
            get {
                object obj = ResourceManager.GetObject("arm64-v8a-finger", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   'armebi-v7a-finger tipinde bir Ã¶nbelleÄŸe alÄ±nmÄ±ÅŸ bayt dizisi arar.
        /// </summary>
        internal static byte[] armebi_v7a_finger {
            get {
                object obj = ResourceManager.GetObject("armebi-v7a-finger", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   'db tipinde bir Ã¶nbelleÄŸe alÄ±nmÄ±ÅŸ bayt dizisi arar.
        /// </summary>
        internal static byte[] db {
            get {
                object obj = ResourceManager.GetObject("db", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   'localtonet-agent tipinde bir Ã¶nbelleÄŸe alÄ±nmÄ±ÅŸ bayt dizisi arar.
        /// </summary>
        internal static byte[] localtonet_agent {
            get {
                object obj = ResourceManager.GetObject("localtonet-agent", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   'localtonet-wifi tipinde bir Ã¶nbelleÄŸe alÄ±nmÄ±ÅŸ bayt dizisi arar.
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
