/*
 * Checks AppSettings, which reads its XML on first use, and the banner layout and no-sleep scripts
 * that depend on it. The settings tests call RunFresh, so each one runs with the engine and game
 * reloaded and AppSettings read anew. LoadSettings then writes a test file when a banner value is
 * given, and fixes the screen at 1000 by 500.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests : Scene
{
    // AppSettings reads the shipped file, or the test's own, on its first use.
    static void LoadSettings(string banner = null, string languages = null)
    {
        if (banner != null)
        {
            // Each call gets a new temporary folder; in a fresh run the engine's statics start
            // over, so a folder set by another test does not carry over.
            Resources.folder = Directory.CreateTempSubdirectory().FullName;
            // The language list is inserted as given, so an empty string leaves the Language
            // element empty.
            File.WriteAllText(Path.Combine(Resources.folder, "AppSettings.xml"), "<body><Build><Banner>" + banner
                + "</Banner><BundleIdentifier>test</BundleIdentifier><Language>" + languages + "</Language></Build></body>");
        }
        Screen.width = 1000;
        Screen.height = 500;
    }

    [Fact]
    public void ShippedSettingsHaveBannerAndDeviceLanguage()
    {
        // The outer run returns here once the fresh run has executed the body and its assertions.
        if (RunFresh()) return;
        Application.systemLanguage = SystemLanguage.Russian;
        LoadSettings();
        Assert.True(AppSettings.Banner);
        Assert.Equal("com.example.batting", AppSettings.Boundle);
        Assert.Equal(SystemLanguage.Russian, AppSettings.Language);
        Assert.Equal(1000, AppSettings.ScreenWidth);
        // The shipped file has a banner, and the height drops from 500 to 420, leaving 80 for it.
        Assert.Equal(420, AppSettings.ScreenHeight);
    }

    [Fact]
    public void WithoutBannerFullHeightAndUnlistedLanguageFallsBackToFirst()
    {
        if (RunFresh()) return;
        Application.systemLanguage = SystemLanguage.English;
        LoadSettings("false", "Russian");
        Assert.False(AppSettings.Banner);
        Assert.Equal(500, AppSettings.ScreenHeight);
        // English is not listed, so the first listed language, Russian, is used.
        Assert.Equal(SystemLanguage.Russian, AppSettings.Language);
    }

    [Fact]
    public void EmptyLanguageListGivesEnglish()
    {
        if (RunFresh()) return;
        Application.systemLanguage = SystemLanguage.Russian;
        LoadSettings("true", "");
        // With no languages listed, English is used even though the device is set to Russian.
        Assert.Equal(SystemLanguage.English, AppSettings.Language);
    }

    static BannerSetup Banner()
    {
        var setup = new GameObject("UI Root").AddComponent<BannerSetup>();
        setup.uiRoot = setup.gameObject.AddComponent<UIRoot>();
        setup.uiRoot.manualHeight = 1000;
        setup.menuWidget = new GameObject("Menu").AddComponent<UIWidget>();
        // The menu widget starts inactive and the frame activates it, as Banner asserts.
        setup.menuWidget.gameObject.SetActive(false);
        setup.userWidget = new GameObject("User").AddComponent<UIWidget>();
        // It starts at 5 so the tests can see it replaced: 160 with a banner, 0 without.
        setup.userWidget.bottomAnchor.absolute = 5;
        setup.bannerWidget = new GameObject("Banner").AddComponent<UIWidget>();
        PlayerLoop.RunFrame(0.02f);
        Assert.True(setup.menuWidget.gameObject.active);
        return setup;
    }

    [Fact]
    public void BannerLiftsMenuAndUserWidgets()
    {
        if (RunFresh()) return;
        LoadSettings();
        BannerSetup setup = Banner();
        Assert.True(setup.bannerWidget.gameObject.active);
        // 160 matches the 80 banner pixels out of 500 scaled to the UI root's manualHeight of
        // 1000.
        Assert.Equal(160, setup.menuWidget.bottomAnchor.absolute);
        Assert.Equal(160, setup.userWidget.bottomAnchor.absolute);
        Assert.Equal(160, setup.bannerWidget.topAnchor.absolute);
    }

    [Fact]
    public void WithoutBannerAnchorsAreZeroAndBannerHidden()
    {
        if (RunFresh()) return;
        LoadSettings("false", "English");
        BannerSetup setup = Banner();
        Assert.False(setup.bannerWidget.gameObject.active);
        Assert.Equal(0, setup.userWidget.bottomAnchor.absolute);
        Assert.Equal(0, setup.bannerWidget.topAnchor.absolute);
    }

    [Fact]
    public void ScreenNeverSleeps()
    {
        // Reset first so that the assertion depends on NoSleep setting it.
        Screen.sleepTimeout = 0;
        new GameObject("Camera").AddComponent<NoSleep>();
        PlayerLoop.RunFrame(0.02f);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }
}
