using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects and the prefabs in code, in place of Unity's scene and prefab
/// files: the names, tags, child order and fields that the scripts use. Art is a blank
/// placeholder sprite and sounds are silent clips.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        RegisterPrefabs();
        Engine.RegisterScene("Start_new", StartNew);
        Engine.RegisterScene("Start", Start);
        Engine.RegisterScene("Home", Home);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("TestLv3", TestLv3);
        Engine.RegisterScene("Lv1", Lv1);
    }

    private static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    private static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") where T : Component
    {
        return Go(name, parent, x, y, tag).AddComponent<T>();
    }

    private static T Collider<T>(GameObject go, bool trigger) where T : Collider2D
    {
        T collider = go.AddComponent<T>();
        collider.isTrigger = trigger;
        return collider;
    }

    private static Sprite Art(string name) => new Sprite(name);

    private static AudioClip Sound(string name) => new AudioClip(name, 1);

    private static void StartNew()
    {
        Transform canvas = Go("Canvas").transform;
        Add<Animator>("Intro").gameObject.AddComponent<AnimaEventHandler>();
        Start_new start = Add<Start_new>("Start_new");
        start.Skip = Add<Button>("Skip", canvas);
        start.Bg1 = start.gameObject.AddComponent<AudioSource>();
        start.Bg1.clip = Sound("intro");
    }

    private static void Start()
    {
        Transform canvas = Go("Canvas").transform;
        StartPC start = Add<StartPC>("StartPC");
        start.BGAudio = start.gameObject.AddComponent<AudioSource>();
        start.BGAudio.clip = Sound("start");
        start.StartBtn = Add<Button>("StartBtn", canvas);
        start.Panel = Add<Animator>("Mask", canvas);
        start.panel = start.Panel.gameObject;
        start.panel.AddComponent<MaskCC>();
    }

    private static void Home()
    {
        Transform canvas = Go("Canvas").transform;
        HomePC home = Add<HomePC>("HomePC");
        home.BG = home.gameObject.AddComponent<AudioSource>();
        home.BG.clip = Sound("home");
        home.Voice = Add<Button>("Voice", canvas);
        home.voice = home.Voice.gameObject.AddComponent<Image>();
        home.LV1 = Add<Button>("LV1", canvas);
        home.Panel = Go("Mask", canvas);
    }

    private static void Loading()
    {
        Transform canvas = Go("Canvas").transform;
        TestC loading = Add<TestC>("Loading");
        loading.Slider = Add<Slider>("Slider", canvas);
        loading.Text = Add<Text>("Text", canvas);
        loading.scence = "TestLv3";
    }

    /// <summary>
    /// The main camera, orthographic, in front of the 2D scene.
    /// </summary>
    private static CameraC MainCamera(float x, float y)
    {
        GameObject camera = Go("MainCamera", null, x, y, "MainCamera");
        camera.transform.position = new Vector3(x, y, -10);
        camera.AddComponent<Camera>();
        return camera.AddComponent<CameraC>();
    }

    /// <summary>
    /// The UI_root canvas: child 0 "Unchanged" (the operate panel with the screen's edges and
    /// the coin counter), child 1 "Change" (where panels open).
    /// </summary>
    private static UIController Canvas(out Transform operat)
    {
        GameObject canvas = Go("Canvas", null, 0, 0, "UI_root");
        Transform unchanged = Go("Unchanged", canvas.transform).transform;
        Go("Change", canvas.transform);
        operat = Go("OperatPanel", unchanged).transform;
        Go("ScreenLeftPoint", operat);
        Go("ScreenRightPoint", operat, 1920, 0);
        UIController ui = canvas.AddComponent<UIController>();
        ui.coinNum = Add<Text>("CoinText", unchanged);
        return ui;
    }

    /// <summary>
    /// A character's body: animator, sprite, rigid body and collider.
    /// </summary>
    private static GameObject Body(string name, float x, float y, string tag, Transform parent = null)
    {
        GameObject body = Go(name, parent, x, y, tag);
        body.AddComponent<Animator>();
        body.AddComponent<SpriteRenderer>().sprite = Art(name);
        body.AddComponent<Rigidbody2D>();
        Collider<PolygonCollider2D>(body, false);
        return body;
    }
}

/// <summary>
/// The scene's wiring of a button's press and release to a script's methods, as Unity's
/// EventTrigger does.
/// </summary>
public class PointerEvents : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public UnityEvent down;
    public UnityEvent up;

    public void OnPointerDown(PointerEventData eventData) => down.Invoke();

    public void OnPointerUp(PointerEventData eventData) => up.Invoke();
}
