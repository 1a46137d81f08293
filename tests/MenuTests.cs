using System.Linq;
using System.Text.RegularExpressions;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene: ads and cross-promotion, the quit dialog, the skybox, car and level selection, loading.</summary>
public class MenuTests : GameTest
{
    static string[] Shown(string prefix) => Engine.Objects.Where(g => g.name.StartsWith(prefix) && g.activeInHierarchy).Select(g => g.name).ToArray();

    int Count(string text) => Regex.Matches(Printed, Regex.Escape(text)).Count;

    [Fact]
    public void MainMenuStartsOneKeptAdsManagerWithAnalyticsAndTheBootupAd()
    {
        Host.Start(0);
        Host.Do("wait 1");
        Engine.LoadScene(0);
        Host.Frames(2);

        Assert.Single(Engine.Objects, g => g.tag == "AdsManager");
        Assert.Contains("Flurry: session started", Printed);
        Assert.Contains("Heyzap started", Printed);
        Assert.Equal(1, Count("HZInterstitialAd shown"));
    }

    [Fact]
    public void BootupAdGivesUpAfterEightChecks()
    {
        // The eighth check, about 8 s in, still shows an ad that is ready; after it nothing does.
        foreach (var (waited, shownByThePoll) in new[] { ("wait 7.5", 1), ("wait 8.5", 0) })
        {
            Engine.Reset();
            Host.Start(0);
            AdsManager.ShowInstertitialsAds();
            Host.Do(waited);
            int shownBefore = Count("HZInterstitialAd shown");
            AdsManager.LoadInstertitialsAds();
            Host.Do("wait 3");
            Assert.Equal(shownByThePoll, Count("HZInterstitialAd shown") - shownBefore);
        }
    }

    [Fact]
    public void CrossPromotionDownloadsTheOtherGamesBanners()
    {
        Constants.MenuAdsSprite = Constants.SubmenuSprite = Constants.QuitAdsSprite = null;
        Host.Start(0);

        Assert.Equal("market://details?id=com.example.offroad.truck.transport", Constants.CrossPromotionGameUrl);
        Assert.Equal((512f, 256f), (Constants.MenuAdsSprite.rect.width, Constants.MenuAdsSprite.rect.height));
        Assert.Equal((600f, 100f), (Constants.SubmenuSprite.rect.width, Constants.SubmenuSprite.rect.height));
        Assert.Equal((300f, 150f), (Constants.QuitAdsSprite.rect.width, Constants.QuitAdsSprite.rect.height));
    }

    [Fact]
    public void BannerShowsItsSpriteAndAClickOpensTheStoreAndReloadsTheAds()
    {
        Host.Start(0);
        var downloaded = Constants.SubmenuSprite;
        Host.Do("open Menu/VahicleSelection");
        Assert.Same(downloaded, Find("SubMenuBanner").GetComponent<Image>().sprite);

        Host.Do("click SubMenuBanner");
        Assert.Contains("Application.OpenURL market://details?id=com.example.offroad.truck.transport", Printed);
        Assert.Contains("Flurry: event SubmenuIconClicked", Printed);
        Assert.NotSame(downloaded, Constants.SubmenuSprite);
    }

    [Fact]
    public void AReplyNamingThisGameChangesNothingAndTheBannersStayHidden()
    {
        Constants.CrossPromotionGameUrl = null;
        Constants.MenuAdsSprite = Constants.SubmenuSprite = Constants.QuitAdsSprite = null;
        var ownPackage = Constants.PakageName;
        Constants.PakageName = "com.example.offroad.truck.transport";
        try
        {
            Host.Start(0);
            Host.Do("key Escape");
        }
        finally { Constants.PakageName = ownPackage; }

        Assert.Null(Constants.CrossPromotionGameUrl);
        Assert.Null(Constants.MenuAdsSprite);
        Assert.Null(Find("MenuAdsHolder"));
        Assert.False(Find("QuitMenuAd").GetComponent<Image>().enabled);
    }

    [Fact]
    public void EscapeOpensOneQuitDialogThatCancelClosesAndQuitQuits()
    {
        Host.Start(0);
        Host.Do("key Escape");
        Host.Do("key Escape");
        Assert.Single(Engine.Objects, g => g.tag == "QuitMenu");

        Host.Do("click Cancel");
        Assert.Null(Find("QuitMenu(Clone)"));
        Assert.Null(Find("Quit"));

        Host.Do("key Escape");
        Host.Do("click Quit");
        Assert.Contains("Application.Quit", Printed);
    }

    [Fact]
    public void SkyboxTurnsWhilePressedAndStopsWhenReleased()
    {
        // Pressed some seconds in, it turns from where it was: two frames of 0.1 s at 2.5.
        Host.Start(0);
        Host.Do("wait 2");
        Host.Do("press Skybox");
        Assert.Equal(0.5f, RenderSettings.skybox.GetFloat("_Rotation"), 3);

        Host.Do("release Skybox");
        Host.Do("wait 1");
        Assert.Equal(0.5f, RenderSettings.skybox.GetFloat("_Rotation"), 3);
    }

    [Fact]
    public void CarSelectionStepsSavesAndOpensTheNextMenus()
    {
        PlayerPrefs.SetInt("Car2", 1);
        Host.Do("open Menu/VahicleSelection");
        Assert.Equal(new[] { "Car1" }, Shown("Car"));

        Host.Do("click RightButton");
        Assert.Equal(new[] { "Car2" }, Shown("Car"));
        Assert.Equal(2, PlayerPrefs.GetInt("Constants.CurrentCar"));
        Assert.False(Find("Car2").transform.GetChild(0).gameObject.activeSelf);

        Host.Do("click back");
        Assert.NotNull(Find("MainMenu(Clone)"));
        Assert.Null(Find("VahicleSelection(Clone)"));

        Host.Do("open Menu/VahicleSelection");
        Assert.Equal(new[] { "Car2" }, Shown("Car"));
        Host.Do("click Select");
        Assert.NotNull(Find("LS(Clone)"));
        Assert.Null(Find("VahicleSelection(Clone)"));
    }

    [Fact]
    public void LevelSelectionStepsSavesAndOpensLoadingOrGoesBack()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        Host.Do("open Menu/LS");
        Assert.Equal(new[] { "Level1" }, Shown("Level"));

        Host.Do("click RightButton");
        Assert.Equal(new[] { "Level2" }, Shown("Level"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.False(Find("Level2").transform.GetChild(1).gameObject.activeSelf);

        Host.Do("click back");
        Assert.NotNull(Find("VahicleSelection(Clone)"));
        Host.Do("click Select");
        Host.Do("click play");
        Assert.NotNull(Find("Loading(Clone)"));
        Assert.Null(Find("LS(Clone)"));
    }

    [Fact]
    public void CarAndLevelSelectionWrapAroundAtBothEnds()
    {
        Host.Do("open Menu/VahicleSelection");
        Host.Do("click LeftButton");
        Assert.Equal(new[] { "Car6" }, Shown("Car"));
        Host.Do("click RightButton");
        Assert.Equal(new[] { "Car1" }, Shown("Car"));

        Host.Do("click Select");
        Host.Do("click LeftButton");
        Assert.Equal(new[] { "Level15" }, Shown("Level"));
        Host.Do("click RightButton");
        Assert.Equal(new[] { "Level1" }, Shown("Level"));
    }

    [Fact]
    public void PlayOnALockedLevelDoesNothing()
    {
        Host.Do("open Menu/LS");
        Host.Do("click RightButton");
        Assert.True(Find("Level2").transform.GetChild(1).gameObject.activeSelf);

        Host.Do("click play");
        Assert.NotNull(Find("LS(Clone)"));
        Assert.Null(Find("Loading(Clone)"));
    }

    [Fact]
    public void LoadingShowsProgressUntilTheLevelReplacesTheMenu()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Host.Start(0);
        Host.Do("open Menu/Loading");
        Assert.Equal(0.25f, Find("Bar").GetComponent<UISprite>().fillAmount);
        Assert.Equal("25%", Find("Progress").GetComponent<UILabel>().text);
        Assert.True(Find("Icon").transform.eulerAngles.z < 0);

        Host.Do("wait 1");
        Assert.NotNull(Find("GameManager"));
        Assert.Null(Find("Loading(Clone)"));
        Assert.Null(Find("MainMenu(Clone)"));
    }

    [Fact]
    public void AdsShowWhatIsFetchedAndVideoFallsBackToAnInterstitial()
    {
        HZVideoAd.Show();
        AdsManager.LoadInstertitialsAds();
        AdsManager.ShowVideoAds();
        Assert.Equal(1, Count("HZInterstitialAd shown"));

        AdsManager.LoadAllAds();
        AdsManager.ShowVideoAds();
        Assert.Equal(1, Count("HZVideoAd shown"));
        AdsManager.ShowInstertitialsAds();
        Assert.Equal(2, Count("HZInterstitialAd shown"));
    }
}
