/*
 * Builds the login, loading and cinema scenes in code, creating each object, attaching its
 * components and wiring their fields and listeners. Small helpers do the repeated work: Obj and
 * Add make objects, Hidden deactivates them inline, and Btn, GazeBtn, On and Switch hook clicks,
 * gaze targets and pointer events. Each scene method fills a script's fields right after the
 * object they point to exists, and a few steps rely on earlier ones, such as Slots copying the
 * mode label that Cinema sets first. Program registers LogIn, LoadScene and Cinema under those
 * names, so each runs as the builder of a whole scene.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects and wires their fields, as the scene files would. The engine wakes
/// the objects once the whole scene is built.
/// </summary>
public static class Scenes
{
    static GameObject Obj(string name, GameObject parent, params Type[] types)
    {
        // The component types are attached in the order given, so GetComponent of a shared base
        // type finds the first of them.
        var go = new GameObject(name, types);
        // Passing false keeps the new object's identity local transform instead of keeping its
        // world position, so the localPosition values callers set afterwards are relative to the
        // parent; a null parent leaves the object at the root.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        // Every control made this way gets an object of its own, named after its role, holding the
        // requested component.
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    static GameObject Hidden(GameObject go)
    {
        // Returns the same object so a creation call can be wrapped inline; an object deactivated
        // while the scene is built gets no Awake until something activates it.
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        // With the default empty text the label starts blank, for scripts that fill it in later.
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        // A null onClick leaves the button without a listener, for callers that attach their own
        // afterwards (Slots, the 2D and 3D buttons) or none at all (the guide tip buttons).
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A button whose ButtonLoadScene leaves for the scene directly.</summary>
    static ButtonLoadScene SceneBtn(string name, GameObject parent, string scene)
    {
        ButtonLoadScene load = Add<ButtonLoadScene>(name, parent);
        load.SceneName = scene;
        // The Button is added only after SceneName is set and is wired to the script's own
        // OnClick, so a click reaches ButtonLoadScene with the scene name already in place.
        load.gameObject.AddComponent<Button>().onClick.AddListener(load.OnClick);
        return load;
    }

    /// <summary>A button that gaze can click: on layer 8 with a collider and TDClickUIButton.</summary>
    static Button GazeBtn(string name, GameObject parent, Vector3 position, UnityAction onClick)
    {
        Button button = Btn(name, parent, onClick);
        // Layer 8 is the layer this file gives to everything gaze can click: these buttons, the
        // light switch, the poster and the seats.
        button.gameObject.layer = 8;
        button.transform.localPosition = position;
        // The box is 2 wide, 1 high and 0.2 deep in the button's local space, which is what a gaze
        // ray has to meet.
        button.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 1, 0.2f);
        button.gameObject.AddComponent<TDClickUIButton>();
        // If Resources.Load returns null or an asset that is not an AudioClip, the as cast leaves
        // sourceClip null instead of throwing.
        button.gameObject.AddComponent<ClickPlaySound>().sourceClip = Resources.Load("Sound/click") as AudioClip;
        // Hovering asks for the clip named hover, which Cinema puts into the camera's
        // GlobalSoundPlayer.
        On(EventTriggerType.PointerEnter, button, () => GlobalSoundPlayer.PlaySoundAsync("hover"));
        return button;
    }

    /// <summary>Five list slots in a row: a name, the path under a gaze button that plays it, a picture.</summary>
    static (Text[], Text[], RawImage[]) Slots(GameObject list, float y, MyPlayerCtrl player, PlayMovie mode)
    {
        var names = new Text[5];
        var paths = new Text[5];
        var pictures = new RawImage[5];
        // Slot i's open button sits at x = 2.5·i − 5, so the five slots span −5, −2.5, 0, 2.5 and
        // 5 at depth 10; Cinema passes y −2 for the local list and −4 for the web list.
        for (int i = 0; i < 5; i++)
        {
            GameObject slot = Obj("Slot" + i, list);
            names[i] = Label("Name", slot);
            // Built with no listener, because the PlayMovie it should call lives on the button's
            // own object and has to exist before playMovie can be added.
            Button open = GazeBtn("Open", slot, new Vector3(2.5f * i - 5, y, 10), null);
            PlayMovie play = open.gameObject.AddComponent<PlayMovie>();
            open.onClick.AddListener(play.playMovie);
            play.m_pcMyPlayerCtrl = player;
            // Copies the mode label reference at build time, so Cinema must set mode.m_is3D before
            // calling Slots; every slot then shares that one Text.
            play.m_is3D = mode.m_is3D;
            // The path label is a child of the open button and is the same Text stored in
            // paths[i], so whatever the page writes into its path list is what that slot's
            // PlayMovie reads.
            play.m_pcVideoPath = paths[i] = Label("Path", play.gameObject);
            pictures[i] = Add<RawImage>("Picture", slot);
        }
        // The tuple order names, paths, pictures matches the deconstruction into m_listVideoName,
        // m_listVideoPath and m_listVideoMeshRender in Cinema.
        return (names, paths, pictures);
    }

    /// <summary>An EventTrigger entry: the action runs on that pointer event of the control.</summary>
    static void On(EventTriggerType type, Component control, UnityAction action)
    {
        // Each call adds a new EventTrigger component rather than reusing one, so a control given
        // several entries ends up with several triggers.
        var entry = new EventTrigger.Entry { eventID = type };
        // The pointer event data is dropped, since every action passed here takes no arguments.
        entry.callback.AddListener(data => action());
        control.gameObject.AddComponent<EventTrigger>().triggers.Add(entry);
    }

    /// <summary>A hidden tip text with its tick and cross.</summary>
    static Text Tip(GameObject parent)
    {
        Text tip = Label("Tip", parent);
        // The SetTipImage sits on a child Mark object, with its tick and cross images as children
        // of that.
        SetTipImage mark = Add<SetTipImage>("Mark", tip.gameObject);
        mark.rightImage = Obj("Right", mark.gameObject, typeof(Image));
        mark.wrongImage = Obj("Wrong", mark.gameObject, typeof(Image));
        // Hidden only after the marks exist, so the tip and everything under it stay inactive
        // until a script shows the tip.
        Hidden(tip.gameObject);
        return tip;
    }

    /// <summary>A button that hides one panel and shows another.</summary>
    static Button Switch(string name, GameObject from, GameObject to)
    {
        // The button lives on the panel it hides, so it disappears together with that panel; both
        // panels are captured by the lambda.
        return Btn(name, from, () =>
        {
            from.SetActive(false);
            to.SetActive(true);
        });
    }

    public static void LogIn()
    {
        Obj("Main Camera", null, typeof(Camera));
        // The update checker is a root object; its prompt is a hidden child holding the text and
        // the buttons wired to GoUpdate and Cancle.
        CheckUpdate checker = Add<CheckUpdate>("UpdateChecker", null);
        checker.TipWindow = Hidden(Obj("UpdateTip", checker.gameObject));
        Label("UpdateText", checker.TipWindow, "发现新版本，是否更新？");
        Btn("GoUpdateBtn", checker.TipWindow, checker.GoUpdate);
        Btn("CancelBtn", checker.TipWindow, checker.Cancle);

        // The canvas object has no Canvas component; it only groups the three panels.
        GameObject canvas = Obj("Canvas", null);
        GameObject panel = Obj("LogInPanel", canvas);
        LogIn_LogIn login = panel.AddComponent<LogIn_LogIn>();
        // LogIn_LogIn and this ButtonLoadScene share the login panel; it is set to reach Cinema by
        // way of the loading scene, and nothing in this builder calls its OnClick.
        ButtonLoadScene toCinema = panel.AddComponent<ButtonLoadScene>();
        toCinema.loadType = ButtonLoadScene.LoadType.LoadingScene;
        toCinema.SceneName = "Cinema";
        login.userNameInput = Add<InputField>("UserName", panel);
        login.passwordInput = Add<InputField>("Password", panel);
        SetUpOnEdit raise = panel.AddComponent<SetUpOnEdit>();
        // Tapping either field raises by addHeight 300 through a PointerClick entry, and finishing
        // the edit calls Reset.
        raise.addHeight = 300;
        foreach (InputField field in new[] { login.userNameInput, login.passwordInput })
        {
            On(EventTriggerType.PointerClick, field, raise.UpHeight);
            // onEndEdit passes the entered text, which the lambda drops to call the parameterless
            // Reset.
            field.onEndEdit.AddListener(text => raise.Reset());
        }
        login.logText = Tip(panel);
        login.loadingObject = Hidden(Obj("Loading", panel, typeof(Image)));
        Btn("LogInBtn", panel, login.LogIn);
        // UserHelper is a root object outside the canvas while its toggle sits on the login panel;
        // each change of the toggle calls ShowHelper with the new value.
        UserHelper helper = Add<UserHelper>("UserHelper", null);
        helper.isShowToggle = Add<Toggle>("GuideToggle", panel);
        helper.isShowToggle.onValueChanged.AddListener(helper.ShowHelper);

        LogIn_Register register = Add<LogIn_Register>("RegisterPanel", canvas);
        // The register panel is the LogIn_Register object itself: Add creates it under the canvas
        // and Hidden deactivates it, so its script stays asleep until ToRegisterBtn shows the
        // panel.
        GameObject registerPanel = Hidden(register.gameObject);
        register.userNameInput = Add<InputField>("UserName", registerPanel);
        register.passwordInput = Add<InputField>("Password", registerPanel);
        register.nickNamInput = Add<InputField>("NickName", registerPanel);
        register.checkInput = Add<InputField>("CheckCode", registerPanel);
        register.logText = Tip(registerPanel);
        // The wait text lives in a hidden WaitBox, so the Text stays invisible until its parent is
        // activated.
        register.waitText = Label("WaitText", Hidden(Obj("WaitBox", registerPanel)));
        register.loadingObject = Hidden(Obj("Loading", registerPanel, typeof(Image)));
        Btn("GetCodeBtn", registerPanel, register.GetCheckCode);
        Btn("RegisterBtn", registerPanel, register.RegisterUser);
        // BackBtn on the register panel returns to the login panel; ToRegisterBtn, placed on the
        // login panel, does the reverse.
        register.backBtn = Switch("BackBtn", registerPanel, panel);
        Switch("ToRegisterBtn", panel, registerPanel);

        // Same layout as the register panel without the nickname field, with ChangePassword in
        // place of RegisterUser.
        LogIn_Forget forget = Add<LogIn_Forget>("ForgetPanel", canvas);
        GameObject forgetPanel = Hidden(forget.gameObject);
        forget.userNameInput = Add<InputField>("UserName", forgetPanel);
        forget.passwordInput = Add<InputField>("Password", forgetPanel);
        forget.checkInput = Add<InputField>("CheckCode", forgetPanel);
        forget.logText = Tip(forgetPanel);
        forget.waitText = Label("WaitText", Hidden(Obj("WaitBox", forgetPanel)));
        forget.loadingObject = Hidden(Obj("Loading", forgetPanel, typeof(Image)));
        Btn("GetCodeBtn", forgetPanel, forget.GetCheckCode);
        Btn("ChangeBtn", forgetPanel, forget.ChangePassword);
        forget.backBtn = Switch("BackBtn", forgetPanel, panel);
        Switch("ToForgetBtn", panel, forgetPanel);
    }

    public static void LoadScene()
    {
        Obj("Main Camera", null, typeof(Camera));
        GameObject canvas = Obj("Canvas", null);
        LoadSceneCtrl ctrl = Add<LoadSceneCtrl>("Loader", canvas);
        // LoadSceneCtrl, DynamicLoadScene and DeviceRotationCtrl share the one Loader object, and
        // the rotation script is set to LandscapeLeft.
        DynamicLoadScene dynLoad = ctrl.gameObject.AddComponent<DynamicLoadScene>();
        DeviceRotationCtrl rotation = ctrl.gameObject.AddComponent<DeviceRotationCtrl>();
        rotation.rotate = ScreenOrientation.LandscapeLeft;
        rotation.dy = dynLoad;
        ctrl.progressBar = Add<Slider>("Progress", canvas);
        ctrl.progressLabel = Label("ProgressLabel", canvas);
        ctrl.continueLabel = Label("ContinueLabel", canvas, "加载完成，即将进入");
        // The continue label holds its text from the start but is hidden until the loader shows
        // it.
        Hidden(ctrl.continueLabel.gameObject);
        ctrl.movieShow = Add<RawImage>("Picture", canvas);
        // sceneTexes holds one 2×2 texture for each of two registered scenes, named LogIn and
        // Cinema.
        ctrl.sceneTexes = new Texture[] { new Texture2D(2, 2) { name = "LogIn" }, new Texture2D(2, 2) { name = "Cinema" } };
    }

    public static void Cinema()
    {
        // UIClick sits on the root FirstPerson object; its CardboardMain is the Head child holding
        // GyroCtrl, and the camera and pointer hang under Head so they turn with it.
        UIClick gaze = Add<UIClick>("FirstPerson", null);
        GyroCtrl head = Add<GyroCtrl>("Head", gaze.gameObject);
        gaze.CardboardMain = head.gameObject;
        GameObject camera = Obj("Main Camera", head.gameObject, typeof(Camera), typeof(AudioSource), typeof(GlobalSoundPlayer), typeof(ShareControl));
        // This clip named hover is the one every GazeBtn's PointerEnter entry asks for.
        camera.GetComponent<GlobalSoundPlayer>().audioClips = new[] { new AudioClip { name = "hover" } };
        Obj("CardboardPointer", head.gameObject, typeof(Image));

        InputController input = Add<InputController>("InputController", null);
        input.mainGyro = head;
        input.light1 = Obj("Light", null);
        input.phyPoint = Add<MeshRenderer>("PhyPoint", head.gameObject);
        // mubu is a 16 by 9 by 0.1 object at height 2 and depth 20, and it is the object that
        // receives the MediaPlayerCtrl below.
        input.mubu = Obj("mubu", null).transform;
        input.mubu.localPosition = new Vector3(0, 2, 20);
        input.mubu.localScale = new Vector3(16, 9, 0.1f);
        // m_goClickUI and ui are the same object, the parent of the player, both lists, the seat
        // panel, the menu and the guide.
        GameObject ui = input.m_goClickUI = Obj("ClickUI", null);
        input.lockTipText = Label("LockTip", ui, "视角锁定切换");
        // The lock tip starts fully transparent, so it exists and is active but shows nothing
        // until its colour changes.
        input.lockTipText.color = Color.clear;

        MyPlayerCtrl player = Add<MyPlayerCtrl>("Player", ui);
        player.m_pcMediaPlayerCtrl = input.mubu.gameObject.AddComponent<MediaPlayerCtrl>();
        GameObject controls = player.m_PlayerRoot = Obj("PlayerRoot", player.gameObject);
        player.volumnSlider = Add<Slider>("VolumeSlider", controls);
        // Volume runs from 0 to 15 on this slider.
        player.volumnSlider.maxValue = 15;
        // SetCurretnVolume and SeekToPosition run when the pointer is released on their slider,
        // not on each change of its value.
        On(EventTriggerType.PointerUp, player.volumnSlider, player.SetCurretnVolume);
        player.playProgress = Add<Slider>("ProgressSlider", controls);
        On(EventTriggerType.PointerUp, player.playProgress, player.SeekToPosition);
        SliderControlImage fade = player.playProgress.gameObject.AddComponent<SliderControlImage>();
        fade.controlImage = Add<Image>("ProgressFill", player.playProgress.gameObject);
        // Every value change of the progress slider passes the value to ChangeAmount, which drives
        // the fill image; UpdateAmount on the glow child is aimed at that same fill image and a
        // Smoke child.
        player.playProgress.onValueChanged.AddListener(fade.ChangeAmount);
        UpdateAmount glow = Add<UpdateAmount>("ProgressGlow", player.playProgress.gameObject);
        glow.gameObject.AddComponent<Image>();
        glow.target = fade.controlImage;
        glow.controlObject = new[] { Obj("Smoke", player.playProgress.gameObject) };
        player.progressLabel = Label("TimeLabel", controls);
        player.movieLoading = Hidden(Obj("MovieLoading", controls, typeof(Image)));
        PlayMovie mode = Add<PlayMovie>("Mode", controls);
        // The Mode PlayMovie's label starts as 2D; Slots copies this same Text into every slot's
        // PlayMovie.
        mode.m_is3D = Label("ModeLabel", mode.gameObject, "2D");
        int x = 0;
        // x counts control buttons as they are made, so the nth (from 0) sits at x = 2.2·n − 10 at
        // height −6, depth 10: PlayBtn at −10, PauseBtn at −7.8, up to To2DBtn at 9.8; reordering
        // these calls moves the buttons.
        Button Control(string name, UnityAction onClick) => GazeBtn(name, controls, new Vector3(2.2f * x++ - 10, -6, 10), onClick);
        player.playBtn = Control("PlayBtn", player.Play).gameObject;
        // PauseBtn starts hidden while PlayBtn is shown.
        player.pauseBtn = Hidden(Control("PauseBtn", player.Pause).gameObject);
        Control("StopBtn", player.Stop);
        Control("Back30Btn", () => player.GoFast(false));
        Control("Forward30Btn", () => player.GoFast(true));
        Control("VolDownBtn", () => player.AddVolume(false));
        // clickOnce is turned off only on the volume-up button's TDClickUIButton; every other gaze
        // button keeps its default.
        Control("VolUpBtn", () => player.AddVolume(true)).GetComponent<TDClickUIButton>().clickOnce = false;
        Control("PlayTestBtn", player.playTest);
        player.d3dBtn = Control("To3DBtn", null).gameObject;
        player.d2dBtn = Hidden(Control("To2DBtn", null).gameObject);
        // Both buttons share one listener that calls SetIs3D and set23D and then flips both
        // buttons, so with To2DBtn starting hidden exactly one of the two shows at a time.
        foreach (GameObject modeBtn in new[] { player.d3dBtn, player.d2dBtn })
            modeBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                player.SetIs3D();
                mode.set23D();
                player.d3dBtn.SetActive(!player.d3dBtn.activeSelf);
                player.d2dBtn.SetActive(!player.d2dBtn.activeSelf);
            });

        VideoPage local = Add<VideoPage>("LocalList", ui);
        // Only the local list gets a VideoFiles component; the web list has none.
        local.m_pcVideoFiles = local.gameObject.AddComponent<VideoFiles>();
        (local.m_listVideoName, local.m_listVideoPath, local.m_listVideoMeshRender) = Slots(local.gameObject, -2, player, mode);
        // goBack is wired to the page-up button and goForward to page-down, on both lists.
        local.pageUpBtn = Btn("PageUpBtn", local.gameObject, local.goBack).gameObject;
        local.pageDownBtn = Btn("PageDownBtn", local.gameObject, local.goForward).gameObject;

        WebVideoPage web = Add<WebVideoPage>("WebList", ui);
        (web.m_listVideoName, web.m_listVideoPath, web.m_listVideoMeshRender) = Slots(web.gameObject, -4, player, mode);
        web.pageUpBtn = Btn("PageUpBtn", web.gameObject, web.goBack).gameObject;
        web.pageDownBtn = Btn("PageDownBtn", web.gameObject, web.goForward).gameObject;

        GameObject lightSwitch = Obj("LightSwitch", null, typeof(MeshRenderer), typeof(BoxCollider), typeof(TDClickObject));
        lightSwitch.layer = 8;
        lightSwitch.transform.localPosition = new Vector3(10, 0, 10);
        // Gaze clicks on the switch call InputController's OpenLight, named by string through an
        // EventDelegate.
        lightSwitch.GetComponent<TDClickObject>().onClick.Add(new EventDelegate(input, "OpenLight"));
        // The poster has a collider on layer 8, so a gaze ray can meet it, but this builder
        // attaches no click handler to it.
        GameObject poster = Obj("Poster", null, typeof(BoxCollider));
        poster.layer = 8;
        poster.transform.localPosition = new Vector3(-10, 0, 10);

        SelectSitAnimat seatPanel = Add<SelectSitAnimat>("SeatPanel", ui);
        seatPanel.gameObject.AddComponent<Animator>();
        seatPanel.mMediaPlayer = player.m_pcMediaPlayerCtrl;
        seatPanel.mMyPlayer = player;
        // The seat panel with its Animator and its links to the media player and player script
        // stays hidden until SeatsBtn calls Show.
        Hidden(seatPanel.gameObject);
        Btn("SeatsBtn", ui, seatPanel.Show);
        Btn("SeatAnimBtn", seatPanel.gameObject, seatPanel.click);
        Btn("CloseSeatsBtn", seatPanel.gameObject, seatPanel.PlayHide);
        GameObject block = Obj("SeatBlock", seatPanel.gameObject);
        block.transform.localPosition = new Vector3(0, 4, 8);
        Obj("MASK", block);
        Obj("Person", block);
        // SitPositions is a root object, so the sit positions stay active while the seat panel is
        // hidden.
        GameObject sitPositions = Obj("SitPositions", null);
        for (int row = 1; row <= 2; row++)
        {
            GameObject rowSeats = Obj("row" + row, block);
            // Row r is lowered by r − 1: row 1 at y 0, row 2 at y −1.
            rowSeats.transform.localPosition = new Vector3(0, 1 - row, 0);
            GameObject sits = Obj("Sit " + row, sitPositions);
            for (int m = 1; m <= 3; m++)
            {
                // Sit position m of row r sits at x = 2m − 4 (−2, 0, 2) and z = −2r (−2 or −4),
                // with numbers in its name matching seat m of that row.
                Obj("sitPosition " + m, sits).transform.localPosition = new Vector3(m * 2 - 4, 0, -2 * row);
                GameObject sit = Obj("sit" + m, rowSeats, typeof(Image), typeof(Button), typeof(BoxCollider), typeof(picksits), typeof(TDClickUI));
                sit.layer = 8;
                sit.transform.localPosition = new Vector3(m * 1.5f - 3, 0, 0);
                // Seats 1 to 3 sit at x −1.5, 0 and 1.5 within their row and are turned −10, 0 and
                // 10 degrees about y.
                sit.transform.localEulerAngles = new Vector3(0, m * 10 - 20, 0);
                // Each seat is given the FirstPerson object that holds the gaze script.
                sit.GetComponent<picksits>().pcFirstCharacter = gaze.gameObject;
                sit.GetComponent<TDClickUI>().onClick.Add(new EventDelegate(null, "setSit"));
            }
        }

        StartShow countdown = Add<StartShow>("Countdown", null);
        countdown.leftText = Label("LeftCount", countdown.gameObject, "5");
        countdown.rightText = Label("RightCount", countdown.gameObject, "5");
        // Both countdown labels start at 5 and scale up from zero through their TweenScale.
        countdown.leftText.gameObject.AddComponent<TweenScale>().from = Vector3.zero;
        countdown.rightText.gameObject.AddComponent<TweenScale>().from = Vector3.zero;

        PlayMenuCtrl menu = Add<PlayMenuCtrl>("Menu", ui);
        // The menu's TweenScale starts from a y scale of 0, keeping full width and depth.
        menu.gameObject.AddComponent<TweenScale>().from = new Vector3(1, 0, 1);
        Btn("MenuBtn", ui, menu.ShowList);
        Btn("HideMenuBtn", ui, menu.Hide);
        // UserHelper is fetched through GetInstance at click time, since this scene builds no
        // UserHelper object of its own.
        Btn("ResetGuideBtn", menu.gameObject, () => UserHelper.GetInstance().ResetUserHelper());
        Btn("ShareBtn", menu.gameObject, camera.GetComponent<ShareControl>().ShareMessage);
        playMusic music = Add<playMusic>("Music", null);
        // The music script has its own AudioSource on its root object, separate from the camera's,
        // holding a clip named music.
        music.pcAudioSource = music.gameObject.AddComponent<AudioSource>();
        music.pcAudioSource.clip = new AudioClip { name = "music" };
        Btn("MusicBtn", menu.gameObject, music.click);

        GameObject guide = Obj("Guide", ui);
        for (int i = 0; i < 5; i++)
        {
            UserHelperBtn tip = Add<UserHelperBtn>("Tip" + i, guide);
            // Tips get helperID 0 to 4 and labels from 1/5 to 5/5.
            tip.helperID = i;
            tip.backTransform = Add<Image>("Back", tip.gameObject).transform;
            // Each tip's Back image starts disabled and its TipImage with the label starts hidden.
            tip.backTransform.GetComponent<Image>().enabled = false;
            tip.tipImage = Hidden(Obj("TipImage", tip.gameObject, typeof(Image))).transform;
            Label("Text", tip.tipImage.gameObject, "指引 " + (i + 1) + "/5");
            tip.clickBtns = new[] { Btn("TipBtn", tip.gameObject, null) };
            // The single tip button is both clickBtns[0] and tipBtn, and it gets no listener here.
            tip.tipBtn = tip.clickBtns[0].transform;
        }
        // Skip is its own UserHelperStep object under Guide, and SkipBtn calls its StepOverHelp.
        Btn("SkipBtn", guide, Add<UserHelperStep>("Skip", guide).StepOverHelp);
        // The hint label sits on GuideOnly, which carries UserHelpObj.
        Label("GuideHint", Obj("GuideOnly", ui, typeof(UserHelpObj)), "注视按钮两秒即可点击");

        SceneBtn("LogOutBtn", ui, "LogIn");
        // LogOutBtn returns to the LogIn scene; QuitBtn passes the name quit to its
        // ButtonLoadScene.
        SceneBtn("QuitBtn", ui, "quit");
    }
}
