using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects and wires their fields, as the scene files would. The engine wakes
/// the objects once the whole scene is built.
/// </summary>
public static partial class Scenes
{
    static GameObject Obj(string name, GameObject parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A button whose ButtonLoadScene leaves for the scene directly.</summary>
    static ButtonLoadScene SceneBtn(string name, GameObject parent, string scene)
    {
        ButtonLoadScene load = Add<ButtonLoadScene>(name, parent);
        load.SceneName = scene;
        load.gameObject.AddComponent<Button>().onClick.AddListener(load.OnClick);
        return load;
    }

    /// <summary>A hidden tip text with its tick and cross.</summary>
    static Text Tip(GameObject parent)
    {
        Text tip = Label("Tip", parent);
        SetTipImage mark = Add<SetTipImage>("Mark", tip.gameObject);
        mark.rightImage = Obj("Right", mark.gameObject, typeof(Image));
        mark.wrongImage = Obj("Wrong", mark.gameObject, typeof(Image));
        Hidden(tip.gameObject);
        return tip;
    }

    /// <summary>A button that hides one panel and shows another.</summary>
    static Button Switch(string name, GameObject from, GameObject to)
    {
        return Btn(name, from, () =>
        {
            from.SetActive(false);
            to.SetActive(true);
        });
    }

    public static void LogIn()
    {
        Obj("Main Camera", null, typeof(Camera));
        CheckUpdate checker = Add<CheckUpdate>("UpdateChecker", null);
        checker.TipWindow = Hidden(Obj("UpdateTip", checker.gameObject));
        Label("UpdateText", checker.TipWindow, "发现新版本，是否更新？");
        Btn("GoUpdateBtn", checker.TipWindow, checker.GoUpdate);
        Btn("CancelBtn", checker.TipWindow, checker.Cancle);

        GameObject canvas = Obj("Canvas", null);
        GameObject panel = Obj("LogInPanel", canvas);
        LogIn_LogIn login = panel.AddComponent<LogIn_LogIn>();
        ButtonLoadScene toCinema = panel.AddComponent<ButtonLoadScene>();
        toCinema.loadType = ButtonLoadScene.LoadType.LoadingScene;
        toCinema.SceneName = "Cinema";
        login.userNameInput = Add<InputField>("UserName", panel);
        login.passwordInput = Add<InputField>("Password", panel);
        login.logText = Tip(panel);
        login.loadingObject = Hidden(Obj("Loading", panel, typeof(Image)));
        Btn("LogInBtn", panel, login.LogIn);

        LogIn_Register register = Add<LogIn_Register>("RegisterPanel", canvas);
        GameObject registerPanel = Hidden(register.gameObject);
        register.userNameInput = Add<InputField>("UserName", registerPanel);
        register.passwordInput = Add<InputField>("Password", registerPanel);
        register.nickNamInput = Add<InputField>("NickName", registerPanel);
        register.checkInput = Add<InputField>("CheckCode", registerPanel);
        register.logText = Tip(registerPanel);
        register.waitText = Label("WaitText", Hidden(Obj("WaitBox", registerPanel)));
        register.loadingObject = Hidden(Obj("Loading", registerPanel, typeof(Image)));
        Btn("GetCodeBtn", registerPanel, register.GetCheckCode);
        Btn("RegisterBtn", registerPanel, register.RegisterUser);
        register.backBtn = Switch("BackBtn", registerPanel, panel);
        Switch("ToRegisterBtn", panel, registerPanel);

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
        DynamicLoadScene dynLoad = ctrl.gameObject.AddComponent<DynamicLoadScene>();
        DeviceRotationCtrl rotation = ctrl.gameObject.AddComponent<DeviceRotationCtrl>();
        rotation.rotate = ScreenOrientation.LandscapeLeft;
        rotation.dy = dynLoad;
        ctrl.progressBar = Add<Slider>("Progress", canvas);
        ctrl.progressLabel = Label("ProgressLabel", canvas);
        ctrl.continueLabel = Label("ContinueLabel", canvas, "加载完成，即将进入");
        Hidden(ctrl.continueLabel.gameObject);
        ctrl.movieShow = Add<RawImage>("Picture", canvas);
        ctrl.sceneTexes = new Texture[] { new Texture2D(2, 2) { name = "LogIn" }, new Texture2D(2, 2) { name = "Cinema" } };
    }

    public static void Cinema()
    {
        UIClick gaze = Add<UIClick>("FirstPerson", null);
        GyroCtrl head = Add<GyroCtrl>("Head", gaze.gameObject);
        gaze.CardboardMain = head.gameObject;
        Obj("Main Camera", head.gameObject, typeof(Camera));
        Obj("CardboardPointer", head.gameObject, typeof(Image));

        InputController input = Add<InputController>("InputController", null);
        input.mainGyro = head;
        input.light1 = Obj("Light", null);
        input.phyPoint = Add<MeshRenderer>("PhyPoint", head.gameObject);
        input.mubu = Obj("mubu", null).transform;
        input.mubu.localPosition = new Vector3(0, 2, 20);
        input.mubu.localScale = new Vector3(16, 9, 0.1f);
        GameObject ui = input.m_goClickUI = Obj("ClickUI", null);
        input.lockTipText = Label("LockTip", ui, "视角锁定切换");
        input.lockTipText.color = Color.clear;

        SceneBtn("LogOutBtn", ui, "LogIn");
        SceneBtn("QuitBtn", ui, "quit");
    }
}
