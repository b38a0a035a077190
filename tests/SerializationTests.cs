/*
 * Sends values through BinaryFormatter and back to check what arrives. One test uses a payload
 * holding a folder and each kind of media resource, and another a virtual folder that has
 * children. A third test checks that a public key parsed from RSA XML encrypts text that the
 * matching private key can decrypt, and that XML without an Exponent element gives no key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using WelsaRio.Plugin;
using WelsaRio.Util;
using SharedMediaFolderInfo = WelsaRio.Plugin.SharedMediaFolderInfo;
using Xunit;

public class SerializationTests
{
    /// <summary>
    /// Serialises to memory, rewinds to the start, and reads back a separate object of the same
    /// type.
    /// </summary>
    internal static T RoundTrip<T>(T obj)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        using (MemoryStream stream = new MemoryStream())
        {
            formatter.Serialize(stream, obj);
            stream.Position = 0;
            return (T)formatter.Deserialize(stream);
        }
    }

    [Fact]
    public void MediaListingCrossesToTheHostWithEveryField()
    {
        DateTime date = new DateTime(2020, 5, 17, 8, 30, 0);
        NameValueCollection properties = new NameValueCollection();
        properties["codec"] = "h264";
        // The arguments are id, owner, title, count, thumbnail and properties.
        SharedMediaFolderInfo folder = new SharedMediaFolderInfo("f", "root", "Folder", 3, "folder.png", properties);
        VideoResource video = new VideoResource("v", "root", "Video", "/v.mp4", "A video", "v.png", date, "src-v", properties, 90000L, 800, "640x480", null);
        // The value is above the uint range, so all 64 bits of FileSize must come through.
        video.FileSize = 123456789012UL;
        // Description, thumbnail and properties are null here, and each must come back null rather
        // than empty.
        AudioResource audio = new AudioResource("a", "root", "Audio", "/a.mp3", null, null, date, "src-a", null, 1000L, 128, "Jazz", "Album", "Artist", 7);
        ImageResource image = new ImageResource("i", "root", "Image", "/i.jpg", "An image", null, date, "src-i", null, "800x600");
        // TotalCount is 10 with only four items, so the total is carried on its own and not
        // counted from Items.
        Payload payload = new Payload("root", "0", "Root", 10, new List<AbstractSharedMediaInfo> { folder, video, audio, image });

        Payload back = RoundTrip(payload);

        // A payload built with items comes back as a container.
        Assert.Equal(new object[] { "root", "0", "Root", 10, true }, new object[] { back.Id, back.ParentId, back.Title, back.TotalCount, back.IsContainer });
        SharedMediaFolderInfo f = (SharedMediaFolderInfo)back.Items[0];
        Assert.Equal(new object[] { "f", "root", "Folder", 3, "folder.png", "h264" }, new object[] { f.Id, f.OwnerId, f.Title, f.Count, f.ThumbnailUrl, f.MediaProperties["codec"] });
        VideoResource v = (VideoResource)back.Items[1];
        Assert.Equal(new object[] { "v", "Video", "/v.mp4", "A video", "v.png", date, "src-v", 123456789012UL, "h264", 90000L, 800, "640x480", null },
            new object[] { v.Id, v.Title, v.Path, v.Description, v.ThumbnailUrl, v.Date, v.SourceId, v.FileSize, v.MediaProperties["codec"], v.Duration, v.Bitrate, v.Resolution, v.Genre });
        AudioResource a = (AudioResource)back.Items[2];
        Assert.Equal(new object[] { "a", null, null, null, "src-a", 1000L, 128, "Jazz", "Album", "Artist", 7 },
            new object[] { a.Id, a.Description, a.ThumbnailUrl, a.MediaProperties, a.SourceId, a.Duration, a.Bitrate, a.Genre, a.Album, a.Artist, a.TrackNumber });
        ImageResource i = (ImageResource)back.Items[3];
        Assert.Equal(new object[] { "i", "root", "/i.jpg", date, "800x600" }, new object[] { i.Id, i.OwnerId, i.Path, i.Date, i.Dimensions });
    }

    [Fact]
    public void VirtualFolderComesBackWithItsChildren()
    {
        string folder;
        // A provider over an empty temporary folder gives a file system to build on.
        WelsaRio.RenraDex.Plugin.VirtualFileSystem vfs = ProviderTests.StartProvider(out folder).VFS;
        WelsaRio.RenraDex.Plugin.VirtualFolder sub = vfs.CreateFolder(vfs.Root, "Sub", "url", true);
        vfs.CreateImageFile(sub, "i", null, null, null, DateTime.Now, "s", null, null);
        vfs.CreateFolder(sub, "Deeper", null, false);

        WelsaRio.RenraDex.Plugin.VirtualFolder back = RoundTrip(sub);
        // Count 2 counts the image and the nested folder, so children survive the round trip.
        Assert.Equal(new object[] { sub.Id, "Sub", "url", true, 2 }, new object[] { back.Id, back.Title, back.SourceURL, back.Dynamic, back.Count });
    }

    [Fact]
    public void PublicKeyParsedFromXmlEncryptsForItsPrivateKey()
    {
        // Uses a 1024-bit key pair in memory.
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
        {
            // ToXmlString(false) exports only the public Modulus and Exponent.
            RSAPublicKey key = RSAPublicKey.ParsePublicKey(rsa.ToXmlString(false));
            byte[] encrypted = key.Encrypt("secret text");
            // Decrypt with true uses OAEP padding, so Encrypt must use OAEP over the text's UTF-8
            // bytes.
            Assert.Equal("secret text", Encoding.UTF8.GetString(rsa.Decrypt(encrypted, true)));

            // Renaming both Exponent tags leaves the XML without that element.
            string noExponent = rsa.ToXmlString(false).Replace("Exponent", "Other");
            Assert.Null(RSAPublicKey.ParsePublicKey(noExponent));
        }
    }
}
