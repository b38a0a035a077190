/*
 * Serves a disk folder as a plug-in media tree. FolderOptions holds one user switch for hidden
 * entries. FolderSettings ties the plug-in's name, ID, description and options class together.
 * When a virtual folder is loaded, FolderProvider empties it and fills it again from the matching
 * disk directory: subfolders come first and become dynamic folders, and then media files are
 * sorted into video, audio or image by extension. Playback turns the full path stored as each
 * file's source ID into a file URI.
 */
using System;
using System.ComponentModel;
using System.IO;

using WelsaRio.RenraDex.Plugin;

namespace Example
{
    public class FolderOptions : PluginOptions
    {
        private bool includeHidden;

        /// <summary>
        /// The PropertyGrid on the settings screen shows this text with the property.
        /// </summary>
        [Description("Also list files and folders whose names start with a dot.")]
        public bool IncludeHidden
        {
            get { return includeHidden; }
            set { includeHidden = value; }
        }
    }

    /// <summary>
    /// The ID "folder_sample" and the title "Folder Sample" are what the host sees as the root
    /// payload's Id and Title. OptionsType decides which class Info.Options holds, so the cast in
    /// LoadDynamicVirtualFolder depends on it.
    /// </summary>
    [Settings("Folder Sample", "folder_sample", "Serves the media files of a folder on disk.", OptionsType = typeof(FolderOptions))]
    public class FolderSettings : PluginSettings
    {
    }

    /// <summary>
    /// A plug-in author's provider: serves the folder that the host names in its "MediaFolder"
    /// property.
    /// </summary>
    [Provider(typeof(FolderSettings))]
    public class FolderProvider : PluginProvider
    {
        /// <summary>
        /// Each list is matched exactly against a lower-cased extension that includes its dot, so
        /// "Clip.MKV" matches ".mkv", while a file such as "notes.txt" matches no list and is not
        /// listed.
        /// </summary>
        private static readonly string[] videoExtensions = { ".avi", ".mkv", ".mov", ".mp4", ".mpg", ".webm", ".wmv" };
        private static readonly string[] audioExtensions = { ".flac", ".m4a", ".mp3", ".ogg", ".wav", ".wma" };
        private static readonly string[] imageExtensions = { ".bmp", ".gif", ".jpeg", ".jpg", ".png" };

        protected override void LoadDynamicVirtualFolder(VirtualFolder vf)
        {
            // Only the root takes its path from the host's "MediaFolder" property. Every other
            // folder was created below with its full disk path as SourceURL.
            string path = vf == VFS.Root ? Host.Options["MediaFolder"] : vf.SourceURL;
            bool includeHidden = ((FolderOptions)Settings.Info.Options).IncludeHidden;
            Host.Log("Loading " + path);

            // Moves the old contents aside, so that what comes back keeps its id.
            VFS.DeleteFolderContents(vf);

            // An ordinal sort gives a fixed order that the tests rely on. Capitals sort before
            // lower case, so "Sub" comes before "a.mp4".
            string[] folders = Directory.GetDirectories(path);
            Array.Sort(folders, StringComparer.Ordinal);
            foreach (string folder in folders)
                if (includeHidden || !Path.GetFileName(folder).StartsWith("."))
                    VFS.CreateFolder(vf, Path.GetFileName(folder), folder, true);

            string[] files = Directory.GetFiles(path);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string extension = Path.GetExtension(file).ToLowerInvariant();
                string title = Path.GetFileName(file);
                DateTime date = File.GetLastWriteTime(file);

                // The hidden check uses the file name, not the path, so a dot in a parent folder's
                // name does not count.
                if (!includeHidden && title.StartsWith("."))
                    continue;
                // The full path is passed both as the path and as the source ID that
                // CreatePlaybackDescriptor reads back.
                if (Array.IndexOf(videoExtensions, extension) >= 0)
                    VFS.CreateVideoFile(vf, title, file, null, null, date, file, null, 0, 0, null, null);
                else if (Array.IndexOf(audioExtensions, extension) >= 0)
                    VFS.CreateAudioFile(vf, title, file, null, null, date, file, null, 0, 0, null, null, null, 0);
                else if (Array.IndexOf(imageExtensions, extension) >= 0)
                    VFS.CreateImageFile(vf, title, file, null, null, date, file, null, null);
            }
        }

        protected override PlaybackDescriptor CreatePlaybackDescriptor(VirtualVideoFile vvf)
        {
            return new PlaybackDescriptor(new Uri(vvf.SourceId).AbsoluteUri, MediaFormat.OtherVideo);
        }

        protected override PlaybackDescriptor CreatePlaybackDescriptor(VirtualAudioFile vaf)
        {
            return new PlaybackDescriptor(new Uri(vaf.SourceId).AbsoluteUri, MediaFormat.AudioOnly);
        }

        protected override PlaybackDescriptor CreatePlaybackDescriptor(VirtualImageFile vif)
        {
            return new PlaybackDescriptor(new Uri(vif.SourceId).AbsoluteUri, MediaFormat.Unknown);
        }
    }
}
