/*
 * Drives the start menu through clicks and waits, checking what it prints and what it saves in
 * PlayerPrefs. Several cases start a second Game on the first one's prefs folder to see that
 * coins, the sound and music settings and the reset are read back on start. Another case checks
 * that the managers keep one instance across a scene load. The connection check is pointed at a
 * local port that is first closed and then served by an HttpListener.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsSavedCoinsAndSoundStateAndManagersSurviveALoad()
    {
        var first = new Game();
        DataScript.Instance.SaveCoin(7);
        first.Do("click SettingsButton", "click SoundToggle");

        // A second Game on the same prefs folder starts over the saved coins and sound setting and
        // prints them.
        var game = new Game(0, first.prefs);
        string shown = game.Do("wait 0.1");
        Assert.Contains("[text] CoinText: 7", shown);
        Assert.Contains("[toggle] SoundToggle: off", shown);
        var data = DataScript.Instance;
        var sound = SoundManager.Instance;
        // Loading scene 0 again keeps the same DataScript and SoundManager objects.
        Application.LoadLevel(0);
        game.Do("wait 0.05");
        Assert.Same(data, DataScript.Instance);
        Assert.Same(sound, SoundManager.Instance);
    }

    [Fact]
    public void ASecondManagerDestroysItself()
    {
        var game = new Game();
        var first = AdmobManager.Instance;
        // A second AdmobManager added to the scene is gone after one frame, and Instance still
        // points at the first.
        var second = new GameObject("AdmobManager").AddComponent<AdmobManager>();
        game.Do("wait 0.05");
        // Compared with == rather than Assert.Null, because a destroyed component is still a C#
        // object and only UnityEngine.Object's == reports it as null.
        Assert.True(second == null);
        Assert.Same(first, AdmobManager.Instance);
    }

    [Fact]
    public void SoundOffSilencesEffectsAndIsKept()
    {
        var game = new Game();
        game.Do("wait 0.1", "click SettingsButton");
        // While sound is on, clicking the music toggle plays the click sound and turns music off;
        // once the sound toggle is off too, closing the settings plays nothing.
        Assert.Contains("[sound] clickSound", game.Do("click MusicToggle"));
        game.Do("click SoundToggle");
        Assert.DoesNotContain("[sound]", game.Do("click CloseSettingsButton"));
        // Both settings are saved as 0, and a new run on the same folder reads them back as off.
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));

        new Game(0, game.prefs);
        Assert.False(SoundManager.Instance.IsSoundEnable());
        Assert.False(SoundManager.Instance.IsMusicEnable());
    }

    [Fact]
    public void ResetDataClearsSavedCoins()
    {
        var game = new Game();
        DataScript.Instance.SaveCoin(5);
        // Reset data clears the 5 saved coins, which the next run reads as 0.
        game.Do("wait 0.1", "click SettingsButton", "click ResetDataButton");
        new Game(0, game.prefs);
        Assert.Equal(0, DataScript.Instance.GetCoin());
    }

    [Fact]
    public void LinksOpenAndQuitEndsTheGame()
    {
        var game = new Game();
        string shown = game.Do("click RateButton", "click FacebookButton", "click QuitButton");
        Assert.Contains("[url] https://example.com/fighting-game", shown);
        Assert.Contains("[url] https://www.facebook.com/SamplePageExample", shown);
        // The quit button asks the engine to quit, and Engine.quitRequested records that.
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public async Task MoreGamesOpensThePageOnlyWithAConnection()
    {
        var game = new Game();
        // Binding to port 0 gets a free port from the system; stopping the listener leaves nothing
        // on it, so the connection check fails and no page opens.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        GameService.Instance.connectionCheckUrl = "http://127.0.0.1:" + port + "/";
        Assert.DoesNotContain("[url]", game.Do("click MoreGamesButton"));

        // The same port now answers one request with a small page, and the click opens the store
        // page.
        var http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        var serve = Task.Run(() =>
        {
            var context = http.GetContext();
            byte[] body = Encoding.UTF8.GetBytes("<html>online</html>");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });
        string shown = game.Do("click MoreGamesButton");
        // Awaiting the server task makes sure its one request was answered before the listener
        // stops.
        await serve;
        http.Stop();
        Assert.Contains("[url] https://play.google.com/store/apps/developer?id=Example+Games", shown);
    }

    [Fact]
    public void ChoosingFightersAndStageSavesThemAndAsksForTheFight()
    {
        var game = new Game();
        // Training mode with fighter 1 as the player; Escape then goes back a step and hides the
        // enemy choice.
        game.Do("click PlayButton", "click TrainingButton", "wait 0.1", "click Char1Button", "click PlayerSelectButton");
        string back = game.Do("key Escape");
        Assert.Contains("[hide] EnemySelectButton", back);
        // Choosing the player again, then enemy 1 and stage 2, and pressing start saves all four
        // values and loads scene 1.
        game.Do("click PlayerSelectButton", "click Char1Button", "click EnemySelectButton", "click Stage2Button");
        string shown = game.Do("click StartButton");
        Assert.Equal(1, PlayerPrefs.GetInt("playerIndex"));
        Assert.Equal(1, PlayerPrefs.GetInt("enemyIndex"));
        Assert.Equal(2, PlayerPrefs.GetInt("stage"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsTraining"));
        Assert.Contains("[scene] 1", shown);
    }
}
