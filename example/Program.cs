/*
 * Acts as a small host from the command line. It checks the arguments, puts the absolute media
 * folder into the host properties, finds the one provider type in this assembly through reflection
 * and hands it a HostStandIn. Then it either opens the plug-in's settings form, or prints the
 * whole tree. To print the tree, Walk asks for pages of PageSize items, sends each page through a
 * BinaryFormatter round trip the way a payload reaches the host, recurses into folders and prints
 * each file with its resolved URL.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using WelsaRio.Plugin;
using WelsaRio.RenraDex.Plugin;
using WelsaRio.Stubs;
using Payload = WelsaRio.Util.Payload;
using AbstractSharedMediaInfo = WelsaRio.Util.AbstractSharedMediaInfo;

namespace Example
{
    /// <summary>
    /// Does the host's part: starts the sample plug-in, walks its whole tree and resolves each file;
    /// with --options, shows the plug-in's settings screen instead.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// With only two items per page, even a small folder needs several pages, so the paging
        /// loop in Walk runs more than once.
        /// </summary>
        private const int PageSize = 2;

        public static int Main(string[] args)
        {
            // The options form needs exactly "--options <folder>". Any other use needs exactly one
            // argument.
            bool showOptions = args.Length == 2 && args[0] == "--options";
            if (args.Length != 1 && !showOptions)
            {
                Console.Error.WriteLine("usage: Example.exe [--options] <folder>");
                return 1;
            }

            NameValueCollection properties = new NameValueCollection();
            // The folder is always the last argument. GetFullPath makes a relative path absolute
            // against the current directory.
            properties["MediaFolder"] = Path.GetFullPath(args[args.Length - 1]);
            properties["Version"] = "1.0";

            // A host knows only IRenraDexProvider: it looks the plug-in's provider type up by it.
            IRenraDexProvider provider = null;
            // Every type in the assembly is checked. Interfaces count as abstract and are skipped,
            // and if several types match, the last one found is used.
            foreach (Type type in typeof(Program).Assembly.GetTypes())
            {
                if (typeof(IRenraDexProvider).IsAssignableFrom(type) && !type.IsAbstract)
                    provider = (IRenraDexProvider)Activator.CreateInstance(type);
            }
            // The provider gets its host before any other call, in the same way the tests start
            // it.
            provider.SetRenraDexHost(new HostStandIn(properties));

            if (showOptions)
            {
                ShowOptions(((PluginProvider)provider).Settings);
                return 0;
            }

            Console.WriteLine(provider.Name + " (" + provider.ID + ")");
            Walk(provider, null, "  ");
            return 0;
        }

        /// <summary>
        /// The host's settings screen: the plug-in's name, its description and its options control.
        /// </summary>
        private static void ShowOptions(IRenraDexProviderSettings settings)
        {
            Form form = new Form();
            form.Text = settings.Name;
            Label description = new Label();
            description.Text = settings.Description;
            description.Dock = DockStyle.Top;
            // The options argument is not read by PluginSettings.ConfigureOptions, so null is
            // passed. The handler runs after each change has already been stored.
            Control options = settings.ConfigureOptions(null, delegate { Console.WriteLine("Options changed"); });
            options.Dock = DockStyle.Fill;
            // The Fill control is added before the Top label, so WinForms docks the label first
            // and the options fill the space that is left.
            form.Controls.Add(options);
            form.Controls.Add(description);
            // Blocks until the form is closed.
            Application.Run(form);
        }

        private static void Walk(IRenraDexProvider provider, string id, string indent)
        {
            int start = 0;
            Payload page;
            do
            {
                // A null id asks for the root.
                page = CrossToHost(provider.GetSharedMedia(id, true, start, PageSize));
                foreach (AbstractSharedMediaInfo item in page.Items)
                {
                    // Any item that is not a file is treated as a folder and walked with a deeper
                    // indent.
                    SharedMediaFileInfo file = item as SharedMediaFileInfo;
                    if (file == null)
                    {
                        Console.WriteLine(indent + "[Folder] " + item.Title);
                        Walk(provider, item.Id, indent + "  ");
                    }
                    else
                    {
                        Console.WriteLine(indent + "[" + Kind(file) + "] " + file.Title + " -> " + provider.Resolve(file));
                    }
                }
                // The next page starts after the items actually received. For example, with four
                // items, start goes 0, 2, 4 and the loop stops when it equals TotalCount.
                start += page.Items.Count;
            }
            while (page.Items.Count > 0 && start < page.TotalCount);
        }

        private static string Kind(SharedMediaFileInfo file)
        {
            if (file is VideoResource)
                return "Video";
            // Anything that is neither video nor audio is printed as an image.
            return file is AudioResource ? "Audio" : "Image";
        }

        /// <summary>
        /// A payload crosses to the host through a BinaryFormatter.
        /// </summary>
        private static Payload CrossToHost(Payload payload)
        {
            // Serialising and reading back gives the walk a copy, as the host would get one, and
            // fails for any item type that cannot be serialised.
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, payload);
                stream.Position = 0;
                return (Payload)formatter.Deserialize(stream);
            }
        }
    }
}
