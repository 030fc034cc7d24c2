/*
 * Builds the battle level in code: a disabled top-down camera rig, enemy and effect assets, the
 * game, wave and music controllers, the HUD, three mates, enemy spawners, breakable props, SWS
 * paths and a chain of game events. Many scene objects start disabled or inactive (camera
 * controller, input, meter, pause button, arrows) and are switched on by the events run in order
 * by GameEventController, so that list's order is the level's script. The helpers below build the
 * repeated pieces, and components are wired by passing their field names as strings to Set, so a
 * renamed field breaks the wiring silently. Battle relies on some call orders, such as Breakable
 * creating the car's "Broken" child before it is looked up.
 */
using System.Collections.Generic;
using Outback;
using Outback.Core;
using Outback.FX;
using Outback.GameEvents;
using Outback.NPC;
using Outback.Player;
using Outback.TestGamePlay;
using Outback.TimeManagment;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace OutbackHost
{
    public static partial class Scenes
    {
        // The mates, as named in the saved inventory.
        static readonly string[] BattleMates = { "Bruce", "Sheila", "Xar" };
        // The turn of the mates' steering clips, degrees per second at Steer 1.
        const float SteerRate = 120;

        // The battle level, seen from above by an orthographic camera (1 unit = 36 px, x right, z up the screen).
        static void Battle()
        {
            Events();
            // The camera controller stays disabled until the "Start" event, which gets this same
            // controller as m_CameraControl.
            var camControl = Off(CameraRig(20, 0, 90));
            var cam = camControl.GetComponentInChildren<Camera>();
            cam.orthographic = true;
            // With 1 unit = 36 px, a 720 px high view is 20 units, so the half-height is 10.
            cam.orthographicSize = 10;
            Set(camControl, "m_NorthBound", 6f);
            Set(camControl, "m_SouthBound", 6f);
            Set(camControl, "m_WestBound", 8f);
            Set(camControl, "m_EastBound", 8f);

            // Assets: muzzle flash, hit effect, enemies (by name for the nav spawners, Base_Enemy for presets).
            var muzzle = new GameObject("Muzzle", typeof(AudioSource));
            // The muzzle object becomes each mate's weapon effect in Mate.
            Asset(muzzle);
            var hitFx = Asset(new GameObject("HitFx"));
            // Each tuple is name, hit points, melee damage and move speed, so a Dingo has 2 hp,
            // deals 1 and runs at 2.5; these go under "TestGamePlay/<name>", the names the nav
            // spawners ask for.
            foreach (var e in new[] { ("Dingo", 2f, 1f, 2.5f), ("Croc", 3f, 2f, 1.5f) })
                Asset(Enemy(e.Item1, e.Item2, e.Item3, e.Item4, true, hitFx), "TestGamePlay/" + e.Item1);
            // Base_Enemy is built with nav false, so it moves by splineMove along the SWS paths
            // and has no critical points.
            Asset(Enemy("Base_Enemy", 2, 1, 2, false, hitFx), "TestGamePlay/Base_Enemy");

            var ground = Obj("Ground");
            // This surface and the split point's surface are the two handed to
            // NavMeshSurfaceController.
            var surface = ground.AddComponent<NavMeshSurface>();
            var controller = Obj("GameController").AddComponent<TestGameController>();
            Set(controller, "m_Camera", camControl);
            Obj("WavesController").AddComponent<WavesController>();
            var music = Obj("Music");
            var source = music.AddComponent<AudioSource>();
            // The one calm clip is both what the source plays on awake and the controller's calm
            // music, so switching back from battle music returns to the same track.
            var calm = Clip("CalmMusic", 0);
            source.clip = calm;
            source.loop = true;
            source.playOnAwake = true;
            var musicControl = music.AddComponent<TestGameMusicController>();
            Set(musicControl, "m_CalmMusic", calm);
            Set(musicControl, "m_BattleMusic", Clip("BattleMusic", 0));
            var graphics = Obj("Graphics").AddComponent<GetInventoryGraphics>();
            // The list holds "None" first, then the three avatars in mate order, then the six
            // small item sprites, ten entries in all.
            var sprites = new List<Sprite> { Sprite("None") };
            foreach (var n in BattleMates)
                sprites.Add(Sprite("GUI_Avatar_" + n));
            foreach (var n in new[] { "Pistol", "Shotgun", "Zapper", "Vest", "Buckshot", "Idol" })
                sprites.Add(Sprite(n + "_small"));
            Set(graphics, "m_Sprites", sprites);

            // HUD: the slow-motion meter, the game menu and its panels, sniper mode, the battle bar, the effect panel.
            var hud = Canvas("Hud");
            // This HUD effect panel is shared by the three mates' health components.
            var effects = EffectPanel(hud, 560, 300);
            var meter = UI("Meter", hud, 0, 320, 300, 30);
            var pause = meter.AddComponent<Pause>();
            meter.AddComponent<CritCounter>();
            // GapChangeImages swaps the normal bar for the slow-motion bar, which is why SlowBar
            // starts disabled.
            var gap = meter.AddComponent<GapChangeImages>();
            var bar = Img("Bar", meter.transform);
            var bonus = Img("Bonus", meter.transform);
            var slowBar = Img("SlowBar", meter.transform);
            slowBar.enabled = false;
            Set(pause, "m_GAPBar", bar);
            Set(pause, "m_GAPBonusBar", bonus);
            Set(gap, "m_NormalImages", new[] { bar });
            Set(gap, "m_SlowMotionImages", new[] { slowBar });
            meter.AddComponent<Button>().onClick.AddListener(pause.PauseGame);
            // The meter stays inactive until the message event enables it along with the pause
            // button.
            Off(meter);

            var menu = UI("GameMenu", hud).AddComponent<TestGameMenu>();
            var pausePanel = Off(UI("PausePanel", hud, 0, 0, 400, 300));
            // Pressing pause stops the game before the panel is shown; Resume hides the panel
            // first, then restarts the game.
            var pauseButton = Button("PauseButton", hud, () => { menu.StopGame(); pausePanel.SetActive(true); }, 590, 320, 80, 60);
            Off(pauseButton.gameObject);
            Button("Resume", pausePanel.transform, () => { pausePanel.SetActive(false); menu.StartGame(); }, 0, 60);
            Button("Restart", pausePanel.transform, menu.RestartLevel, 0, 0);
            Button("MainMenu", pausePanel.transform, menu.LoadMainMenu, 0, -60);
            var victory = Off(UI("VictoryPanel", hud, 0, 0, 400, 300));
            Set(victory.AddComponent<TestVictoryPanel>(), "m_GameMenu", menu);
            Label("Title", victory.transform, "Victory!", 0, 100);
            Button("NextLevel", victory.transform, menu.LoadNextLevel, 0, 0);
            Button("MainMenu", victory.transform, menu.LoadMainMenu, 0, -60);
            var defeat = Off(UI("DefeatPanel", hud, 0, 0, 400, 300));
            Label("Title", defeat.transform, "Defeat", 0, 100);
            Button("Restart", defeat.transform, menu.RestartLevel, 0, 0);
            Button("MainMenu", defeat.transform, menu.LoadMainMenu, 0, -60);
            Set(menu, "m_VictoryPanel", victory);
            // The field name is spelled as the menu class declares it, so it must not be corrected
            // here.
            Set(menu, "m_DefeatePanel", defeat);
            Set(menu, "m_PauseButton", pauseButton);

            // The sniper mode gets the meter's Pause, and its result is handed to the input
            // controller below.
            var sniperMode = SniperMode<TestUISniperMode, TestSniperButton>(hud, pause);

            var battleBar = UI("BattleBar", hud, 0, -300, 1280, 120).AddComponent<TestInventoryBattleManager>();
            Set(battleBar, "m_CharactersPanel", UI("Mates", battleBar.transform, -450, 0, 300, 120).transform);
            Set(battleBar, "m_ItemsPanelParent", UI("Items", battleBar.transform, 150, 0, 800, 120).transform);
            // The items panel is made with no parent and passed to Asset, as BattleMate and
            // BattleSlot are.
            Set(battleBar, "m_ItemsPanel", Asset(UI("ItemsPanel", null, 0, 0, 800, 120)).transform);
            Set(battleBar, "m_Character", BattleMate());
            Set(battleBar, "m_BattleItem", BattleSlot());

            // The mates, their points (one high, with its entry) and the points the enemies come from.
            var mates = new TestMoveNavMesh[3];
            // The mates stand at x = -4, 0 and 4 on z = -8, in the order of BattleMates.
            for (int i = 0; i < 3; i++)
                mates[i] = Mate(BattleMates[i], -4 + 4 * i, -8, muzzle, effects);
            // The walk event sends mate i to point i, so Xar goes to the high point at height 1.5.
            var points = new[] { Obj("PointLeft", null, -4, 0, -3).transform, Obj("PointCentre", null, 0, 0, -3).transform, Obj("HighPoint", null, 4, 1.5f, -4).transform };
            points[2].gameObject.AddComponent<NavMesh_HightPlayerPoint>().EnterPoint = Obj("Stairs", points[2], 0, -1.5f, 3).transform;
            var navStarts = new NavMesh_EnemiesStartPoint[2];
            // Each tuple is enemy name and delay, so the west start sends two Dingoes, delayed 0
            // and 3.
            navStarts[0] = NavStart("NavStartWest", -6, 11, ("Dingo", 0f), ("Dingo", 3f));
            navStarts[1] = NavStart("NavStartEast", 6, 11, ("Croc", 1f), ("Dingo", 3f));
            // Only the east start gets a target; the west keeps the empty array NavStart gives it.
            Set(navStarts[1], "m_Target", new[] { Obj("Ambush", null, 0.5f, 0, -1.8f).transform });
            // Layer 2 is Unity's built-in Ignore Raycast layer, so these triggers do not block the
            // selection ray.
            Layer(Obj("FindTarget", null, -6, 0, 6), 2, 4).gameObject.AddComponent<EnemyFindTargetTrigger>();
            Layer(Obj("AttackPoint", null, -5, 0, -2), 2, 1).gameObject.AddComponent<AttackPoint>();

            // The car: shot through its tank it breaks, and its wreck explodes as it appears; a fence that breaks
            // 0.4 s after a blast, a crate that breaks at once.
            var car = Obj("Car", null, -2, 0, 4);
            var carHealth = car.AddComponent<TestDestroybleLevelObject>();
            // Breakable must run first: it creates the "Broken" child that the blast loop finds,
            // and without it Find returns null and the loop throws.
            Breakable(carHealth, 2);
            // The car gets a single "Tank" critical point, added after Breakable has set its
            // critical point array to empty.
            carHealth.Init(new[] { new SniperCriticalPointEditor(SniperTarget.CriticalPoint, "Tank", 2, 1, 0, 0, 0) });
            car.AddComponent<TestEnemy>();
            foreach (var blast in new TestExplosionBase[] { car.AddComponent<ExplosionCar>(), car.transform.Find("Broken").gameObject.AddComponent<TestExplosionBase>() })
            {
                // Both blasts, the car's and its wreck's, get radius 6 and maximum damage 8.
                Set(blast, "m_Radius", 6f);
                Set(blast, "m_MaxDamage", 8f);
            }
            // The fence and crate use different health classes, both accepted by Breakable, with 5
            // and 3 hp.
            Breakable(Obj("Fence", null, -2, 0, 6.5f).AddComponent<TestDestroybleLevelObject>(), 5);
            Breakable(Obj("Crate", null, 0, 0, 5.5f).AddComponent<DestoyableLevelObject>(), 3);

            // Preset enemies walking SWS paths: spawner, split point, enemy point.
            Set(Layer(Obj("PathSpawner", null, -16, 0, 10), 2, 0.5f).gameObject.AddComponent<EnemiesStartPoint>(), "Enemies",
                new List<EnemyParam> { new EnemyParam { EnemyName = "Dingo", DelayTime = 0.5f }, new EnemyParam { EnemyName = "Croc", DelayTime = 1 } });
            var split = Layer(Obj("SplitPoint", null, -12, 0, 10), 2, 0.5f).gameObject;
            // The split point carries its own NavMesh surface, the second one given to
            // NavMeshSurfaceController.
            Obj("Surface", split.transform).AddComponent<NavMeshSurface>();
            split.AddComponent<EnemySplitPoint>();
            Layer(Obj("EnemyPoint", null, -12, 0, 4), 2, 0.5f).gameObject.AddComponent<EnemyPoint>();
            // The paths link spawner to split point, split point to enemy point or (-15, 6), and
            // the enemy point to (-5, -2), where the attack point stands.
            Path("PathA", -16, 10, -12, 10);
            Path("PathB", -12, 10, -12, 4);
            Path("PathC", -12, 10, -15, 6);
            Path("PathD", -12, 4, -5, -2);

            // Level tools.
            var tools = Obj("LevelTools");
            tools.AddComponent<TestSetPlayerTarget>();
            Set(tools.AddComponent<NavMeshSurfaceController>(), "m_Surfaces", new[] { surface, split.GetComponentInChildren<NavMeshSurface>() });
            // Full health is inactive until the HUD button activates it; pressing again does
            // nothing while it stays active.
            var fullHealth = Off(Obj("FullHealth", tools.transform));
            Set(fullHealth.AddComponent<SetCharactersFullHealth>(), "m_IsActive", true);
            Button("FullHealthButton", hud, () => fullHealth.SetActive(true), -590, 320, 80, 60);

            // Enemy arrows and the wave countdown point.
            var arrows = Off(UI("Arrows", null, 640, 360, 1280, 720));
            arrows.AddComponent<Canvas>();
            var direction = arrows.AddComponent<TestDirectionEnemiesInUI>();
            var arrow = UI("Arrow", arrows.transform, 0, 0, 40, 40);
            arrow.AddComponent<Image>().raycastTarget = false;
            arrow.AddComponent<TestEnemyInUI>();
            var delay = UI("WaveCountdown", arrows.transform, 0, 0, 80, 80);
            delay.AddComponent<Animator>();
            var delayPoint = delay.AddComponent<DelayEnemyWavePoint>();
            Set(delayPoint, "m_FillImage", Img("Fill", delay.transform, 0, 0, 80, 80));
            // The wave marker sits at z = 11, the same line as both nav start points.
            delayPoint.Position = Obj("WaveMarker", null, 0, 0, 11).transform;
            delayPoint.Point = (RectTransform)delay.transform;
            // Pressing the countdown starts the wave at once instead of waiting.
            delay.AddComponent<Button>().onClick.AddListener(delayPoint.StartWave);
            Set(direction, "m_EnemyWavePoint", new[] { delayPoint });
            Set(direction, "m_arrow", arrow);

            // Input stays disabled until the start event enables it.
            var input = Off(Obj("InputController").AddComponent<TestInputController>());
            Set(input, "m_UISniperMode", sniperMode);

            // The talking head, above everything.
            var head = Canvas("TalkingHead");
            var headAnimator = head.gameObject.AddComponent<Animator>();
            var tutorialCanvas = head.gameObject.AddComponent<TestTutorialCanvas>();
            Set(tutorialCanvas, "m_PrintTextComponent", Label("Message", head, "", 0, -200, 800, 100));
            var tap = Img("Tap", head, 0, 0, 1280, 720);
            // The tap image is fully transparent and does not catch raycasts itself; pressing its
            // button ends the current tutorial stage.
            tap.color = new Color(0, 0, 0, 0);
            tap.raycastTarget = false;
            tap.gameObject.AddComponent<Button>().onClick.AddListener(tutorialCanvas.StopStage);
            Set(tutorialCanvas, "m_RaycastImage", tap);

            // The level's events, in order: message, start, walk, arrows, waves ending in the victory panel.
            var events = Obj("GameEvents");
            var message = Obj("Message", events.transform).AddComponent<TestEvent_Tutorial>();
            Set(message, "m_TalkingHead", head.gameObject);
            Set(message, "m_Message", "Dingoes are coming! Hold the camp.");
            Set(message, "m_EnableObjects", new[] { pauseButton.gameObject, meter });
            // The additional event plays the head animator's "Talk" trigger at the start and
            // "Silent" at the stop.
            var extra = message.gameObject.AddComponent<TestEvent_AdditionalEvent>();
            Set(extra, "m_Animator", headAnimator);
            Set(extra, "m_StartEventTrigger", "Talk");
            Set(extra, "m_StopEventTrigger", "Silent");
            var start = Obj("Start", events.transform).AddComponent<TestEvent_EnableCameraController>();
            Set(start, "m_CameraControl", camControl);
            Set(start, "m_InputController", input);
            var walk = Obj("Walk", events.transform).AddComponent<TestEvent_MoveCharactersToPos>();
            walk.MovingObjects = new MovingObject[3];
            for (int i = 0; i < 3; i++)
                walk.MovingObjects[i] = new MovingObject { MovingObj = mates[i], Target = points[i], Delay = 0.5f };
            var show = Obj("ShowArrows", events.transform).AddComponent<TestEvent_EnableObjects>();
            Set(show, "m_Delay", 1f);
            Set(show, "m_EnableObject", arrows);
            // The waves event runs both nav starts 5 s apart, and on finishing enables the victory
            // panel.
            var waves = Obj("Waves", events.transform).AddComponent<TestEvent_EnableEnemiesWave>();
            Set(waves, "EneniesWaves", navStarts);
            Set(waves, "m_WavesDelay", 5f);
            Set(waves, "m_DelayPoint", delayPoint);
            Set(waves, "m_WaitTimeForActivate", 1f);
            Set(waves, "m_EnabledObject", victory);
            Set(waves, "m_Animator", arrows.AddComponent<Animator>());
            var eventController = events.AddComponent<GameEventController>();
            // This array sets the running order: message, start, walk, arrows, waves.
            Set(eventController, "m_Events", new GameEvent_Base[] { message, start, walk, show, waves });
        }

        /// <summary>
        /// Disables a component only; its GameObject stays active.
        /// </summary>
        static T Off<T>(T c) where T : Behaviour
        {
            c.enabled = false;
            return c;
        }

        /// <summary>
        /// Deactivates the whole object and with it all its children.
        /// </summary>
        static GameObject Off(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Without a size an image is 100 × 40 at the parent's centre.
        /// </summary>
        static Image Img(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 40)
        {
            return UI(name, parent, x, y, w, h).AddComponent<Image>();
        }

        static BoxCollider Box(GameObject go, float size, bool trigger)
        {
            var box = go.AddComponent<BoxCollider>();
            // With centre y 1 and height 2 the box spans y 0 to 2, standing on the ground.
            box.center = new Vector3(0, 1, 0);
            box.size = new Vector3(size, 2, size);
            box.isTrigger = trigger;
            return box;
        }

        // A trigger sphere on the layer the selection ray ignores.
        static Transform Layer(GameObject go, int layer, float radius)
        {
            go.layer = layer;
            var sphere = go.AddComponent<SphereCollider>();
            sphere.radius = radius;
            sphere.isTrigger = true;
            return go.transform;
        }

        /// <summary>
        /// Each path has two waypoints, start and end, as small triggers on the ignored layer.
        /// </summary>
        static void Path(string name, float x1, float z1, float x2, float z2)
        {
            var path = Obj(name).AddComponent<PathManager>();
            Layer(Obj("Waypoint0", path.transform, x1, 0, z1), 2, 0.3f);
            Layer(Obj("Waypoint1", path.transform, x2, 0, z2), 2, 0.3f);
        }

        /// <summary>
        /// Gives an object a solid 1.5 box, hp, a "Whole" child and an inactive "Broken" child; the
        /// animator's "Break" trigger plays when it breaks.
        /// </summary>
        static void Breakable(TestEnemyHealth health, float hp)
        {
            var go = health.gameObject;
            Box(go, 1.5f, false);
            Set(health, "m_MaxHealth", hp);
            // Breakables start with no critical points; the car adds its own afterwards.
            Set(health, "m_criticalPoints", new SniperCriticalPoint[0]);
            Set(health, "m_MapObjects", new[] { Obj("Whole", go.transform) });
            Set(health, "m_EnableObj", Off(Obj("Broken", go.transform)));
            Set(health, "m_Animator", go.AddComponent<Animator>());
            Set(health, "m_Trigger", "Break");
        }

        static GameObject EffectPanel(Transform parent, float x, float y)
        {
            var panel = UI("EffectPanel", parent, x, y, 120, 40);
            var effects = panel.AddComponent<TestUIEffectPanel>();
            // Each icon is bound to a field m_<Name>Effect, such as m_SpeedEffect.
            foreach (var n in new[] { "Speed", "Damage", "Dizzy" })
                Set(effects, "m_" + n + "Effect", Img(n, panel.transform, 0, 0, 40, 40));
            // After binding, every child of the panel is hidden until an effect shows it.
            foreach (Transform t in panel.transform)
                t.gameObject.SetActive(false);
            return panel;
        }

        static TestMoveNavMesh Mate(string name, float x, float z, GameObject muzzle, GameObject effects)
        {
            var go = Obj(name, null, x, 0, z);
            Box(go, 1, false);
            // The Steer turn rate is SteerRate, 120 degrees per second.
            go.AddComponent<Animator>().TurnRates["Steer"] = SteerRate;
            var agent = go.AddComponent<NavMeshAgent>();
            agent.speed = 3;
            // The small stopping distance lets a mate stop almost exactly on its point.
            agent.stoppingDistance = 0.1f;
            var move = go.AddComponent<PlayerMoveNavMesh>();
            var health = go.AddComponent<TestPlayerHealth>();
            Set(health, "m_MaxHealth", 10f);
            Set(health, "m_ObjectDieEffect", Off(Obj("DieEffect", go.transform)));
            Set(health, "m_EffectPanel", effects.GetComponent<TestUIEffectPanel>());
            // A mate has a single BaseBody critical point.
            health.Init(new[] { new SniperCriticalPointEditor(SniperTarget.BaseBody, "Body", 1, 1, 0, 0, 0.2f) });
            var shoot = Obj("ShootPoint", go.transform, 0, 1.5f, 0.5f).transform;
            var weapon = go.AddComponent<TestWeapon_Distans>();
            Set(weapon, "m_TargetType", TargetType.Enemy);
            Set(weapon, "m_Type", WeaponType.pistol);
            Set(weapon, "m_Range", 10f);
            Set(weapon, "m_Accuracy", 50f);
            Set(weapon, "m_Rate", 1f);
            Set(weapon, "m_Damage", 0.3f);
            Set(weapon, "m_Effect", muzzle);
            Set(weapon, "m_Sound", Clip("Shot"));
            Set(weapon, "m_ReloadSound", Clip("Reload"));
            // All four shoot-point fields share one transform, 1.5 up and 0.5 ahead of the mate.
            foreach (var f in new[] { "m_ShootPoint", "m_RiffleShootPoint", "m_ShotgutShootPoint", "m_PistolShootPoint" })
                Set(weapon, f, shoot);
            foreach (var n in new[] { "Pistol", "Shotgun", "Riffle" })
                Set(weapon, "m_" + n, Obj(n, go.transform));
            var sounds = new List<WeaponSound>();
            // One sound entry is made for each weapon type and character type pair, named like
            // "<character>_<weapon>_Shot" and "_Reload", so the entry count is the product of the
            // two enum sizes.
            foreach (WeaponType w in System.Enum.GetValues(typeof(WeaponType)))
                foreach (CharacterType c in System.Enum.GetValues(typeof(CharacterType)))
                    sounds.Add(new WeaponSound { WeaponType = w, CharacterType = c, Shot = Clip(c + "_" + w + "_Shot"), Reload = Clip(c + "_" + w + "_Reload") });
            Set(go.AddComponent<GetWeaponSound>(), "m_Sounds", sounds.ToArray());
            Set(go.AddComponent<TestCharacter>(), "m_CharacterName", name);
            // The PlayerMoveNavMesh is returned as the mate's TestMoveNavMesh for the walk event.
            return move;
        }

        // An enemy: melee trigger, health with three critical points, a death scenario, its own effect icons.
        static GameObject Enemy(string name, float hp, float damage, float speed, bool nav, GameObject hitFx)
        {
            // A new GameObject is made rather than Obj, and the caller passes it to Asset.
            var go = new GameObject(name);
            // The 2 × 2 trigger box is the melee reach.
            Box(go, 2, true);
            go.AddComponent<Animator>();
            go.AddComponent<AudioSource>();
            if (nav)
            {
                var agent = go.AddComponent<NavMeshAgent>();
                agent.speed = speed;
                // Stopping 1.2 short leaves a nav enemy within its trigger of its target.
                agent.stoppingDistance = 1.2f;
                go.AddComponent<EnemyMoveNavMesh>();
            }
            else
                go.AddComponent<splineMove>().speed = speed;
            go.AddComponent<TestEnemy>();
            var health = go.AddComponent<TestEnemyHealth>();
            Set(health, "m_MaxHealth", hp);
            Set(health, "m_ObjectDieEffect", Off(Obj("DieEffect", go.transform)));
            Set(health, "m_hitEffect", hitFx);
            // Each enemy gets its own effect panel as a child, apart from the HUD one.
            Set(health, "m_EffectPanel", EffectPanel(go.transform, 0, 0).GetComponent<TestUIEffectPanel>());
            // Only nav enemies get head, legs and heart critical points; spline enemies get an
            // empty array.
            health.Init(!nav ? new SniperCriticalPointEditor[0] : new[] {
                new SniperCriticalPointEditor(SniperTarget.HeadShot, "Head", 2, 0.5f, 0, 0, 0),
                new SniperCriticalPointEditor(SniperTarget.MovementBody, "Legs", 1, 0.8f, 0, 0, 0.5f),
                new SniperCriticalPointEditor(SniperTarget.CriticalPoint, "Heart", 3, 0.3f, 0, 1.5f, 0) });
            Set(go.AddComponent<TestMeleeEnemy>(), "m_Damage", damage);
            go.AddComponent<DeathScenario_Base>();
            return go;
        }

        static NavMesh_EnemiesStartPoint NavStart(string name, float x, float z, params (string, float)[] enemies)
        {
            var start = Obj(name, null, x, 0, z).AddComponent<NavMesh_EnemiesStartPoint>();
            // Enemies is replaced with a new list, so the tuples are the whole spawn order.
            start.Enemies = new List<EnemyParam>();
            foreach (var e in enemies)
                start.Enemies.Add(new EnemyParam { EnemyName = e.Item1, DelayTime = e.Item2 });
            // The target defaults to an empty array; the caller may replace it.
            Set(start, "m_Target", new Transform[0]);
            return start;
        }

        // The battle bar's mate entry: avatar, health, normal and active frames; a press selects the mate.
        static GameObject BattleMate()
        {
            // The entry has no parent and is passed to Asset at the end.
            var go = UI("BattleMate", null, 0, 0, 90, 110);
            go.AddComponent<Image>();
            var mate = go.AddComponent<TestInventoryBattleCharacter>();
            go.AddComponent<Button>().onClick.AddListener(mate.ActiveCharacter);
            Set(mate, "m_CharacterAvatar", new[] { Img("Avatar", go.transform, 0, 10, 80, 80) });
            Set(mate, "m_Normal", UI("Normal", go.transform));
            // Normal shows and Active starts off, so an entry appears unselected.
            Set(mate, "m_Active", Off(UI("Active", go.transform)));
            var slider = UI("Health", go.transform, 0, -45, 80, 10);
            var health = slider.AddComponent<GUIHealthSlider>();
            // The slider is added to the same object and given to the health component as its
            // slider.
            Set(health, "m_slider", slider.AddComponent<Slider>());
            Set(mate, "m_Health", health);
            return Asset(go);
        }

        // A battle bar slot: count, then single and double graphics (active frame, inactive frame, icon); a press uses it.
        static GameObject BattleSlot()
        {
            var go = UI("BattleSlot", null, 0, 0, 90, 110);
            go.AddComponent<Image>();
            var slot = go.AddComponent<TestInventoryBattleItem>();
            go.AddComponent<Button>().onClick.AddListener(slot.InitItem);
            // The count label sits at the lower right, offset (30, -40).
            Label("Count", go.transform, "", 30, -40, 30, 30);
            // Single and Double each get an inactive active frame, a frame and an icon, bound to
            // m_SingleGraphics and m_DoubleGraphics; both groups start visible.
            foreach (var n in new[] { "Single", "Double" })
            {
                var g = UI(n, go.transform, 0, 0, 90, 110);
                Off(Img("ActiveFrame", g.transform, 0, 0, 90, 110).gameObject);
                Img("Frame", g.transform, 0, 0, 90, 110);
                Img("Icon", g.transform, 0, 0, 80, 80);
                Set(slot, "m_" + n + "Graphics", g.transform);
            }
            return Asset(go);
        }
    }
}
