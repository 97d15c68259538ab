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

    public static void LogIn()
    {
        Obj("Main Camera", null, typeof(Camera));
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
}
