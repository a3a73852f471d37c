// The engine's part, on the stand-in in stubs/UnityEngine: it builds in code the objects that the
// game's scripts name, wires their public fields and buttons, and plays frames on typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public class Scene
    {
        /// <summary>
        /// The items of StageObject, one a line: name, place, and size where it is not 0.2 each
        /// way. Each is tagged with its stage, the part of its name before the underscore. The
        /// player stands at (0, 1.5, 0) and sees each item from there, facing +z, +x, -z or -x.
        /// Where the code gives a value that a rule reads no start, the value here is chosen so
        /// that the room can be solved by the moves that the code offers:
        /// - 5_0 to 5_3: heights 0.65, 0.85, 0.75, 0.55; 5_4 and then 5_5 step them to the stairs.
        /// - 7_0: size 0.25; a, a and d grow it to 0.40 and 0.55 and shrink it to 0.50, leaving the
        ///   player facing -x, where the snap puts it.
        /// - 12_4: at (0.3, 1.8); three taps on 12_2 and two on 12_3 bring it into the window.
        /// - 14_7 and 14_9: already in their windows (y 0.95 and x 0.2), where physics would let
        ///   them fall; nothing moves them here.
        /// - 18_0: size 0.3 each way, the first shape of its cycle.
        /// - 19_1 and 19_2: at (-1.2, 1.9, 0) and (0, 1.9, -1.2), one of the two places of each.
        /// - 20_0 to 20_3: 1.2 long on the axis that a tap tests, so that each shrinks once.
        /// </summary>
        const string Items = @"
0_1 1.3 1.9 0.3 0.1 0.2 0.4
0_2 1.3 1.2 0.3 0.1 0.2 0.2
1_0 -0.6 1 1.2
1_1 -0.2 1 1.2
1_2 0.2 1 1.2
1_3 0.6 1 1.2
1_4 0 2.1 1.2
2_0 0.5 2.1 -1.3 0.2 0.7 0.1
2_1 0 2.1 -1.3 0.2 0.7 0.1
2_2 -0.5 2.1 -1.3 0.2 0.7 0.1
2_4 0.5 0.9 -1.3
2_5 0 0.9 -1.3
2_6 -0.5 0.9 -1.3
2_7 -0.5 2 1.3
2_8 0 2 1.3
2_9 0.5 2 1.3
2_10 -0.5 1.5 1.3
2_11 0 1.5 1.3
2_12 0.5 1.5 1.3
2_13 -0.5 1 1.3
2_14 0 1 1.3
2_15 0.5 1 1.3
3_0 -0.7 0.6 1.2
3_1 0 1.9 1.2 0.2 0.1 0.3
3_2 0.3 1.1 1.2 0.2 0.1 0.35
3_3 0.7 0.6 1.2
3_6 0.7 0.9 1.3 0.1 0.1 0.1
3_7 0 2.3 1.3 0.1 0.1 0.1
5_0 1.1 0.65 0 0.3 0.08 0.3
5_1 1.1 0.85 0 0.3 0.08 0.3
5_2 1.1 0.75 0 0.3 0.08 0.3
5_3 1.1 0.55 0 0.3 0.08 0.3
5_4 1.1 1.5 0.5
5_5 1.1 1.5 -0.5
6_1 -0.6 1 1.2
6_2 -0.6 0.7 1.2
6_3 -0.2 1 1.2
6_4 -0.2 0.7 1.2
6_5 0.2 1 1.2
6_6 0.2 0.7 1.2
6_7 0.6 1 1.2
6_8 0.6 0.7 1.2
7_0 -1.1 1.2 0 0.25 0.25 0.25
8_2 0.5 0.8 1
8_3 1.3 1 0.7 0.2 0.7 0.7
8_4 1.3 1 0
8_5 1.3 1 -0.7 0.2 0.2 0.6
9_0 -0.7 1.5 1.3
10_0 1.3 0.3 0.5 0.3 2 0.2
10_1 1.3 0.3 0 0.3 3 0.2
10_2 1.3 0.3 -0.5 0.3 4 0.2
11_0 -0.6 1 1.2
11_1 -0.2 1 1.2
11_2 0.2 1 1.2
11_3 0.6 1 1.2
12_0 0.5 0.6 1 0.15 0.15 0.15
12_1 0 0.8 1 0.15 0.15 0.15
12_2 -0.5 0.6 1 0.15 0.15 0.15
12_3 0 0.4 1 0.15 0.15 0.15
12_4 0.3 1.8 1.4
13_0 -1.1 2 -1.3
14_0 1.3 1 0.6
14_3 1.3 1 0.2
14_4 1.3 1 -0.2
14_5 1.3 1 -0.6
14_6 1.3 1.9 0.4
14_8 1.3 1.9 -0.4
14_1 -0.6 1 1.3
14_2 0.6 1 1.3
14_7 -0.2 0.95 1.3
14_9 0.2 2 1.3
14_10 0.2 2.4 1.3 0.15 0.15 0.15
15_4 0.5 1 1.2
15_5 -0.5 1.9 1.2
16_0 -0.6 1.9 1.2
16_1 -0.2 1.9 1.2
16_2 0.2 1.9 1.2
16_3 0.6 1.9 1.2
16_4 -0.6 1 1.2
16_5 -0.2 1 1.2
16_6 0.2 1 1.2
16_7 0.6 1 1.2
17_0 0 6 4 1 1 1
17_1 0 0.6 0.9
18_0 0 0.3 0.8 0.3 0.3 0.3
18_1 0 2.2 1.3 0.25 0.25 0.25
18_2 1.3 1 0 0.25 0.25 0.25
18_3 -1.3 1 0.5 0.25 0.25 0.25
18_4 0.6 0.3 1
18_5 -0.6 0.3 1
19_0 -0.6 1.1 1.2
19_1 -1.2 1.9 0
19_2 0 1.9 -1.2
20_0 0 0.8 1.2 1.2 0.2 0.4
20_1 1.2 0.8 0 0.4 0.2 1.2
20_2 0 0.8 -1.2 1.2 0.2 0.4
20_3 -1.2 0.8 0 0.4 0.2 1.2
20_4 0 1.1 1.2 0.15 0.15 0.15
20_5 1.2 1.1 0 0.15 0.15 0.15
20_6 0 1.1 -1.2 0.15 0.15 0.15
20_7 -1.2 1.1 0 0.15 0.15 0.15
21_1 0.4 0.3 1.1
22_0 -0.75 1 1.2
22_1 -0.45 1 1.2
22_2 -0.15 1 1.2
22_3 0.15 1 1.2
22_4 0.45 1 1.2
22_5 0.75 1 1.2
22_6 0 0.4 1
23_1 1.3 2 0.4
23_2 1.3 2 0
23_3 1.3 2 -0.4
23_4 1.3 1.6 0.4
23_5 1.3 1.6 0
23_6 1.3 1.6 -0.4
23_7 1.3 1.2 0.4
23_8 1.3 1.2 0
23_9 1.3 1.2 -0.4
24_0 -0.6 1 1.2
24_1 -0.2 1 1.2
24_2 0.2 1 1.2
24_3 0.6 1 1.2";

        // The items that the code pushes or drops, and so have a body.
        static readonly string[] Bodies = { "14_10", "17_1", "18_0", "22_6" };

        public const string Commands = "commands: key a|d|s|m|n, click NAME, swipe DX DY, button NAME, contact A B, wait N, look";

        readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();
        readonly GameManager manager;

        /// <summary>Builds a new scene; the stand-in's former one is dropped.</summary>
        public Scene()
        {
            Host.Clear();
            // GameManager comes first, so a tap is acted on at the start of the next frame, after
            // every item has seen the same click.
            manager = Make("GameManager").AddComponent<GameManager>();
            manager.gameObject.AddComponent<AudioSource>();
            manager.audioClipCollision = new AudioClip { name = "collision" };
            manager.audioClipClick = new AudioClip { name = "click" };
            manager.audioClipMove = new AudioClip { name = "move" };
            manager.audioClipCrash = new AudioClip { name = "crash" };
            manager.audioClip = new AudioClip { name = "button" };
            manager.BreakWall = Particles("BreakWall");
            manager.BreakItem = Particles("BreakItem");
            manager.BreakBoss = Particles("BreakBoss");

            var camera = Make("Main Camera", 0f, 1.5f, 0f);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraManager>();

            manager.Wall1 = Wall("Wall1", 0f, 2f);
            manager.Wall4 = Wall("Wall4", 2f, 0f);
            manager.Wall7 = Wall("Wall7", 0f, -2f);
            manager.Wall10 = Wall("Wall10", -2f, 0f);
            manager.OutWall0 = Make("OutWall0", 0f, 0f, 4f, 3f, 5f, 0.2f);
            manager.OutWall0.AddComponent<Renderer>();
            foreach (var (wall, x, z) in new[] { (1, 0f, 2.6f), (4, 2.6f, 0f), (7, 0f, -2.6f), (10, -2.6f, 0f) })
            {
                var o = Make("Exit" + wall, x, 1.5f, z, x == 0f ? 1f : 0.2f, 2f, x == 0f ? 0.2f : 1f);
                o.tag = "Exit";
                o.AddComponent<BoxCollider>();
                o.AddComponent<ItemScript>();
            }
            Make("Floor");

            manager.StageObject = Make("StageObject");
            foreach (var line in Items.Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                var w = line.Trim().Split(' ');
                float Size(int i) => w.Length > 4 ? Number(w[i]) : 0.2f;
                var item = Make(w[0], Number(w[1]), Number(w[2]), Number(w[3]), Size(4), Size(5), Size(6));
                item.tag = "Stage" + w[0].Split('_')[0];
                item.transform.SetParent(manager.StageObject.transform);
                item.AddComponent<Renderer>();
                item.AddComponent<BoxCollider>();
                item.AddComponent<ItemScript>();
                if (Array.IndexOf(Bodies, w[0]) >= 0) item.AddComponent<Rigidbody>();
                if (w[0] == "3_1" || w[0] == "3_2") item.AddComponent<MechScript>();
            }
            // The worm crawls in room 21, its legs swinging between 15 and 75, and 285 and 345.
            var worm = Make("Worm", -0.4f, 0.3f, 1.1f, 0.4f, 0.2f, 0.2f);
            worm.tag = "Stage21";
            worm.transform.SetParent(manager.StageObject.transform);
            worm.AddComponent<Renderer>();
            var legs = worm.AddComponent<WormScript>();
            legs.LegObjA = Leg(worm, "LegA", -0.1f, 45f);
            legs.LegObjB = Leg(worm, "LegB", 0.1f, 330f);

            manager.MenuBtn = Make("MenuBtn");
            manager.MenuBtn.AddComponent<Button>();
            buttons["MenuBtn"] = manager.MenuOnStart;
            manager.StageText = Make("StageText").AddComponent<Text>();
            manager.SplashPanel = Make("SplashPanel");
            manager.SplashPanel.AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
            manager.SplashImage = Make("SplashImage");
            manager.SplashImage.AddComponent<RawImage>();
            manager.StagePanel = Make("StagePanel");
            for (int n = 1; n <= 24; n++)
            {
                var b = Make("StageBtn" + n);
                b.transform.SetParent(manager.StagePanel.transform);
                b.AddComponent<StageButton>().StageSelectNum = n;
                b.AddComponent<Button>();
                b.AddComponent<Image>();
                var label = Make("Text");
                label.transform.SetParent(b.transform);
                label.AddComponent<Text>();
                int stage = n;
                buttons[b.name] = () => manager.StageSelectOnStart(stage);
            }
            manager.LinkPanel = new GameObject("LinkPanel", typeof(RectTransform));
            var links = new Dictionary<string, Action> {
                ["ShareBtn"] = manager.OnShareBtn, ["AppBB"] = manager.GoToAppBB, ["AppER1"] = manager.GoToAppER1,
                ["AppER2"] = manager.GoToAppER2, ["AppER3"] = manager.GoToAppER3, ["OwnAd"] = manager.OwnAdStart };
            foreach (var link in links)
            {
                Make(link.Key).AddComponent<Button>().transform.SetParent(manager.LinkPanel.transform);
                buttons[link.Key] = link.Value;
            }
            Make("Ads").AddComponent<GoogleMobileAdsScript>();
        }

        /// <summary>The first object of the scene with that name, or null.</summary>
        public GameObject Find(string name) => Host.Objects.Find(o => o.name == name);

        /// <summary>Runs one command, then says what the screen shows.</summary>
        public string Run(string command)
        {
            var w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var said = new StringBuilder();
            switch (w.Length == 0 ? "" : w[0])
            {
                case "key" when w.Length == 2:
                    Host.KeyUp = w[1];
                    Frames(61);
                    break;
                case "click" when w.Length == 2:
                    var target = Find(w[1]);
                    var point = target != null && target.activeInHierarchy ? Camera.main.WorldToScreenPoint(target.transform.position) : new Vector3(-1f, -1f, -1f);
                    if (point.z <= 0f || point.x < 0f || point.x > Screen.width || point.y < 0f || point.y > Screen.height)
                    {
                        said.AppendLine(w[1] + " is out of view");
                        break;
                    }
                    point.z = 0f;
                    Host.MouseDown = true;
                    Host.MousePosition = point;
                    Host.RunFrame();
                    Host.MouseUp = true;
                    Host.MousePosition = point;
                    Frames(61);
                    break;
                case "swipe" when w.Length == 3:
                    var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
                    Host.Touches = new[] { new Touch { phase = TouchPhase.Began, position = centre } };
                    Host.RunFrame();
                    Host.Touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(centre.x + Number(w[1]), centre.y + Number(w[2])) } };
                    Frames(61);
                    break;
                case "button" when w.Length == 2:
                    var button = buttons.ContainsKey(w[1]) ? Find(w[1]) : null;
                    if (button == null || !button.activeInHierarchy || !button.GetComponent<Button>().enabled)
                    {
                        said.AppendLine(w[1] + " is not a button that can be pressed now");
                        break;
                    }
                    Host.PointerOverUI = Host.MouseDown = true;
                    Host.RunFrame();
                    Host.PointerOverUI = Host.MouseUp = true;
                    buttons[w[1]]();
                    Frames(61);
                    break;
                case "contact" when w.Length == 3 && Find(w[1]) != null && Find(w[2]) != null:
                    if (!Host.Contact(Find(w[1]), Find(w[2]))) said.AppendLine(w[1] + " and " + w[2] + " are not both in the room");
                    Frames(60);
                    break;
                case "wait" when w.Length == 2:
                    Frames(int.Parse(w[1]));
                    break;
                case "look" when w.Length == 1:
                    foreach (Transform item in manager.StageObject.transform)
                        if (item.gameObject.activeSelf)
                        {
                            said.AppendLine(item.gameObject.name + " at " + item.localPosition + " size " + item.localScale + " turned " + item.localEulerAngles
                                + " colour " + item.GetComponent<Renderer>().material.GetColor("_EmissionColor") + (item.GetComponent<Renderer>().enabled ? " drawn" : " not drawn"));
                            foreach (Transform child in item)
                                said.AppendLine("  " + child.gameObject.name + " turned " + child.localEulerAngles);
                        }
                    break;
                default:
                    said.AppendLine(Commands);
                    break;
            }
            return said + Status();
        }

        string Status()
        {
            var walls = new StringBuilder();
            foreach (var wall in new[] { manager.Wall1, manager.Wall4, manager.Wall7, manager.Wall10 })
                if (wall.activeSelf) walls.Append(' ').Append(wall.name.Substring(4));
            var shown = new StringBuilder();
            if (manager.MenuBtn.activeSelf) shown.Append(" menu");
            if (manager.StagePanel.activeSelf) shown.Append(" stages");
            if (manager.LinkPanel.activeSelf) shown.Append(" links");
            if (manager.SplashPanel.GetComponent<Image>().color.a >= 0.5f) shown.Append(" splash");
            var camera = Camera.main.transform;
            return "stage " + manager.StageText.text + " | facing " + Math.Round(camera.localEulerAngles.y) + " | at " + camera.localPosition
                + " | walls" + walls + " | shown:" + shown;
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Host.RunFrame();
        }

        static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f, float sx = 1f, float sy = 1f, float sz = 1f)
        {
            var o = new GameObject(name);
            o.transform.localPosition = new Vector3(x, y, z);
            o.transform.localScale = new Vector3(sx, sy, sz);
            return o;
        }

        static GameObject Wall(string name, float x, float z)
        {
            var wall = Make(name, x, 0f, z, 1f, 5f, 1f);
            wall.tag = "Wall";
            wall.AddComponent<BoxCollider>();
            wall.AddComponent<Renderer>();
            wall.AddComponent<ItemScript>();
            return wall;
        }

        static GameObject Leg(GameObject worm, string name, float x, float angle)
        {
            var leg = Make(name, x, -0.1f, 0f, 0.05f, 0.2f, 0.05f);
            leg.transform.localEulerAngles = new Vector3(0f, 0f, angle);
            leg.transform.SetParent(worm.transform);
            return leg;
        }

        static ParticleSystem Particles(string name)
        {
            var o = Make(name);
            o.AddComponent<ParticleSystemRenderer>();
            return o.AddComponent<ParticleSystem>();
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    }
}
