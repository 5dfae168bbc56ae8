namespace AuthMgr.Properties {
    using System;

    /// <summary>
    ///   AuthMgr の画像リソース
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("AuthMgr.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap img_headerlogo {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("img_headerlogo"); }
        }

        internal static System.Drawing.Bitmap ic_back {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_back"); }
        }

        internal static System.Drawing.Bitmap img_arrow {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("img_arrow"); }
        }

        internal static System.Drawing.Icon ic_logo {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("ic_logo"); }
        }
    }
}
