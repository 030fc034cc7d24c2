/*
 * Builds the single-layer test scene by creating objects and components and wiring them to each
 * other, either through Set with a field name or through public fields. Later parts use references
 * made earlier. The player's health goes to the circle's control point, and its weapon goes to
 * sniper mode. The approach curve goes to both enemies' spline movers, and the Pause component
 * goes to sniper mode. For that reason the player, the routes and the manager are built before the
 * enemies, the wave and sniper mode. OutbackEnemy builds one enemy and is called once for each
 * wave member.
 */
using System.Collections.Generic;
using Outback;
using Outback.Core;
using Outback.GUI;
using Outback.Movement;
using Outback.TestGamePlay;
using Outback.TimeManagment;
using UnityEngine;
using UnityEngine.UI;

namespace OutbackHost
{
    public static partial class Scenes
    {
        // The original layer on its own: a player with a weapon, a wave of two flying enemies that fly a curve to a
        // circle point in front of the player, take its attack point and strike, sniper mode, the game menu and GUI sliders.
        static void Outback()
        {
            // A 30-degree pitch from (0, 8, -8) looks down and forward along +z, the side the
            // enemies come from (they start at z = 30).
            MainCamera(0, 8, -8).transform.rotation = Quaternion.Euler(30, 0, 0);
            var ui = Canvas();

            // The player: health with a slider, the character that aims, a sniper rifle.
            var player = Obj("Player");
            player.AddComponent<Animator>().TurnRates["Steer"] = SteerRate;
            // Lifts the sphere's centre 1 unit above the player object's origin.
            player.AddComponent<SphereCollider>().center = new Vector3(0, 1, 0);
            // Local offset on the player: 1.5 up and 0.5 forward. Its transform is later passed to
            // the weapon as m_ShootPoint.
            var shootPoint = Obj("ShootPoint", player.transform, 0, 1.5f, 0.5f);
            var playerDeath = Obj("PlayerDeath", player.transform);
            // The death effect starts inactive and is passed to the player's health as
            // m_ObjectDieEffect.
            playerDeath.SetActive(false);
            // The HP slider sits at the top left (-450, 320). The Pause gap bar sits just under it
            // at y = 280, and the two action sliders take the same heights on the right at x =
            // 450.
            var hpSlider = UI("PlayerHP", ui, -450, 320, 300, 30).AddComponent<GUIHealthSlider>();
            var bar = UI("Bar", hpSlider.transform, 0, 0, 300, 30).AddComponent<Slider>();
            // The slider, its background and its red fill are passed under separate field names;
            // an enemy's GUIHealthSlider gets only an m_HpFill image instead.
            Set(hpSlider, "m_slider", bar);
            Set(hpSlider, "m_background", UI("Background", bar.transform).AddComponent<Image>());
            var fill = UI("Fill", bar.transform).AddComponent<Image>();
            fill.color = Color.red;
            Set(hpSlider, "m_fill", fill);
            var playerHealth = player.AddComponent<TestPlayerHealth>();
            Set(playerHealth, "m_MaxHealth", 100f);
            Set(playerHealth, "m_ObjectDieEffect", playerDeath);
            // m_healthSlider is a public field, so it is assigned directly; the other health
            // settings go through Set.
            playerHealth.m_healthSlider = hpSlider;
            player.AddComponent<PlayerCharacterBase>();
            var weapon = player.AddComponent<TestWeapon_Distans>();
            var shot = Prefab("Shot");
            shot.AddComponent<AudioSource>();
            Set(weapon, "m_Type", WeaponType.sniper);
            Set(weapon, "m_Range", 30f);
            Set(weapon, "m_Accuracy", 50f);
            Set(weapon, "m_Rate", 0.5f);
            Set(weapon, "m_Damage", 10f);
            Set(weapon, "m_ShootPoint", shootPoint.transform);
            Set(weapon, "m_Effect", shot);
            Set(weapon, "m_Sound", Clip("Shot", 0.5f));
            Set(weapon, "m_ReloadSound", Clip("Reload"));

            // A training dummy of the melee kind: a hit on its arm doubles its strike.
            var dummy = Obj("Dummy", null, -3, 0, 14);
            var dummyHealth = dummy.AddComponent<TestHealthBase>();
            Set(dummyHealth, "m_MaxHealth", 1000f);
            dummyHealth.Init(new[] { new SniperCriticalPointEditor(SniperTarget.Weapon, "Arm", 1, 1, 0, 2, 0) });
            Set(dummy.AddComponent<TestMeleeEnemy>(), "m_Damage", 10f);

            // The routes: a curve from the enemies' start to the circle point, the circle and its attack point.
            var approach = Obj("Approach").AddComponent<BezierCurve>();
            // Four control points make one cubic segment. Spaced evenly on the z axis (30, 22, 14,
            // 6), they give a straight run from the enemies' start at z = 30 to z = 6, near the
            // circle point at (2, 0, 7).
            Set(approach, "points", new[] { new Vector3(0, 0, 30), new Vector3(0, 0, 22), new Vector3(0, 0, 14), new Vector3(0, 0, 6) });
            // Both curves here keep modes at (points − 1) / 3 + 1 entries: four points give 2, and
            // the circle's thirteen give 5.
            Set(approach, "modes", new BezierControlPointMode[2]);
            var circlePoint = Obj("CirclePoint", null, 2, 0, 7);
            // Unity's trigger events need a Rigidbody on one of the two colliders and the enemies
            // carry none, so this kinematic one lets the sphere report them without physics moving
            // the point.
            circlePoint.AddComponent<Rigidbody>().isKinematic = true;
            var sphere = circlePoint.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 1;
            var circle = Obj("Circle", circlePoint.transform).AddComponent<BezierCurve>();
            circle.isCircle = true;
            // 0.5523 is the usual factor for drawing a quarter circle with one cubic Bézier, with
            // control points k along each tangent; for r = 2.5, k ≈ 1.38.
            float r = 2.5f, k = 0.5523f * r;
            // Thirteen points make four quarter arcs of radius r in the XZ plane, starting and
            // ending on (0, 0, r) so the loop closes.
            Set(circle, "points", new[] {
                new Vector3(0, 0, r), new Vector3(k, 0, r), new Vector3(r, 0, k), new Vector3(r, 0, 0),
                new Vector3(r, 0, -k), new Vector3(k, 0, -r), new Vector3(0, 0, -r), new Vector3(-k, 0, -r),
                new Vector3(-r, 0, -k), new Vector3(-r, 0, 0), new Vector3(-r, 0, k), new Vector3(-k, 0, r), new Vector3(0, 0, r) });
            Set(circle, "modes", new BezierControlPointMode[5]);
            var control = circlePoint.AddComponent<ControlPoint_CircleMovement>();
            Set(control, "m_Type", MovementTypes.Flying);
            // The control point follows the player's health and uses the circle as its only route.
            Set(control, "m_CurrentObject", playerHealth);
            Set(control, "m_Routes", new List<BezierCurve> { circle });
            var attack = Obj("AttackPoints", circlePoint.transform).AddComponent<AtackPoints>();
            // One attack point, halfway along the curve (0.5) and not moved toward the centre (0).
            attack.m_Points = new[] { new AtackPoints.AtackPoint { m_PosOnCurve = 0.5f, m_PosToCenter = 0 } };
            // The editor placed the helper on the circle at its point, moved toward the centre.
            var helper = Obj("Helper0", attack.transform);
            // Lerp with t = 0 returns its first argument, the same 0 as m_PosToCenter, so the
            // helper lands exactly on the curve point at 0.5. The call reads the circle's points,
            // so it must come after their Set.
            helper.transform.position = Vector3.Lerp(circle.GetPointOnBezier(0.5f), circlePoint.transform.position, 0);
            attack.m_HelpersObjs = new[] { helper };

            // Both enemies share the one approach curve and start from the same spot at (0, 1,
            // 30).
            var enemies = new[] { OutbackEnemy("Enemy1", approach, ui), OutbackEnemy("Enemy2", approach, ui) };
            var wave = Obj("Wave").AddComponent<testEnemiesWave>();
            wave.Enemies = enemies;
            // Two delays, one for each of the two enemies.
            wave.DelayList = new List<float> { 1, 3 };

            // Slow motion and its meter.
            var manager = Obj("GameManager");
            // Pause is kept in a variable because sniper mode is given it at the end.
            manager.AddComponent<CritCounter>();
            var pause = manager.AddComponent<Pause>();
            Set(pause, "m_GAPBar", UI("GapBar", ui, -450, 280, 300, 20).AddComponent<Image>());

            // GUI sliders mirroring their action's value.
            var healthBar = UI("HealthBar", ui, 450, 320, 300, 30);
            var action = healthBar.AddComponent<GUIActionSlider>();
            Set(action, "m_action", GUIAction.playerHealth);
            Set(action, "m_slider", healthBar.AddComponent<Slider>());
            // action is reused here. The ammo element gets a Text as m_CountText instead of a
            // Slider, and its UI call passes no size.
            action = UI("Ammo", ui, 450, 280).AddComponent<GUIActionSlider>();
            Set(action, "m_action", GUIAction.weaponMagazine);
            Set(action, "m_CountText", action.gameObject.AddComponent<Text>());

            // The game menu: pause, defeat and victory panels.
            var menu = UI("GameMenu", ui, 0, 0, 1280, 720).AddComponent<GameMenu>();
            var pausePanel = UI("PausePanel", menu.transform, 0, 0, 600, 400);
            // The pause panel's visibility is switched by these two lambdas next to the menu's
            // StartGame and StopGame: Resume hides it, and the pause button shows it.
            Button("Resume", pausePanel.transform, () => { menu.StartGame(); pausePanel.SetActive(false); }, 0, 60);
            Button("Restart", pausePanel.transform, menu.RestartLevel);
            Button("MainMenu", pausePanel.transform, menu.LoadMainMenu, 0, -60);
            pausePanel.SetActive(false);
            Set(menu, "m_PauseButton", Button("PauseButton", menu.transform, () => { menu.StopGame(); pausePanel.SetActive(true); }, 580, 320, 80, 60));
            // Unlike the pause panel, the defeat and victory panels are left active here.
            var defeat = UI("DefeatPanel", menu.transform, 0, 0, 600, 400);
            Label("Title", defeat.transform, "Defeat", 0, 120);
            Button("Restart", defeat.transform, menu.RestartLevel);
            Button("MainMenu", defeat.transform, menu.LoadMainMenu, 0, -60);
            Set(menu, "m_DefeatePanel", defeat);
            var victory = UI("VictoryPanel", menu.transform, 0, 0, 600, 400);
            Label("Title", victory.transform, "Victory", 0, 120);
            Button("NextLevel", victory.transform, menu.LoadNextLevel);
            Button("MainMenu", victory.transform, menu.LoadMainMenu, 0, -60);
            Set(menu, "m_VictoryPanel", victory);

            // Sniper mode, with the target's name and the player's weapon.
            var sniperMode = SniperMode<UISniperMode, SniperButton>(ui, pause);
            // transform.Find searches only direct children, so this needs the SniperMode helper to
            // have built a child named SniperUI; Find returns null if it did not.
            Set(sniperMode, "m_TargetName", Label("TargetName", sniperMode.transform.Find("SniperUI"), "", 0, 290));
            Set(sniperMode, "m_WeaponComponent", weapon);
        }

        // A flying enemy on the approach curve, its health with a radial bar, effect icons and three critical points.
        static GameObject OutbackEnemy(string name, BezierCurve route, Transform ui)
        {
            // Starts 1 unit above the approach curve's first point (0, 0, 30), turned 180 degrees
            // to face −z, the way the curve runs.
            var enemy = Obj(name, null, 0, 1, 30);
            enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
            enemy.AddComponent<Animator>();
            var reach = enemy.AddComponent<SphereCollider>();
            reach.isTrigger = true;
            reach.radius = 5;
            var flying = enemy.AddComponent<FlyingEnemy>();
            Set(flying, "m_EnemyName", "Drone");
            Set(flying, "m_Damage", 10f);
            var move = enemy.AddComponent<MoveBySpline>();
            Set(move, "m_Type", MovementTypes.Flying);
            Set(move, "m_CurrentSpline", route);
            // Speed 5 on the shared route, with the Flying movement type the circle's control
            // point also uses.
            Set(move, "m_MovementSpeed", 5f);
            var health = enemy.AddComponent<TestHealthBase>();
            Set(health, "m_MaxHealth", 60f);
            var death = Obj("Explosion", enemy.transform);
            death.SetActive(false);
            Set(health, "m_ObjectDieEffect", death);
            var mark = Obj("TargetMark", enemy.transform);
            mark.SetActive(false);
            Set(health, "m_TargetMark", mark);
            // Each enemy gets its own radial HP image named after it (Enemy1HP, Enemy2HP); both
            // start at (0, 200) on the canvas.
            var hp = UI(name + "HP", ui, 0, 200, 60, 60).AddComponent<GUIHealthSlider>();
            Set(hp, "m_HpFill", UI("Fill", hp.transform, 0, 0, 60, 60).AddComponent<Image>());
            health.m_healthSlider = hp;
            var effects = Obj("Effects", enemy.transform).AddComponent<TestUIEffectPanel>();
            foreach (var icon in new[] { "m_SpeedEffect", "m_DamageEffect", "m_DizzyEffect" })
            {
                // Substring(2) drops the m_ prefix, so the icons are named SpeedEffect,
                // DamageEffect and DizzyEffect. Each starts hidden and is passed under its field
                // name.
                var image = UI(icon.Substring(2), effects.transform).AddComponent<Image>();
                image.gameObject.SetActive(false);
                Set(effects, icon, image);
            }
            Set(health, "m_EffectPanel", effects);
            health.Init(new[] {
                new SniperCriticalPointEditor(SniperTarget.HeadShot, "Head", 2, 0.6f, 0, 0, 0),
                new SniperCriticalPointEditor(SniperTarget.MovementBody, "Wings", 1, 1, 0, 0, 0.5f),
                new SniperCriticalPointEditor(SniperTarget.CriticalPoint, "Core", 1.5f, 0.3f, 0, 2, 0) });
            return enemy;
        }
    }
}
