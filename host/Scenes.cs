// The start program: the scenes as Unity's scene assets would hold them, built in code with the project's own
// components and inspector values. Scene indices are the ones Application.LoadLevel uses.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Follows Roster.Names, so the menu's buttons, icons and labels grow with that list.
    /// Roster.Prefabs must gain the fighter as well.
    /// </summary>
    public static int FighterCount { get { return Roster.Names.Length; } }
    /// <summary>
    /// Four stage buttons and four stage images. Button 0 is titled Random, the rest Stage 1 to
    /// Stage 3.
    /// </summary>
    public const int StageCount = 4;

    /// <summary>Where GameService checks the connection: this machine, unless GAME_CONNECTION_URL says otherwise.</summary>
    public static string ConnectionUrl = Environment.GetEnvironmentVariable("GAME_CONNECTION_URL") ?? "http://127.0.0.1:8790/";

    /// <summary>
    /// Fight and Watch share one builder and differ only in the flag. Program.Main loads scene 0
    /// unless given another index.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, "Menu", Menu);
        Engine.RegisterScene(1, "Fight", () => Fight(false));
        Engine.RegisterScene(2, "Tutorial", Tutorial);
        Engine.RegisterScene(3, "Watch", () => Fight(true));
    }

    /// <summary>The persistent managers; a scene's copies remove themselves when the first ones live on.</summary>
    static void Managers()
    {
        Add<DataScript>(Obj("DataScript"));
        var sound = Obj("SoundManager");
        Add<AudioSource>(sound, a => a.clip = new AudioClip("music", 60f));
        Clips(Add<SoundManager>(sound));
        Clips(Add<OnePieceSoundManager>(Obj("OnePieceSoundManager")));
        Add<AdmobManager>(Obj("AdmobManager"));
        // ConnectionUrl is read each time a scene is built, so assigning the field changes the URL
        // from the next load on.
        Add<GameService>(Obj("GameService"), g => g.connectionCheckUrl = ConnectionUrl);
    }

    static void Menu()
    {
        Managers();
        var canvas = Obj("Canvas").transform;
        var menu = Add<MenuControler>(Obj("MenuControler", canvas), m => m.appUrl = "https://example.com/fighting-game");

        var group1 = Obj("MainButtons", canvas);
        Btn("PlayButton", group1.transform, () => menu.PlayBtnClick());
        Btn("RateButton", group1.transform, () => menu.Rate());
        Btn("MoreGamesButton", group1.transform, () => menu.MoreGame());
        Btn("QuitButton", group1.transform, () => menu.Quit());
        // Starts inactive. GameObject.Find sees only active objects, so the host cannot click this
        // panel's buttons until SettingsButton turns it on.
        var settings = Obj("SettingsPanel", canvas, 0, 0, false);
        Btn("SettingsButton", group1.transform, () => { menu.OpenSetting(); settings.SetActive(true); });
        Btn("CloseSettingsButton", settings.transform, () => { menu.HideSetting(); settings.SetActive(false); });
        var soundToggle = Add<Toggle>(Obj("SoundToggle", settings.transform));
        // The toggle also gets a Button: the host's click flips isOn first, then runs this
        // listener, so TogleSound sees the new value.
        Add<Button>(soundToggle.gameObject).onClick.AddListener(() => menu.TogleSound());
        var musicToggle = Add<Toggle>(Obj("MusicToggle", settings.transform));
        Add<Button>(musicToggle.gameObject).onClick.AddListener(() => menu.TogleMusic());
        Btn("ResetDataButton", settings.transform, () => menu.ResetData());

        // The mode row and the fighter panel start inactive. Fight and Training set the mode
        // before showing the panel.
        var group2 = Obj("ModeButtons", canvas, 0, 0, false);
        var select = Obj("SelectCharPanel", canvas, 0, 0, false);
        Btn("FightButton", group2.transform, () => { menu.SetPlayMode(); menu.ShowSelectCharPanel(); });
        Btn("TrainingButton", group2.transform, () => { menu.SetTrainingMode(); menu.ShowSelectCharPanel(); });
        Btn("BackButton", group2.transform, () => menu.BackToMainMenu());
        menu.togleSound = soundToggle;
        menu.togleMusic = musicToggle;
        menu.btnGroup = group1;
        // btnGroup and btnGroup1 hold the same main group.
        menu.btnGroup1 = group1;
        menu.btnGroup2 = group2;
        menu.selectCharPanel = select;

        Add<UI_Coin_Menu>(Obj("CoinPanel", canvas), c => c.txt_numCoin = Label("CoinText", c.transform));
        var sprites = new[] { Art("sound_on"), Art("sound_off") };
        // Index 0 of sprites is the on image, 1 the off one.
        var togle = Add<TogleButton>(Obj("SoundButton", canvas), t => { t.sprite_on = sprites[0]; t.sprite_off = sprites[1]; });
        Add<Image>(togle.gameObject);
        Add<Button>(togle.gameObject).onClick.AddListener(() => togle.Click());
        var board = Add<LeaderBoardButton>(Obj("LeaderBoardButton", canvas));
        Add<Button>(board.gameObject).onClick.AddListener(() => board.Click());
        Btn("FacebookButton", canvas, () => board.FaceBook());

        FighterChoice(select.transform);
        var icons = Roster.Names.Select(n => Art(n)).ToArray();
        // Icon i shows fighter Names[i].
        Add<CharIcon>(Obj("CharIcon", canvas), c => { c.charSprites = icons; c.img = Add<Image>(c.gameObject); });
        var panel = Add<SelectCharacterPanel>(Obj("SelectCharacterPanel", canvas));
        panel.charsBtnTxt = new Text[FighterCount];
        // One label per fighter, each starting as Select.
        for (int i = 0; i < FighterCount; i++) panel.charsBtnTxt[i] = Label("CharacterText" + i, panel.transform, "Select");
    }

    /// <summary>Player and opponent choice, stage buttons, and the play button that loads scene 1.</summary>
    static void FighterChoice(Transform panel)
    {
        // Selection begins with the player's fighter.
        var mugen = Add<MugenSelectCharController>(Obj("MugenSelectCharController", panel), m => m.isSelectingPlayer = true);
        var chooser = Add<CharSelectionControler>(Obj("CharSelectionControler", panel));
        mugen.titleText = Label("TitleText", panel, "Choose your fighter");
        // Title and button text are one Text object, so writing either changes both.
        mugen.btnText = mugen.titleText;
        mugen.playerBtn = Btn("PlayerSelectButton", panel, () => mugen.SelectBtnClick());
        mugen.playerBtnText = Label("PlayerSelectText", mugen.playerBtn.transform, "Select");
        // Player and enemy buttons call the same SelectBtnClick.
        mugen.enemyBtn = Btn("EnemySelectButton", panel, () => mugen.SelectBtnClick(), false);
        mugen.enemyBtnText = Label("EnemySelectText", mugen.enemyBtn.transform, "Select");
        Btn("SelectBackButton", panel, () => mugen.Back());
        mugen.stagesPanel = Obj("StagesPanel", panel, 0, 0, false);
        mugen.playBtn = Btn("StartButton", panel, () => chooser.Play(), false).gameObject;

        // Built again from Names, so icon i matches button i.
        chooser.icons = Roster.Names.Select(n => Art(n)).ToArray();
        chooser.stages = Arts("stage", StageCount);
        chooser.playerIcon = Add<Image>(Obj("PlayerIcon", panel));
        chooser.enemyIcon = Add<Image>(Obj("EnemyIcon", panel));
        chooser.charButtons = new CharButton[FighterCount];
        for (int i = 0; i < FighterCount; i++) chooser.charButtons[i] = ChoiceButton("Char" + i + "Button", panel, i, false);
        chooser.stageButtons = new CharButton[StageCount];
        // The stage buttons sit under stagesPanel, which starts inactive, so they can't be found
        // until it is shown.
        for (int i = 0; i < StageCount; i++) chooser.stageButtons[i] = ChoiceButton("Stage" + i + "Button", mugen.stagesPanel.transform, i, true);
        chooser.alertPanel = Obj("AlertPanel", panel, 0, 0, false);
        var ok = Add<OKButton>(Obj("OKButton", chooser.alertPanel.transform));
        Add<Button>(ok.gameObject).onClick.AddListener(() => ok.Click());
    }

    static CharButton ChoiceButton(string name, Transform parent, int index, bool stage)
    {
        var go = Obj(name, parent);
        var b = Add<CharButton>(go, c =>
        {
            c.indexOfChar = index;
            string prefix = stage ? "Stage" + index : "Char" + index;
            // The Char or Stage prefix keeps child names distinct between the two rows, so
            // GameObject.Find by name reaches the intended one.
            c.backgroundImg = Add<Image>(Obj(prefix + "Background", go.transform));
            c.charIcon = Add<Image>(Obj(prefix + "Icon", go.transform));
            // Titles: stage 0 is Random, stage 2 is Stage 2, and fighter 3 is Names[3], which is
            // Storm.
            c.titleTxt = Label(prefix + "Title", go.transform, stage ? (index == 0 ? "Random" : "Stage " + index) : Roster.Names[index]);
            c.highlightColor = Color.white;
            c.normalColor = new Color(1, 1, 1, 0.45f);
        });
        // b is read only on a click, after Add has returned, so it is already set. Stage buttons
        // call SelectStage, the others Click.
        Add<Button>(go).onClick.AddListener(() => { if (stage) b.SelectStage(); else b.Click(); });
        return b;
    }
}
