// The short example that does the engine's part: it builds the game's three scenes
// in code when the engine loads them, loads scene 0, then reads commands from standard input, one a line
// ('#' starts a comment): wait S, click PATH [N], drag PATH TO, screen, pause S, quit.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

EngineHost.RegisterScene("Loading", Scenes.Loading);
EngineHost.RegisterScene("Guide", Scenes.Guide);
EngineHost.RegisterScene("Game", Scenes.Game);
EngineHost.LoadFirstScene();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "quit") break;
    try
    {
        switch (words[0])
        {
            case "wait":
                for (int i = (int)Math.Round(Seconds(words[1]) * 30); i > 0; i--) EngineHost.Frame(1f / 30);
                break;
            case "click":
                if (Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 0) is GameObject target) EngineHost.Tap(target);
                break;
            case "drag":
                if (Find(words[1]) is GameObject from && Find(words[2]) is GameObject to) EngineHost.Drag(from, to);
                break;
            case "screen":
                foreach (GameObject root in EngineHost.Roots)
                    if (root.name.EndsWith("Canvas") && root.activeInHierarchy)
                    {
                        Console.WriteLine(root.name);
                        for (int i = 0; i < root.transform.childCount; i++) Print(root.transform.GetChild(i), "", 1);
                    }
                break;
            case "pause":
                EngineHost.ApplicationPause(true);
                Thread.Sleep(TimeSpan.FromSeconds(Seconds(words[1])));
                EngineHost.ApplicationPause(false);
                break;
            default:
                Console.WriteLine($"error: unknown command '{words[0]}'");
                break;
        }
    }
    catch (Exception e) when (e is IndexOutOfRangeException or FormatException)
    {
        Console.WriteLine($"error: bad command '{line}'");
    }
}

static double Seconds(string s) => double.Parse(s, CultureInfo.InvariantCulture);

// The active object whose hierarchy path ends with PATH: the Nth match in hierarchy order (from 1), or
// without N (0) the last (the newest).
static GameObject Find(string path, int n = 0)
{
    GameObject found = null;
    foreach (GameObject root in EngineHost.Roots)
        foreach (Transform t in root.GetComponentsInChildren<Transform>())
        {
            if (!t.gameObject.Path().EndsWith("/" + path)) continue;
            found = t.gameObject;
            if (--n == 0) return found;
        }
    if (found != null && n <= 0) return found;
    Console.WriteLine($"error: no active object '{path}'");
    return null;
}

static void Print(Transform t, string parentPath, int depth)
{
    if (!t.gameObject.activeInHierarchy) return;
    string path = parentPath + t.name;
    Text text = t.GetComponent<Text>();
    Console.WriteLine(new string(' ', 2 * depth) + path + (text != null ? ": " + text.text : ""));
    for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), path + "/", depth + 1);
}

/// <summary>
/// The scenes, as the editor would have saved them: objects, the game's components and the fields a scene
/// sets. Each root is built inactive and switched on when the scene is complete, so every Awake sees the
/// scene's fields set. Positions are canvas pixels; a canvas is 1080x1920 at 0.01 world units a pixel.
/// </summary>
static class Scenes
{
    static readonly List<GameObject> roots = new();

    public static void Loading()
    {
        Begin();
        Transform canvas = Root("LoadingCanvas", 0.01f);
        GameObject logo = Child("Logo", canvas);
        logo.AddComponent<Image>();
        Animator logoAnimator = logo.AddComponent<Animator>();
        logoAnimator.SetClips(new[] { new Animator.Clip { trigger = "", length = 1, method = "LogoAnimEnd" } });
        logo.AddComponent<LoadDate>().logoAC = logoAnimator;
        Open();
    }

    /// <summary>The tutorial: slot 0 red, 1 blue, 2 yellow; germs red, blue, then the yellow-red mix.</summary>
    public static void Guide()
    {
        Begin();
        Transform canvas = Root("GameCanvas", 0.01f);
        string[] needles = { "Needle_red_1", "Needle_blue_1", "Needle_yellow_1" };
        int[] germs = { 101, 103, 104 };
        Transform needleRow = Child("Needles", canvas, 0, -700).transform;
        Transform slotRow = Child("GuideSlots", canvas, 0, -700).transform;
        Transform germRow = Child("GuideEnemys", canvas, 0, 300).transform;
        var manager = Root("GuideManager").gameObject.AddComponent<GuideManager>();
        manager.guidePlayers = new GuidePlayer[3];
        manager.guideEnemys = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject needle = Object.Instantiate(Resources.Load<GameObject>("PlayerPrefab/" + needles[i]), needleRow);
            needle.transform.localPosition = new Vector3(Lane(i), 0, 0);

            GameObject slot = Child("Slot" + i, slotRow, Lane(i), 0);
            slot.AddComponent<Image>();
            GameObject finger = Child("Finger", slot.transform, 0, 200);
            finger.AddComponent<Image>();
            finger.SetActive(false);
            GuidePlayer guidePlayer = slot.AddComponent<GuidePlayer>();
            guidePlayer.needleMove = needle.GetComponent<NeedleMove>();
            guidePlayer.clickFinger = finger;
            guidePlayer.player = i;
            manager.guidePlayers[i] = guidePlayer;

            Monster monster = Monster.GetMonsterObjByID(germs[i]);
            Transform lane = Child("Lane" + i, germRow, Lane(i), 0).transform;
            GameObject germ = Object.Instantiate(FileManager.GetEnemyPrefab(monster.Modle), lane);
            germ.SetActive(false);
            GermDrop germDrop = germ.AddComponent<GermDrop>();
            germDrop.monster = monster;
            germDrop.enemyTypeEnum = EnemyTypeEnum.Monster;
            manager.guideEnemys[i] = germ;
        }
        manager.thirdStepFinger = Child("ThirdStepFinger", canvas, 0, -450);
        manager.thirdStepFinger.AddComponent<Image>();
        manager.thirdStepFinger.AddComponent<Animator>();
        manager.thirdStepFinger.SetActive(false);
        Child("BulletPool", canvas).tag = "BulletPool";
        Child("Parent", canvas).tag = "Parent";
        Open();
    }

    public static void Game()
    {
        Begin();
        var canvases = new List<Transform>();
        foreach (string name in Enum.GetNames(typeof(UITypes))) canvases.Add(Root(name, 0.01f));
        Transform game = canvases[(int)UITypes.GameCanvas];

        EnemySpawn spawn = Child("EnemySpawn", game).AddComponent<EnemySpawn>();
        spawn.EnemyPoint = new Transform[3];
        for (int i = 0; i < 3; i++) spawn.EnemyPoint[i] = Child("Lane" + i, spawn.transform, Lane(i), 1000).transform;
        spawn.bossPoint = Child("BossPoint", spawn.transform, 0, 1000).transform;
        spawn.BuffPoint = Child("BuffPoint", spawn.transform, 0, 600).transform;

        GameObject player = Child("Player", game, 0, -560);
        player.tag = "Player";
        player.AddComponent<BoxCollider2D>().size = new Vector2(1080, 40);

        // Needle slots sit on paths (x by the level's needle order), and rise from the rest line to the
        // fight line when a fight starts; each slot holds the first skin's needle.
        NeedlePool pool = Child("NeedlePool", game).AddComponent<NeedlePool>();
        pool.pathTrans = new List<Transform>();
        pool.needleTrans = new List<Transform>();
        string[] needles = { "Needle_red_1", "Needle_yellow_1", "Needle_blue_1" };
        for (int i = 0; i < 3; i++)
        {
            Transform path = Child("Path" + i, pool.transform, Lane(i), -800).transform;
            Transform slot = Child("Needle" + i, path).transform;
            Object.Instantiate(Resources.Load<GameObject>("PlayerPrefab/" + needles[i]), slot);
            pool.pathTrans.Add(path);
            pool.needleTrans.Add(slot);
        }
        pool.noneTrans = Child("NonePos", pool.transform, 0, -800).transform;
        pool.fighttingTrans = Child("FightPos", pool.transform, 0, -700).transform;
        pool.BoomEffect = Child("BoomEffect", pool.transform, 0, -700);
        pool.BoomEffect.AddComponent<ParticleSystem>();
        pool.BoomEffect.SetActive(false);

        Child("BulletPool", game).tag = "BulletPool";
        Child("Parent", game).tag = "Parent";

        Root("GameManager").gameObject.AddComponent<GameManager>();
        Root("UIManager").gameObject.AddComponent<UIManager>().canvases = canvases;
        TipsPools tips = Child("TipsPools", Root("TipsCanvas", 0.01f)).AddComponent<TipsPools>();
        tips.Tips = Resources.Load<GameObject>("UIPrefab/Tips");
        Root("AD_SDK").gameObject.AddComponent<AD_SDK>();
        Root("ShakeEffect").gameObject.AddComponent<ShakeEffect>();
        Open();
    }

    static float Lane(int i) => (i - 1) * 280;

    /// <summary>Starts a scene: its camera, looking at the canvases.</summary>
    static void Begin()
    {
        roots.Clear();
        Transform camera = Root("Main Camera");
        camera.tag = "MainCamera";
        camera.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<Camera>().orthographicSize = 9.6f;
    }

    /// <summary>A root object, kept inactive until the scene is complete.</summary>
    static Transform Root(string name, float scale = 1)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.localScale = new Vector3(scale, scale, scale);
        roots.Add(go);
        return go.transform;
    }

    static GameObject Child(string name, Transform parent, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void Open()
    {
        foreach (GameObject root in roots) root.SetActive(true);
    }
}
