/*
 * Checks the settings assets: project and app settings read from JSON under the Resources folder,
 * asset names built from the active platform, values that follow the active edition, and the
 * defaults and setter rules when an asset, an identity, a PNS entry or the language table is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : SceneTest
{
	[Fact]
	public void ProjectSettingsLoadTheShippedAssetAndNameThePlatformAssets()
	{
		var settings = PrjSettings.instance.settings;

		Assert.NotNull(settings);
		Assert.Equal(MageAppBrand.MAGE, settings.brand);
		// A platform asset name is the base name joined to the platform and store with
		// underscores.
		Assert.Equal("Icons_Android_Default", PrjSettings.GetAssetNameToActivePlatform("Icons"));
		Assert.Equal("AppSettings_Android_Default", AppSettings.assetFullName);
	}

	[Fact]
	public void ActivePlatformSettingsAreMadeOnceFromTheDefaults()
	{
		var settings = PrjSettings.instance.settings;
		var active = settings.activePlatformSettings;
		active.usingPush = false;

		// The active platform settings are made once and the same object comes back on every read,
		// so a change to it stays; ShallowCopy gives a separate object whose flags change apart.
		Assert.Same(active, settings.activePlatformSettings);
		Assert.True(active.usingPlayMaker);
		Assert.Equal(MageAppStore.Default, active.appStore);
		var copy = active.ShallowCopy();
		copy.usingIAP = true;
		Assert.False(active.usingIAP);
	}

	[Fact]
	public void AppSettingsLoadTheEditionFromTheShippedAsset()
	{
		var settings = AppSettings.instance;
		var app = settings.appInfo;

		Assert.Equal(MageAppType.Full, app.activeAppType);
		Assert.Equal("Drawing Book", app.productName);
		Assert.Equal("1.2.0", app.bundleVersion);
		Assert.Equal("com.samplestudio.drawing", app.bundleIdentifier);
		Assert.Equal("com.samplestudio.drawing", app.appId);
		// A Full build's full and lite counterparts are its Freemium edition.
		Assert.Equal("com.samplestudio.drawingfree", app.fullVersionAppId);
		Assert.Equal("com.samplestudio.drawingfree", app.liteVersionAppId);
		// Unlike fullVersionAppId, the full-version URI is built from the app's own id.
		Assert.Equal("market://details?id=com.samplestudio.drawing", app.GetFullVersionUri());
		Assert.Equal("drawinglite", app.liteVersionShortBundleId);
		// Another edition's short id counts as the current product; an unrelated id does not.
		Assert.True(app.IsCurrentAppProduct("drawingfree"));
		Assert.False(app.IsCurrentAppProduct("dummy"));
		Assert.True(app.splitBinary);
		Assert.True(app.usePatchOBB);
		Assert.True(settings.PNS.enabled);
		Assert.Equal("0c8e5a3a-51f4-4f41-9e2a-7d1b6c2f9a10", settings.PNS.appId);
		Assert.Equal(new[] { "puzzles", "colors", "music" }, settings.appDomain.Keys);
		Assert.Equal("com.samplestudio.colorslite", settings.appDomain["colors"].appLinks[MageAppType.Lite].appId);
		Assert.Equal("UI/Sounds/SingleClick", settings.UI.UriClick);
		Assert.Equal("en", settings.UI.defaultLangStr);
		Assert.Equal("UI/CPUIViewControl", settings.CP.UriPrefabs[MageAppUILang.ru]);
		Assert.Equal("UI/GetFullVersionViewControl", settings.IAP.GetFullVersionUriPrefabs[MageAppUILang.en]);
		Assert.Equal(2, settings.Scene.ContentIndex);
		Assert.True(settings.usingInputMT);
	}

	[Fact]
	public void AMissingAppSettingsAssetFallsBackToDefaults()
	{
		var asset = Path.Combine(AppContext.BaseDirectory, "Resources", "Settings", AppSettings.assetFullName + ".asset");
		// The asset is moved aside and restored in finally, so later tests find it even when an
		// assertion fails.
		File.Move(asset, asset + ".off");
		try
		{
			var settings = AppSettings.instance;

			// Without the asset the domain table is empty rather than null, appInfo stays null and
			// refreshing links on resume defaults to on.
			Assert.Empty(settings.appDomain);
			Assert.Null(settings.appInfo);
			Assert.True(settings.refreshAppLinksInResume);
		}
		finally
		{
			File.Move(asset + ".off", asset);
		}
	}

	[Fact]
	public void EditionValuesFollowTheActiveEdition()
	{
		var app = AppSettings.instance.appInfo;
		app.activeAppType = MageAppType.Freemium;

		Assert.Equal("com.samplestudio.drawingfree", app.bundleIdentifier);
		Assert.Equal("com.samplestudio.drawing", app.fullVersionAppId);
		Assert.Equal("com.samplestudio.drawinglite", app.liteVersionAppId);
		Assert.Equal("drawing", app.fullVersionShortBundleId);
		// The patch OBB counts only where the binary is split.
		Assert.False(app.usePatchOBB);
		// PNS settings follow the edition too, and Freemium's are disabled.
		Assert.False(AppSettings.instance.PNS.enabled);
		// Versions are kept per edition: 2.0 goes to Freemium only, and switching back to Full
		// shows 1.2.0 again.
		app.UpdateBuildVersion("2.0");
		Assert.Equal("2.0", app.bundleVersion);
		app.activeAppType = MageAppType.Full;
		Assert.Equal("1.2.0", app.bundleVersion);
	}

	[Fact]
	public void MissingIdentitiesFallBackToDummyOrAWildcard()
	{
		// With no identities set, the current bundle id falls back to a dummy name, while an
		// edition's id asked for directly and the full-version id fall back to a wildcard.
		var app = new AppSettings.AppInformation();

		Assert.Equal("dummy", app.productName);
		Assert.Equal("com.samplestudio.dummy", app.bundleIdentifier);
		Assert.Equal("com.samplestudio.*", app.GetBundleIdentifier(MageAppType.Full));
		Assert.Equal("com.samplestudio.*", app.fullVersionAppId);
		Assert.Equal("1.0.0.0", app.bundleVersion);
		Assert.False(app.splitBinary);
	}

	[Fact]
	public void PnsEntriesAreMadeOnReadAndANullListNeverClears()
	{
		var settings = ScriptableObject.CreateInstance<AppSettings>();
		settings.appInfo = new AppSettings.AppInformation { activeAppType = MageAppType.Lite };
		settings.PNSList = new Dictionary<MageAppType, AppSettings.PNSSettings>();

		// Reading PNS creates the Lite entry in PNSList; assigning null afterwards is ignored, so
		// the list still holds that single entry.
		var pns = settings.PNS;
		settings.PNSList = null;

		Assert.Same(pns, settings.PNSList[MageAppType.Lite]);
		Assert.Single(settings.PNSList);
	}

	[Fact]
	public void SupportedLanguagesAreResetUnlessAllTwelveAreThere()
	{
		var ui = new AppSettings.UISettings();
		var all = ui.supportedLang.Keys.ToDictionary(lang => lang, lang => lang == MageAppUILang.jp);

		Assert.Equal(new[] { MageAppUILang.en, MageAppUILang.ru }, ui.supportedLang.Where(l => l.Value).Select(l => l.Key));
		// Eleven languages, with tr left out, are fewer than twelve, so the table is reset to its
		// defaults and jp is off; the full twelve are kept as given.
		ui.supportedLang = all.Where(l => l.Key != MageAppUILang.tr).ToDictionary(l => l.Key, l => l.Value);
		Assert.False(ui.supportedLang[MageAppUILang.jp]);
		ui.supportedLang = all;
		Assert.True(ui.supportedLang[MageAppUILang.jp]);
		// Removing tr through the getter leaves eleven, and reading the table again gives the
		// twelve defaults with jp off.
		ui.supportedLang.Remove(MageAppUILang.tr);
		Assert.False(ui.supportedLang[MageAppUILang.jp]);
		Assert.Equal(12, ui.supportedLang.Count);
	}
}
