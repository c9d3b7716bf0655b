namespace Velvotec.Properties
{
    /// <summary>
    /// The project's resources (Properties/Resources.resx), as the resource designer writes them.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Velvotec.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap messageicon_1_
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("messageicon_1_"); }
        }

        internal static global::System.Drawing.Bitmap ProgressCircle1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ProgressCircle1"); }
        }
    }
}
