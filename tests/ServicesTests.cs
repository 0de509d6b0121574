/*
 * Covers the menu's paid, social and ad services against the test engine. It runs purchases
 * through the default store, which answers unpaid, and through PaidStore, and checks restores by
 * platform and Play Games achievements. It also covers the rate and walkthrough flows with their
 * rewarded ads and certificate check, the more-games list fetched through an HTTP proxy aimed at a
 * local server, loading between levels, and the ads manager's banner and pause handling. Most
 * checks read Engine.Log, Engine.OpenedUrls or the active build index after Engine.RunUntil has
 * let frames pass.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PurchaseTests
{
    [Fact]
    public void TheStoreAnswersUnpaidSoNothingUnlocks()
    {
        MenuController menu = World.Menu();
        menu.AllLevels();
        menu.BonusPack1();
        menu.RemoveAds();
        Assert.Equal(3, Engine.Log.Count(l => l.StartsWith("OnPurchaseFailed")));
        Assert.False(World.Active(menu.checkBoxVip) || World.Active(menu.checkBox1) || World.Active(menu.checkBoxAds));
        Assert.False(Purchaser.VIPPack.bought || Purchaser.UnlockBonusPack1.bought || Purchaser.DisableAds.bought);
        Assert.False(MenuScene.Levels.Levels[9].IsLevelBought);
    }

    [Fact]
    public void APaidPackIsSavedAndItsButtonOpensItsLevels()
    {
        MenuController menu = World.Menu();
        PaidStore.Open();
        menu.BonusPack2();
        Assert.True(World.Active(menu.checkBox2) && !World.Active(menu.checkBox1));
        Assert.Equal(1, PlayerPrefs.GetInt(Purchaser.UnlockBonusPack2.ProductId));
        Assert.True(MenuScene.Levels.Levels[12].IsLevelBought && !MenuScene.Levels.Levels[9].IsLevelBought);

        menu.BonusPack2();
        Assert.True(World.Active(menu.levelSelect));
        Assert.Equal("Level 13", menu.levelSelect.GetComponent<LevelSelectController>().Slots[0].levelName.text);
    }

    [Fact]
    public void VipUnlocksEveryPackAndRemovesAds()
    {
        MenuController menu = World.Menu();
        PaidStore.Open();
        menu.AllLevels();
        Assert.True(World.Active(menu.checkBoxVip) && World.Active(menu.checkBox1) && World.Active(menu.checkBox3) && World.Active(menu.checkBoxAds));
        Assert.False(World.Active(menu.VipText));
        Assert.False(menu.DisableAdsButton.interactable);
        Assert.True(Purchaser.DisableAds.bought && Purchaser.UnlockBonusPack3.bought);
        Assert.True(MenuScene.Levels.Levels[17].IsLevelBought);
        menu.BonusPack3();
        Assert.Equal("Level 16", menu.levelSelect.GetComponent<LevelSelectController>().Slots[0].levelName.text);
    }

    [Fact]
    public void RestoreIsRefusedOnAndroidAndAsksTheStoreOnceOnIPhone()
    {
        MenuController menu = World.Menu();
        menu.RestorePurchases();
        Assert.Contains(Engine.Log, l => l.StartsWith("RestorePurchases FAIL. Not supported on this platform. Current = Android"));

        menu = World.Menu();
        Engine.Platform = RuntimePlatform.IPhonePlayer;
        PaidStore store = PaidStore.Open();
        menu.RestorePurchases();
        menu.RestorePurchases();
        Assert.Equal(1, store.Restores);
    }
}

public class SocialTests
{
    [Fact]
    public void AchievementsScreenAndReports()
    {
        MenuController menu = World.Menu();
        menu.OnSocialButton();
        Assert.Contains("PlayGames: achievements UI shown", Engine.Log);

        ReportProgress report = World.Add<ReportProgress>();
        // Both reports must leave their achievements at 100 percent progress.
        report.EscapeNinja();
        report.Grandmaster();
        Assert.Equal(100, PlayGamesPlatform.Progress[GPGSIds.achievement_escape_ninja]);
        Assert.Equal(100, PlayGamesPlatform.Progress[GPGSIds.achievement_grandmaster]);
    }

    [Fact]
    public void RateOpensTheStorePageAndItsButtonGoesBackOrToLevelFour()
    {
        MenuController menu = World.Menu();
        menu.OpenRatePage();
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.escapegame", Engine.OpenedUrls);
        menu.SetScreen(menu.rateScreen);
        menu.rateScreen.GetComponent<ButtonList>().buttons[0].onClick.Invoke();
        Assert.True(World.Active(menu.mainSreen) && !World.Active(menu.rateScreen));

        MenuController.SheduledScreen = MenuController.MenuScreen.Rate;
        menu = World.Load(0);
        Assert.True(World.Active(menu.rateScreen));
        menu.rateScreen.GetComponent<ButtonList>().buttons[0].onClick.Invoke();
        Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 4);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }
}

public class WalkthroughTests
{
    [Fact]
    public void AWalkthroughFollowsARewardedAdAndIgnoresASecondPress()
    {
        MenuController menu = World.Menu();
        menu.OnPlayButtonPressed();
        Engine.Frame();
        LevelSelectController select = menu.levelSelect.GetComponent<LevelSelectController>();
        int presses = 0;
        System.Action pressAgain = () => { presses++; select.OpenWalkthrough(select.Slots[0]); };
        // The handler is put in front of the existing ones, so it presses slot 0 again while the
        // first walkthrough's rewarded ad closes; it is removed right after.
        IronSourceEvents.onRewardedVideoAdClosedEvent = pressAgain + IronSourceEvents.onRewardedVideoAdClosedEvent;
        select.OpenWalkthrough(select.Slots[1]);
        IronSourceEvents.onRewardedVideoAdClosedEvent -= pressAgain;

        // Only the first press opens a page, the one for slot 1, and the assistant achievement
        // gets one step.
        Assert.Equal(1, presses);
        Assert.Equal(new[] { "https://www.youtube.com/watch?v=video2" }, Engine.OpenedUrls);
        Assert.Contains("ironSource: rewarded video shown", Engine.Log);
        Assert.Equal(1, PlayGamesPlatform.Steps[GPGSIds.achievement_addicted_to_assistant]);

        // OpenCurrentLevelWalkthrough uses the level held in Config, here Levels[0].
        Config.Instance.CurrentLevel = MenuScene.Levels.Levels[0];
        select.walkThroughController.OpenCurrentLevelWalkthrough();
        Assert.Equal("https://www.youtube.com/watch?v=4DKZ-JFl57A", Engine.OpenedUrls.Last());

        // Once the list starts from index 9, slot 0 is an unbought level, so the bonus screen
        // opens and no page is added.
        select.SetLevels(9);
        select.OpenWalkthrough(select.Slots[0]);
        Assert.True(World.Active(menu.BonusScreen));
        Assert.Equal(2, Engine.OpenedUrls.Count);

        using RSA key = RSA.Create(2048);
        // The self-signed certificate is valid from one day before now until one day after. With
        // chain errors reported, the callback rejects it.
        X509Certificate2 untrusted = new CertificateRequest("CN=untrusted", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSelfSigned(System.DateTimeOffset.Now.AddDays(-1), System.DateTimeOffset.Now.AddDays(1));
        using X509Chain chain = new X509Chain();
        chain.Build(untrusted);
        Assert.False(select.walkThroughController.MyRemoteCertificateValidationCallback(null, untrusted, chain, System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors));
    }
}

public class MoreGamesTests
{
    static MoreGamesControl Open(MenuController menu)
    {
        // Pushing the more-games screen is what starts its load.
        menu.SetScreen(menu.moreGames);
        return menu.moreGames.GetComponent<MoreGamesControl>();
    }

    [Fact]
    public void TheListAndBannerComeFromTheServerAndDownloadOpensTheAndroidLink()
    {
        // Port 0 lets the system pick a free port, and the default proxy routes the client's
        // requests to that local server.
        TcpListener server = MoreGamesServer.Start(0);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        try
        {
            MenuController menu = World.Menu();
            MoreGamesControl more = Open(menu);
            Assert.True(Engine.RunUntil(() => more.BannerImage.sprite != null));
            Assert.Equal("Escape from the old mansion", more.CaptionText.text);
            // The banner comes back as a texture four pixels wide.
            Assert.Equal(4, more.BannerImage.sprite.texture.width);
            more.OnDownloadPressed();
            Assert.Equal("https://play.google.com/store/apps/details?id=com.example.mansionescape", Engine.OpenedUrls.Last());

            menu.BackToPreviousScreen();
            // An unknown prefix makes the request fail, which is logged as an error.
            more.DataPrefix = "unknown";
            Open(menu);
            Assert.True(Engine.RunUntil(() => Engine.Log.Contains("Error reading more games from server!")));
        }
        finally
        {
            server.Stop();
        }

        // The server is stopped but the proxy still points at it, so the load fails. Reopening
        // logs loading again, which shows that each open starts a new request.
        MenuController again = World.Menu();
        MoreGamesControl failing = Open(again);
        Assert.True(Engine.RunUntil(() => Engine.Log.Contains("Error reading more games from server!")));
        again.BackToPreviousScreen();
        Engine.Log.Clear();
        Open(again);
        Assert.True(Engine.RunUntil(() => Engine.Log.Contains("Loading More Games from server...")));
        HttpClient.DefaultProxy = new WebProxy();
    }
}

public class BetweenLevelsTests
{
    [Fact]
    public void ContinueLoadsABoughtLevelWithAnAdOrTheBonusScreen()
    {
        MenuController menu = World.Menu();
        // Level 10 is not bought, so continuing reloads the menu on the bonus screen. The menu
        // variable is cleared so that the wait finds the new instance.
        EndLevel.IndexOfLevelToLoad = 10;
        menu.OnContinueButtonPressed();
        menu = null;
        Engine.RunUntil(() => (menu = Object.FindObjectOfType<MenuController>()) != null && World.Active(menu.BonusScreen));
        Assert.True(World.Active(menu.BonusScreen));

        // With pack 1 saved as bought, the same press shows a rewarded video and loads build 10.
        PlayerPrefs.SetInt(Purchaser.UnlockBonusPack1.ProductId, 1);
        menu.OnContinueButtonPressed();
        Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 10);
        Assert.Equal(10, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("Showing Rewarded Video", Engine.Log);
    }

    [Fact]
    public void ProceedShowsMoreGamesInTheMenu()
    {
        MenuController menu = World.Menu();
        menu.SetScreen(menu.useless);
        menu.OnProceedButtonPressed();
        // A destroyed Unity object compares equal to null, so the old menu reads null once the
        // menu scene reloads, and the new menu has more games showing.
        Assert.True(Engine.RunUntil(() => menu == null && World.Active(Object.FindObjectOfType<MenuController>().moreGames)));
    }
}

public class AdsTests
{
    [Fact]
    public void BannerInLevelsHiddenOnScreensAndPauseReachesTheSdk()
    {
        // The banner is hidden in the menu and its screens and shown in level scene 1. Pause and
        // resume reach the SDK agent, and here the rewarded video's close callback runs before
        // ShowRewardedVideo returns.
        MenuController menu = World.Menu();
        Assert.False(IronSource.Agent.BannerVisible);
        menu.SetScreen(menu.options);
        Assert.False(IronSource.Agent.BannerVisible);
        World.Load(1);
        Assert.True(IronSource.Agent.BannerVisible);

        MelvedexAdsManager.Instance.SendMessage("OnApplicationPause", true);
        Assert.True(IronSource.Agent.Paused);
        MelvedexAdsManager.Instance.SendMessage("OnApplicationPause", false);
        Assert.False(IronSource.Agent.Paused);

        bool closed = false;
        MelvedexAdsManager.Instance.ShowRewardedVideo(() => closed = true);
        Assert.True(closed);
        Assert.Contains("ironSource: rewarded video shown", Engine.Log);
    }

    [Fact]
    public void PaidPlayersLoadLevelsWithoutAnAd()
    {
        World.Menu();
        PaidStore.Open();
        // Once DisableAds is bought, loading level 6 with the flag set shows no rewarded video,
        // and level 1 shows no banner.
        Purchaser.Instance.PurchaseItem(Purchaser.DisableAds);
        Singleton<SceneLoader>.Instance.LoadLevelAsync(6, true);
        Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 6);
        Assert.DoesNotContain("Showing Rewarded Video", Engine.Log);
        World.Load(1);
        Assert.False(IronSource.Agent.BannerVisible);
    }
}
