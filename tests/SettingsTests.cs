/*
 * Checks PluginSettings through a settings class that has a login check. A change made on the
 * options screen and a login that passes both survive into a newly started provider, a login that
 * fails stores nothing, and stored options that are not XML give the defaults. The last test
 * checks the ID made from a name alone. Options are stored under each plug-in's ID in the current
 * user's registry, so each Start reads what earlier runs wrote.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Example;
using WelsaRio.Plugin;
using WelsaRio.RenraDex.Plugin;
using WelsaRio.Stubs;
using Xunit;

/// <summary>
/// A plug-in author's settings with a login check, over the example's options.
/// </summary>
[Settings("Login Sample", Image = "icon.png", OptionsType = typeof(FolderOptions), Login = true)]
public class LoginSettings : PluginSettings
{
    /// <summary>
    /// Any username passes with the password "right".
    /// </summary>
    protected override bool CheckLogin(string username, string password)
    {
        return password == "right";
    }
}

[Provider(typeof(LoginSettings))]
public class LoginProvider : PluginProvider
{
}

public class SettingsTests
{
    /// <summary>
    /// Each call starts a new provider. Its options are what is stored at that point, not a copy in
    /// memory.
    /// </summary>
    private static PluginSettings Start()
    {
        LoginProvider provider = new LoginProvider();
        ((IRenraDexProvider)provider).SetRenraDexHost(new HostStandIn(new NameValueCollection()));
        return provider.Settings;
    }

    [Fact]
    public void OptionsChangedOnTheSettingsScreenAndALoginAreKept()
    {
        PluginSettings started = Start();
        IRenraDexProviderSettings settings = started;
        // The ID "login_sample" comes from the name. Login = true sets RequiresLogin, and the
        // 16-pixel image comes from the "icon.png" resource.
        Assert.Equal(new object[] { "Login Sample", "login_sample", true, true, 16 }, new object[] { settings.Name, settings.ID, settings.RequiresLogin, settings.HasOptions, settings.Image.Width });
        // The stored value is flipped, so the change shows whatever earlier runs left behind.
        bool includeHidden = !((FolderOptions)started.Info.Options).IncludeHidden;

        int changes = 0;
        // The grid's copy is taken before the login below.
        PropertyGrid grid = (PropertyGrid)settings.ConfigureOptions(null, delegate { changes++; });
        string username = Guid.NewGuid().ToString("N");
        // The login is stored and becomes info.Options.
        Assert.True(settings.TestLogin(username, "right"));
        // Setting the value through the descriptor changes the grid's copy but raises no event.
        TypeDescriptor.GetProperties(grid.SelectedObject)["IncludeHidden"].SetValue(grid.SelectedObject, includeHidden);
        // Calling the protected OnPropertyValueChanged raises PropertyValueChanged. Its handler
        // copies the login from info.Options into the copy, so storing the copy does not wipe out
        // the login.
        typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(grid.SelectedGridItem, !includeHidden) });
        Assert.Equal(1, changes);

        object stored = new RegistryService().Read(started.Info, "config");
        // The failed login must leave the stored "config" value as it was.
        Assert.False(settings.TestLogin("someone else", "wrong"));
        Assert.Equal(stored, new RegistryService().Read(started.Info, "config"));

        FolderOptions options = (FolderOptions)Start().Info.Options;
        // A new provider reads the changed option and the login together.
        Assert.Equal(new object[] { includeHidden, username, "right" }, new object[] { options.IncludeHidden, options.Username, options.Password });
    }

    [Fact]
    public void StoredOptionsThatAreNoXmlGiveTheDefaults()
    {
        PluginSettings started = Start();
        // Overwrites the stored options with text that cannot be read as XML.
        new RegistryService().Write(started.Info, "config", "<not xml");
        FolderOptions options = (FolderOptions)Start().Info.Options;
        Assert.Equal(new object[] { false, null }, new object[] { options.IncludeHidden, options.Username });
    }

    [Fact]
    public void NameAloneGivesTheDefaultId()
    {
        // Lower-casing and using '_' for the space and '-' gives "my_video_site_plugin". The
        // expected ID is its first 15 characters.
        Assert.Equal("my_video_site_p", new SettingsAttribute("My Video-Site Plugin").ID);
    }
}
