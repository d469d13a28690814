#pragma warning disable 1591

namespace HologramPro.Droid {
    
    
    public partial class Resource {
        
        public partial class Drawable {
            
            // aapt resource value: 0x7f080000
            public const int app_icon = 2131230720;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public partial class Id {
            
            // aapt resource value: 0x7f0a0000
            public const int FrameContent = 2131361792;
            
            // aapt resource value: 0x7f0a0001
            public const int bannerView = 2131361793;
            
            // aapt resource value: 0x7f0a0002
            public const int btn_main_game = 2131361794;
            
            // aapt resource value: 0x7f0a0003
            public const int btn_schema_header = 2131361795;
            
            // aapt resource value: 0x7f0a0004
            public const int flMain = 2131361796;
            
            // aapt resource value: 0x7f0a0005
            public const int flMainContent = 2131361797;
            
            // aapt resource value: 0x7f0a0006
            public const int fraTop = 2131361798;
            
            // aapt resource value: 0x7f0a0007
            public const int header = 2131361799;
            
            // aapt resource value: 0x7f0a0008
            public const int llFrame = 2131361800;
            
            // aapt resource value: 0x7f0a0009
            public const int maniawebView = 2131361801;
            
            // aapt resource value: 0x7f0a000a
            public const int toolbar = 2131361802;
            
            // aapt resource value: 0x7f0a000b
            public const int toolbar_titleRight = 2131361803;
            
            // aapt resource value: 0x7f0a000c
            public const int toolbar_titleleft = 2131361804;
            
            // aapt resource value: 0x7f0a000d
            public const int tvTitle = 2131361805;
            
            // aapt resource value: 0x7f0a000e
            public const int usFrame = 2131361806;
            
            // aapt resource value: 0x7f0a000f
            public const int vplvideoWebView = 2131361807;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f0d0000
            public const int home_page = 2131558400;
            
            // aapt resource value: 0x7f0d0001
            public const int hpschema_layout = 2131558401;
            
            // aapt resource value: 0x7f0d0002
            public const int videolayout = 2131558402;
            
            // aapt resource value: 0x7f0d0003
            public const int vpl_video = 2131558403;
            
            // aapt resource value: 0x7f0d0004
            public const int vpl_videolist = 2131558404;
            
            // aapt resource value: 0x7f0d0005
            public const int vplsplash = 2131558405;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public partial class Styleable {
            
            private Styleable() {
            }
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7f110000
            public const int image_share_filepaths = 2131820544;
            
            // aapt resource value: 0x7f110001
            public const int standalone_badge = 2131820545;
            
            // aapt resource value: 0x7f110002
            public const int standalone_badge_gravity_bottom_end = 2131820546;
            
            // aapt resource value: 0x7f110003
            public const int standalone_badge_gravity_bottom_start = 2131820547;
            
            // aapt resource value: 0x7f110004
            public const int standalone_badge_gravity_top_start = 2131820548;
            
            // aapt resource value: 0x7f110005
            public const int standalone_badge_offset = 2131820549;
            
            // aapt resource value: 0x7f110006
            public const int xamarin_essentials_fileprovider_file_paths = 2131820550;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
