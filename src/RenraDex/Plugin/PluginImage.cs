using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// The image of a plugin, read from a resource embedded in the plugin's assembly.
    /// </summary>
    public class PluginImage
    {
        private Image image;

        /// <summary>
        /// Leaves Image null when no resource is named or the assembly holds none by that name.
        /// </summary>
        internal PluginImage(Assembly assembly, string name, string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
                return;

            Stream stream = assembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                // Image.FromStream needs its stream for the image's lifetime, so copy it.
                using (stream)
                using (Image source = Image.FromStream(stream))
                {
                    image = new Bitmap(source);
                }
            }
        }

        /// <summary>
        /// Gets the image of the plugin, or null.
        /// </summary>
        public Image Image
        {
            get { return image; }
        }
    }
}
