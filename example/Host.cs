using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene as the game's scene would hold it, wires the objects
/// that the scripts' public fields name, and turns the host's commands into frames, taps and keys.
/// </summary>
public static class Host
{
    private static readonly Type[] managers =
    {
        typeof(GameManager), typeof(GUImanager), typeof(SkinManager), typeof(XpManager), typeof(MissionControl),
        typeof(HourlyBonus), typeof(LeaderboardManager), typeof(nameScript), typeof(AnalyticLogManager),
        typeof(BoostControl), typeof(OpenController), typeof(CollisionSystem), typeof(adController), typeof(AdvertisementManager)
    };

    // Enough skins for every XP level the level-up popup can show.
    private const int skinCount = XpManager.maxXpLevel / 5 + 1;

    /// <summary>
    /// The interface objects by name (the field that names each).
    /// </summary>
    public static Dictionary<string, GameObject> objects;
    private static deneme denemeScript;

    public static GameObject BuildGame()
    {
        Scene.Reset();
        objects = new Dictionary<string, GameObject>();
        denemeScript = null;
        GameObject root = new GameObject("GameManager");
        foreach (Type type in managers)
            root.AddComponent(type);
        foreach (Component c in managers.Select(root.GetComponent))
            Wire(c, root);

        // The fire button of the in-game interface.
        Ui("fireJoystick").AddComponent<FireJoystick>().transform.parent = objects["InGameUI"].transform;

        // The hourly bonus button animates; its three states are its children.
        Transform hourly = Ui("hourlyBonusButton").AddComponent<Animation>().transform;
        foreach (string state in new[] { "hourlyGoReady", "hourlyGoWait", "hourlyGoNeedInternet" })
            objects[state].transform.parent = hourly;
        // The XP bar, where the earned XP flies to.
        objects["nextXpLevelText"].transform.parent = Ui("xpBar").transform;
        objects["xpBar"].transform.position = new Vector3(0f, 8f, 0f);
        objects["respawnButton"].transform.parent = objects["moreMassInGamePopUp"].transform;
        // Texts that stand on a popup or panel show whenever it is open.
        foreach ((string text, string on) in new[] { ("hourlyRemainingTimeTextOnPopUp", "popUpHourlyBonusWait"), ("coinCountOnCoinPanelText", "coinPanel") })
        {
            objects[text].transform.parent = objects[on].transform;
            objects[text].SetActive(true);
        }

        // The house ad: a banner in a 600x300 frame, and a small icon with its label.
        GameObject banner = objects["image"];
        banner.AddComponent<Button>();
        banner.AddComponent<RectTransform>().sizeDelta = new Vector2(600f, 300f);
        banner.transform.parent = objects["parent"].transform;
        objects["miniIcon"].AddComponent<Button>();
        objects["miniIcon"].transform.parent = Ui("miniIconFrame").transform;
        foreach (string hidden in new[] { "parent", "miniIcon", "miniIconFrame", "iconText" })
            objects[hidden].SetActive(false);
        return root;
    }

    /// <summary>
    /// deneme's test scene: the mover with its two trails, a main and a tail camera.
    /// </summary>
    public static void BuildDeneme()
    {
        Scene.Reset();
        objects = new Dictionary<string, GameObject>();
        Camera main = new GameObject("mainCam").AddComponent<Camera>();
        Camera tail = new GameObject("tailCam").AddComponent<Camera>();
        GameObject mover = new GameObject("deneme");
        denemeScript = mover.AddComponent<deneme>();
        denemeScript.mainPlayer = true;
        denemeScript.mainCam = main;
        denemeScript.tailCam = tail;
        denemeScript.altKuyruk = Trail(mover, "altKuyruk");
        denemeScript.ustKuyruk = Trail(mover, "ustKuyruk");
    }

    // A public field of a scene script gets what the scene would hold: an object named after the
    // field, the component on it, a placeholder skin list, or a new instance of a serializable class.
    private static void Wire(Component c, GameObject root)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (t.IsValueType || t == typeof(string) || f.GetValue(c) != null || f.Name == "playerTransform")
                continue;
            object value = null;
            if (t == typeof(GameObject))
                value = f.Name.EndsWith("Prefab") ? SkinPrefab(f.Name, Color.white) : Ui(f.Name);
            else if (typeof(Component).IsAssignableFrom(t))
                value = root.GetComponent(t) ?? Ui(f.Name).AddComponent(t);
            else if (t == typeof(List<GameObject>))
                value = Enumerable.Range(0, skinCount).Select(i => SkinPrefab(f.Name + i, new Color(i / (float)skinCount, 1f - i / (float)skinCount, 0.5f))).ToList();
            else if (t == typeof(List<Sprite>))
                value = Enumerable.Range(0, skinCount).Select(i => Sprite.Create(new Texture2D(64, 64), new Rect(0f, 0f, 64f, 64f), Vector2.zero)).ToList();
            else if (t == typeof(List<Image>))
                value = Enumerable.Range(0, 5).Select(i => Ui(f.Name + i).AddComponent<Image>()).ToList();
            else if (t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null)
                value = Activator.CreateInstance(t);
            f.SetValue(c, value);
        }
    }

    // Panels and popups wait closed until the game opens them.
    private static GameObject Ui(string name)
    {
        if (!objects.TryGetValue(name, out GameObject go))
        {
            objects[name] = go = new GameObject(name);
            string lower = name.ToLowerInvariant();
            go.SetActive(!(lower.Contains("panel") || lower.Contains("popup") || lower.StartsWith("uiin") || lower.StartsWith("rewardvisual") || name == "notEnoughCoinTitleGO"));
        }
        return go;
    }

    // A blank skin: a coloured sprite, a trail behind it and the debugger that draws its heading.
    private static GameObject SkinPrefab(string name, Color color)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>().color = color;
        go.AddComponent<EnemyDebugger>();
        TrailRenderer trail = Trail(go, "trail");
        trail.time = 0.35f;
        trail.startWidth = 1f;
        Scene.Remove(go);
        return go;
    }

    private static TrailRenderer Trail(GameObject owner, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = owner.transform;
        TrailRenderer trail = go.AddComponent<TrailRenderer>();
        trail.time = 1f;
        trail.startWidth = 1f;
        return trail;
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        string rest = words.Length > 2 ? words[2] : "";
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Scene.Frame();
                break;
            case "call":
                Call(words[1], words.Skip(2).SelectMany(w => w.Split(' ')).ToArray());
                break;
            case "click":
                GameObject target = objects[words[1]];
                if (target.activeInHierarchy)
                    target.GetComponent<Button>().onClick.Invoke();
                else
                    Console.WriteLine(words[1] + " is not shown");
                break;
            case "type":
                objects[words[1]].GetComponent<InputField>().text = rest;
                break;
            case "axis":
                Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "mouse":
                Input.SetMouseButton(0, words[1] == "down");
                break;
            case "network":
                Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "show":
                Console.WriteLine(Status());
                break;
            case "gizmos":
                Gizmos.lines.Clear();
                Scene.DrawGizmos();
                Gizmos.lines.ForEach(Console.WriteLine);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    // What a scene button does: a public method of the scene's component of that type (or a static
    // one), its arguments parsed to the parameter types.
    public static object Call(string target, params string[] args)
    {
        string[] parts = target.Split('.');
        Type type = typeof(GameManager).Assembly.GetType(parts[0]);
        MethodInfo method = type.GetMethods().Where(m => m.Name == parts[1]).OrderBy(m => m.GetParameters().Length < args.Length ? 99 : m.GetParameters().Length - args.Length).First();
        object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
        object component = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
        object result = method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, values, null);
        if (result is System.Collections.IEnumerator routine)
            ((MonoBehaviour)component).StartCoroutine(routine);
        else if (result != null)
            Console.WriteLine(result);
        return result;
    }

    private static object Parse(string text, Type type)
    {
        return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// One status line, then each open panel or popup and each shown text.
    /// </summary>
    public static string Status()
    {
        if (denemeScript != null)
        {
            Transform t = denemeScript.transform;
            return string.Format(CultureInfo.InvariantCulture, "deneme position={0} angle={1:F1} scale={2:F3} trail time={3:F3} width={4:F3} camera size={5:F2} main camera={6}",
                t.position, t.eulerAngles.z, t.localScale.x, denemeScript.altKuyruk.time, denemeScript.altKuyruk.startWidth, denemeScript.mainCam.orthographicSize, Camera.main.transform.position);
        }
        GameManager game = GameManager.instance;
        Player me = game.myPlayer;
        MissionControl mission = game.GetComponent<MissionControl>();
        List<string> lines = new List<string>
        {
            string.Format(CultureInfo.InvariantCulture, "state={0} mode={1} name={12} mass={2} rank={3} coins={4} players={5} heaviest={6:F0} dots={7} level={8} xp={9} mission={10} {11}",
                game.gameState, game.mode, me == null ? "-" : me.bodyMass.ToString("F0", CultureInfo.InvariantCulture),
                game.GetComponent<LeaderboardManager>().playerRank, Items.coinCountPlayerHas, game.allPlayers.Count,
                game.allPlayers.Max(p => p.bodyMass), CollisionSystem.instance.bullets.Count, Items.currentXpLevel, Items.currentInterXp,
                mission.currentMissionType, mission.missionTargetValue, me == null ? "-" : me.Name),
            "open: " + string.Join(", ", objects.Values.Where(o => o.activeInHierarchy && o.GetComponent<Component>() == null).Select(o => o.name))
        };
        foreach (GameObject o in objects.Values.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            if (text != null && text.text.Length > 0)
                lines.Add("  " + o.name + ": " + text.text.Replace("\n", " | "));
        }
        return string.Join(Environment.NewLine, lines);
    }
}
