/*
 * Tests the example provider the way a host drives it. StartProvider makes a fresh temporary
 * folder with the named files and folders and starts a FolderProvider over it with a HostStandIn.
 * The tests check paged browsing, lookup by id and resolution to file URLs, and that a reload
 * keeps the ids of entries still on disk. They also check the virtual file system's refusals, and
 * that ids are reused only for the same kind of file.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using Example;
using WelsaRio.Plugin;
using WelsaRio.RenraDex.Plugin;
using WelsaRio.Stubs;
using Xunit;
using Payload = WelsaRio.Util.Payload;

public class ProviderTests
{
    /// <summary>
    /// A folder on disk with the given files (a name ending in '/' is a folder), served by the
    /// example's plug-in as the host starts it.
    /// </summary>
    internal static FolderProvider StartProvider(out string folder, params string[] names)
    {
        // A new GUID-named folder per call keeps tests from seeing each other's files.
        folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        foreach (string name in names)
        {
            // A trailing "/" makes a folder. A file inside one, such as "Gone/g.mp4", must be
            // listed after its folder.
            if (name.EndsWith("/"))
                Directory.CreateDirectory(Path.Combine(folder, name));
            else
                File.WriteAllText(Path.Combine(folder, name), name);
        }
        NameValueCollection properties = new NameValueCollection();
        properties["MediaFolder"] = folder;
        FolderProvider provider = new FolderProvider();
        ((IRenraDexProvider)provider).SetRenraDexHost(new HostStandIn(properties));
        return provider;
    }

    [Fact]
    public void HostBrowsesAndResolvesThroughTheProvider()
    {
        string folder;
        // Five entries, but notes.txt matches no media extension, so the root holds four items.
        IRenraDexProvider provider = StartProvider(out folder, "Sub/", "a.mp4", "b.mp3", "c.jpg", "notes.txt");

        Payload root = provider.GetSharedMedia(null, true, 0, 2);
        // Id and Title come from FolderSettings' attribute. A count of 2 caps Items while
        // TotalCount stays 4.
        Assert.Equal(new object[] { "folder_sample", "Folder Sample", 4, 2, true }, new object[] { root.Id, root.Title, root.TotalCount, root.Items.Count, root.IsContainer });
        // The folder comes first, then the files in ordinal order.
        Assert.Equal("Sub", ((SharedMediaFolderInfo)root.Items[0]).Title);
        VideoResource video = (VideoResource)root.Items[1];

        // An empty id also means the root. Start 2 gives b.mp3 and c.jpg.
        Payload second = provider.GetSharedMedia("", true, 2, 2);
        AudioResource audio = (AudioResource)second.Items[0];
        ImageResource image = (ImageResource)second.Items[1];

        // A file's own id gives a payload that is not a container and holds just that file.
        Payload file = provider.GetSharedMedia(video.Id, true, 0, 0);
        Assert.False(file.IsContainer);
        Assert.Equal("a.mp4", ((VideoResource)Assert.Single(file.Items)).Title);
        // An unknown id gives a payload titled "[Unknown]" and throws nothing.
        Assert.Equal("[Unknown]", provider.GetSharedMedia("no such id", true, 0, 0).Title);

        Assert.Equal(new Uri(Path.Combine(folder, "a.mp4")).AbsoluteUri, provider.Resolve(video));
        Assert.Equal(new Uri(Path.Combine(folder, "b.mp3")).AbsoluteUri, provider.Resolve(audio));
        Assert.Equal(new Uri(Path.Combine(folder, "c.jpg")).AbsoluteUri, provider.Resolve(image));
    }

    [Fact]
    public void PagingGivesTheRestForZeroAndNothingPastTheEnd()
    {
        string folder;
        IRenraDexProvider provider = StartProvider(out folder, "a.mp4", "b.mp4", "c.mp4");
        // Start 0, count 1 gives one of three files.
        Assert.Single(provider.GetSharedMedia(null, true, 0, 1).Items);
        // A count of 0 means everything from start on: files 2 and 3.
        Payload rest = provider.GetSharedMedia(null, true, 1, 0);
        Assert.Equal(new object[] { 3, 2 }, new object[] { rest.TotalCount, rest.Items.Count });
        // A start past the end gives no items but still reports the total of 3.
        Payload past = provider.GetSharedMedia(null, true, 5, 1);
        Assert.Equal(new object[] { 3, 0 }, new object[] { past.TotalCount, past.Items.Count });
    }

    [Fact]
    public void ReloadKeepsTheIdsOfWhatComesBackAndDropsTheRest()
    {
        string folder;
        // Sorted, the root holds Gone, Sub, a.mp4 and b.mp4, at indexes 0 to 3.
        FolderProvider provider = StartProvider(out folder, "Gone/", "Gone/g.mp4", "Sub/", "a.mp4", "b.mp4");
        IRenraDexProvider host = provider;
        Payload before = host.GetSharedMedia(null, true, 0, 0);
        string subId = ((SharedMediaFolderInfo)before.Items[1]).Id;
        string keptId = ((VideoResource)before.Items[2]).Id;
        string goneId = ((VideoResource)before.Items[3]).Id;
        // Opening Gone loads it, so its file has an id that can go missing later.
        string insideGoneId = ((VideoResource)host.GetSharedMedia(((SharedMediaFolderInfo)before.Items[0]).Id, true, 0, 0).Items[0]).Id;

        Directory.Delete(Path.Combine(folder, "Gone"), true);
        File.Delete(Path.Combine(folder, "b.mp4"));
        File.WriteAllText(Path.Combine(folder, "c.mp4"), "c");
        // The disk has changed, but the root is not loaded again yet and still reports four items.
        Assert.Equal(4, host.GetSharedMedia(null, true, 0, 0).TotalCount);
        // With an interval of 0, the next request loads the root again.
        provider.VFS.Root.ReloadInterval = 0;
        Payload after = host.GetSharedMedia(null, true, 0, 0);

        // Sub, a.mp4 and the new c.mp4 are left.
        Assert.Equal(3, after.TotalCount);
        Assert.Equal(subId, ((SharedMediaFolderInfo)after.Items[0]).Id);
        Assert.Equal(keptId, ((VideoResource)after.Items[1]).Id);
        Assert.Equal("c.mp4", ((VideoResource)after.Items[2]).Title);
        // Both b.mp4 and the file inside the deleted folder are gone from the tree, even the one
        // that was one level down.
        Assert.Equal("[Unknown]", host.GetSharedMedia(goneId, true, 0, 0).Title);
        Assert.Equal("[Unknown]", host.GetSharedMedia(insideGoneId, true, 0, 0).Title);
    }

    [Fact]
    public void FileSystemRefusesWhatWouldBreakItsKeys()
    {
        string folder;
        VirtualFileSystem vfs = StartProvider(out folder).VFS;
        // A folder with no source and not dynamic, built by hand.
        VirtualFolder sub = vfs.CreateFolder(vfs.Root, "Sub", null, false);
        // A second "Sub" in the same folder is refused.
        Assert.Throws<ArgumentException>(() => vfs.CreateFolder(vfs.Root, "Sub", null, false));
        // The root cannot be deleted, and a folder cannot be deleted as a file.
        Assert.Throws<ArgumentException>(() => vfs.DeleteFolder(vfs.Root));
        Assert.Throws<ArgumentException>(() => vfs.DeleteFile(sub));

        VirtualVideoFile video = vfs.CreateVideoFile(sub, "v", null, null, null, DateTime.Now, "s", null, 0, 0, null, null);
        // Id, owner, source and title cannot be set once created.
        Assert.Throws<NotSupportedException>(() => video.Id = "x");
        Assert.Throws<NotSupportedException>(() => video.OwnerId = "x");
        Assert.Throws<NotSupportedException>(() => video.SourceId = "x");
        Assert.Throws<NotSupportedException>(() => sub.Title = "x");
        vfs.DeleteFile(video);
        // A deleted file reports "-1" as its owner.
        Assert.Equal("-1", video.OwnerId);
    }

    [Fact]
    public void IdIsReusedOnlyForTheSameKind()
    {
        string folder;
        VirtualFileSystem vfs = StartProvider(out folder).VFS;
        VirtualFolder sub = vfs.CreateFolder(vfs.Root, "Sub", null, false);
        VirtualVideoFile video = vfs.CreateVideoFile(sub, "v", null, null, null, DateTime.Now, "s", null, 0, 0, null, null);
        VirtualAudioFile audio = vfs.CreateAudioFile(sub, "a", null, null, null, DateTime.Now, "t", null, 0, 0, null, null, null, 0);

        // Both files are moved aside, and their ids may come back.
        vfs.DeleteFolderContents(sub);

        // The image has the deleted video's source "s", but it gets a new id because it is a
        // different kind.
        Assert.NotEqual(video.Id, vfs.CreateImageFile(sub, "i", null, null, null, DateTime.Now, "s", null, null).Id);
        VirtualAudioFile again = vfs.CreateAudioFile(sub, "a", null, null, null, DateTime.Now, "t", null, 0, 0, null, null, null, 0);
        // Audio with the same title and source gets the old audio id back.
        Assert.Equal(audio.Id, again.Id);
        vfs.DeleteFile(again);
    }
}
