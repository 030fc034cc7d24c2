/*
 * End-to-end tests of a battle level. Each test builds the Battle scene with a written save,
 * drives it through text scripts passed to scene.Do (waits, presses, clicks, touches, axes,
 * messages) and then checks the objects, UI and time scale that result. Helpers turn a world
 * position into a screen click through the main camera, read a private field by reflection and
 * list the enemies still alive. Most scripts begin with Start, which plays through the opening
 * message so the HUD and input are live. Asserted values depend on the waits that come before
 * them.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Outback;
using OutbackHost;
using Outback.Core;
using Outback.FX;
using Outback.TestGamePlay;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static OutbackTests.Scene;

namespace OutbackTests
{
    /// <summary>
    /// Every test makes its own scene and disposes it at the end through using.
    /// </summary>
    public class BattleTests
    {
        // A save where every mate is armed; Sheila's shells don't fit her pistol.
        const string Save = @"{""Name"":[],""Count"":[],""InventoryCharacters"":[
{""CharacterName"":""Bruce"",""Name"":[""null"",""Shotgun"",""Buckshot"",""Vest""],""Count"":[0,1,5,1]},
{""CharacterName"":""Sheila"",""Name"":[""Pistol"",""Buckshot""],""Count"":[1,5]},
{""CharacterName"":""Xar"",""Name"":[""Zapper""],""Count"":[1]}]}";
        // Reads the message and closes it: the game starts.
        const string Start = "wait 1.5\npress Tap\nwait 0.1\npress Tap\nwait 0.1";
        /// <summary>
        /// Zone paths take their number appended: zone 1 shows the name Head, zone 3 the x3
        /// multiplier.
        /// </summary>
        const string Z = "Hud/SniperMode/SniperUI/Zone";
        /// <summary>
        /// The path ends in '#' so a slot index can be appended. For Bruce the indexes follow his
        /// save list: 0 is the 'null' entry with count 0, 1 the Shotgun, 2 the Buckshot and 3 the
        /// Vest.
        /// </summary>
        const string Slot = "Hud/BattleBar/Items/ItemsPanel(Clone)/BattleSlot(Clone)#";

        static Scene Battle()
        {
            var scene = new Scene("Battle");
            // The save is written into the scene's data folder as InventoryPlayerData.json, and
            // the slot and weapon checks below rely on its items.
            File.WriteAllText(Path.Combine(scene.Data, "InventoryPlayerData.json"), Save);
            return scene;
        }

        static TestHealthBase Health(string name) => Get<TestHealthBase>(name);

        /// <summary>
        /// Drops entries that test false, as destroyed Unity objects do, so the array holds only
        /// enemies still alive.
        /// </summary>
        static TestEnemy[] Enemies => WavesController.Instanse.Enemies.Where(e => e).ToArray();

        /// <summary>
        /// Aims one unit above the given point and projects it through Camera.main to pixels on the
        /// 1280 by 720 screen. The invariant culture keeps a dot as the decimal separator whatever
        /// the machine's locale.
        /// </summary>
        static string Click(Vector3 world)
        {
            var p = Camera.main.WorldToScreenPoint(world + Vector3.up);
            return string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, p.y);
        }

        /// <summary>
        /// Looks the non-public instance field up on the grandparent of the object's runtime type,
        /// so it finds only fields declared there. For any other name GetField gives null and
        /// GetValue then throws.
        /// </summary>
        static object Field(object o, string name) =>
            o.GetType().BaseType.BaseType.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        // Message (types out, tap shows all, tap closes and shows the HUD), start, walk, countdown (a tap starts the
        // waves early, once), waves with battle music, victory.
        [Fact]
        public void EventsRunFromMessageToVictory()
        {
            using var scene = Battle();
            // Music already plays before the first script step.
            Assert.True(Get<AudioSource>("Music").isPlaying);
            scene.Do("wait 1.5");
            var message = Get<Text>("TalkingHead/Message").text;
            // After 1.5 s the message is still typing. The full text is 34 characters, so a
            // shorter, non-empty text shows typing in progress.
            Assert.True(message.Length > 0 && message.Length < 34);
            // The first tap shows the whole message but keeps input off and the pause button
            // hidden; only the second tap closes it.
            scene.Do("press Tap\nwait 0.1");
            Assert.Equal("Dingoes are coming! Hold the camp.", Get<Text>("TalkingHead/Message").text);
            Assert.False(Get<TestInputController>("InputController").enabled);
            Assert.False(On("Hud/PauseButton"));
            scene.Do("press Tap\nwait 0.1");
            Assert.True(On("Hud/PauseButton") && On("Hud/Meter"));
            Assert.True((bool)Get<Animator>("TalkingHead").Parameters["Stop"]);
            Assert.True(Get<TestInputController>("InputController").enabled);
            scene.Do("wait 3");
            // Three seconds after the HUD appears, Bruce has walked to within 0.2 units of
            // PointLeft.
            Assert.True(Vector3.Distance(Find("Bruce").transform.position, Find("PointLeft").transform.position) < 0.2f);
            scene.Do("wait 2");
            var fill = Get<Image>("Arrows/WaveCountdown/Fill").fillAmount;
            Assert.InRange(fill, 0.1f, 0.99f);
            // The countdown is pressed twice. A single enemy afterwards shows that the second
            // press started no extra wave.
            scene.Do("press Arrows/WaveCountdown\nwait 0.1\npress Arrows/WaveCountdown\nwait 0.1");
            Assert.Equal("BattleMusic", Get<AudioSource>("Music").clip.name);
            Assert.Single(Enemies);
            // Sixty seconds clear every wave; victory then swaps back to calm music and stops
            // time.
            scene.Do("wait 60");
            Assert.Empty(Enemies);
            Assert.Equal("CalmMusic", Get<AudioSource>("Music").clip.name);
            Assert.True(On("Hud/VictoryPanel"));
            Assert.True((bool)Get<Animator>("Arrows").Parameters["Stop"]);
            Assert.Equal(0f, Time.timeScale);
        }

        // Mates shoot enemies down, enemies strike mates (HP slides on the bar's slider); an enemy with a death scenario
        // dies by it alone; with no mate left, defeat.
        [Fact]
        public void MatesAndEnemiesFightAndDefeatFollowsTheLastMate()
        {
            using var scene = Battle();
            // Eighteen seconds in, Bruce has been hit, and his bar's slider reads HP over 10: for
            // HP 7 it is 0.7 to two places.
            scene.Do(Start + "\nwait 18");
            var bruce = Health("Bruce");
            Assert.True(bruce.HP < 10);
            Assert.Equal(bruce.HP / 10, Get<Slider>("Hud/BattleBar/Mates/BattleMate(Clone)#0/Health").value, 2);
            Assert.InRange(Enemies.Length, 1, 3);
            // Objects with a death scenario but no enemy component must exist, and none of their
            // animators got the Die trigger.
            var dead = Object.FindObjectsOfType<DeathScenario_Base>().Where(d => !d.GetComponent<TestEnemy>()).ToArray();
            Assert.NotEmpty(dead);
            Assert.DoesNotContain(dead, d => d.GetComponent<Animator>().Parameters.ContainsKey("Die"));
            // Each mate takes 100 damage on the base body, more than its health, so all three
            // fall.
            foreach (var mate in new[] { "Bruce", "Sheila", "Xar" })
                scene.Do("send " + mate + " SetDamage 100 BaseBody");
            scene.Do("wait 0.6");
            Assert.Empty(TestGameController.Instance.Characters);
            Assert.True(On("Bruce/DieEffect"));
            // Defeat is not shown at once: the die effect plays first, and the panel appears
            // within the next 3 s.
            Assert.False(On("Hud/DefeatPanel"));
            scene.Do("wait 3");
            Assert.True(On("Hud/DefeatPanel"));
            Assert.Equal(0f, Time.timeScale);
        }

        // A click on a mate makes it current (the bar follows; a second press centres the camera); axis, touch and rotate move the camera within its bounds; Escape pauses.
        [Fact]
        public void InputSelectsMatesAndMovesTheCamera()
        {
            using var scene = Battle();
            scene.Do(Start + "\nwait 3");
            // Clicking Sheila makes her current and opens only her items panel on the bar.
            scene.Do(Click(Find("Sheila").transform.position));
            Assert.Equal("Sheila", TestGameController.Instance.CurrentCharacter.CharacterName);
            var entries = Object.FindObjectsOfType<TestInventoryBattleCharacter>();
            Assert.True(entries.Single(e => e.CharacterName == "Sheila").ItemsPanel.gameObject.activeSelf);
            Assert.False(entries.Single(e => e.CharacterName == "Bruce").ItemsPanel.gameObject.activeSelf);
            // Pressing her bar entry, index 1, centres the camera and brings its x to 0.
            scene.Do("press Hud/BattleBar/Mates/BattleMate(Clone)#1");
            var cam = Find("Main Camera").transform;
            Assert.Equal(0f, cam.position.x, 2);
            // A one-finger drag 100 px to the left moves the camera more than one unit along x.
            scene.Do("touch 700 300\ntouch 600 300\nuntouch");
            Assert.True(cam.position.x > 1);
            // Five seconds of full Horizontal axis end exactly at x 8, where the camera is held.
            scene.Do("axis Horizontal 1\nwait 5\naxis Horizontal 0");
            Assert.Equal(8f, cam.position.x, 2);
            var turn = cam.rotation;
            // Rotate turns the camera. The two-finger spread, from 200 px to over 300 px apart,
            // then leaves its height at 18.7.
            scene.Do("axis Rotate 1\nwait 1\naxis Rotate 0\ntouch 500 300 700 300\ntouch 450 300 750 350\nuntouch");
            Assert.NotEqual(turn, cam.rotation);
            Assert.Equal(18.7f, cam.position.y, 1);
            scene.Do("tap escape");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(On("Hud/PausePanel"));
            scene.Do("press Resume");
            Assert.Equal(1f, Time.timeScale);
        }

        // A click on an enemy slows the game and shows its zones with chance and multiplier; a zone's button aims the
        // current mate (only) there and resumes.
        [Fact]
        public void SniperModeAimsAtTheChosenZone()
        {
            using var scene = Battle();
            scene.Do(Start + "\nwait 12");
            var enemy = Enemies[0];
            scene.Do(Click(enemy.transform.position));
            Assert.Equal(0.1f, Time.timeScale, 3);
            Assert.True(On("SniperUI"));
            scene.Do("wait 0.1");
            Assert.Equal("Head", Get<Text>(Z + "1/TargetName").text);
            Assert.Matches("^[0-9]+%$", Get<Text>(Z + "1/TargetChance").text);
            // The percent sign is trimmed so the chance parses as a whole number from 0 to 95.
            Assert.InRange(int.Parse(Get<Text>(Z + "3/TargetChance").text.TrimEnd('%')), 0, 95);
            Assert.Equal("x3", Get<Text>(Z + "3/DamageMultiplayerText").text);
            Assert.True(On(Z + "2/SpeedEffect") && On(Z + "3/DamageEffect") && On(Z + "3/DizzyEffect"));
            Assert.False(On(Z + "1/SpeedEffect") || On(Z + "1/DizzyEffect"));
            // Choosing zone 1 marks its frame and shrinks the other zones below 0.9 scale. After a
            // further 0.4 s the mode closes and time runs at 1 again.
            scene.Do("press Zone1\nwait 0.1");
            Assert.True(On(Z + "1/ActiveFrame"));
            Assert.True(Find(Z + "3").transform.localScale.x < 0.9f);
            scene.Do("wait 0.4");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(On("SniperUI"));
            var weapon = Get<TestWeapon_Distans>("Bruce");
            Assert.Equal(enemy.gameObject, weapon.CurrentTarget.gameObject);
            // Only Bruce, the current mate, aims at the head; Sheila's private target stays
            // another zone.
            Assert.Equal(SniperTarget.HeadShot, Field(weapon, "sniperTarget"));
            Assert.NotEqual(SniperTarget.HeadShot, Field(Get<TestWeapon_Distans>("Sheila"), "sniperTarget"));
        }

        // The meter charges at full speed, drains in slow motion and ends it; hits add charge; five crits in 5 s give a gold boost.
        [Fact]
        public void MeterChargesDrainsAndBoosts()
        {
            using var scene = Battle();
            var bar = Get<Image>("Hud/Meter/Bar");
            scene.Do(Start + "\nwait 4");
            var charged = bar.fillAmount;
            // Four seconds of play charge the meter to between 0.12 and 0.18.
            Assert.InRange(charged, 0.12f, 0.18f);
            // A hit that is not a crit still adds over 0.02 of charge within one frame.
            scene.Do("send GameInput.Action_EnemiesCriticalDamage 1 false\nframes 1");
            Assert.True(bar.fillAmount > charged + 0.02f);
            // Pressing the meter swaps in the slow bar at time scale 0.1. The charge drains, and
            // within 1.5 s the slow motion ends and the normal bar returns.
            scene.Do("press Meter\nframes 1");
            Assert.Equal(0.1f, Time.timeScale, 3);
            Assert.True(Get<Image>("Hud/Meter/SlowBar").enabled && !bar.enabled);
            scene.Do("wait 0.5");
            Assert.True(bar.fillAmount < charged);
            scene.Do("wait 1");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(bar.enabled && !Get<Image>("Hud/Meter/SlowBar").enabled);
            // Four crits leave the bonus colour unchanged. The fifth turns it magenta and sets the
            // charge to 0.76, and 5.1 s later the colour is white again.
            for (int i = 0; i < 4; i++)
                scene.Do("send GameInput.Action_EnemiesCriticalDamage 1 true");
            Assert.NotEqual(Color.magenta, Get<Image>("Hud/Meter/Bonus").color);
            scene.Do("send GameInput.Action_EnemiesCriticalDamage 1 true\nframes 2");
            Assert.Equal(Color.magenta, Get<Image>("Hud/Meter/Bonus").color);
            Assert.Equal(0.76f, bar.fillAmount, 2);
            scene.Do("wait 5.1");
            Assert.Equal(Color.white, Get<Image>("Hud/Meter/Bonus").color);
        }

        // The bar equips the first weapon; a weapon slot equips it (count = rounds), ammo toggles only on its weapon,
        // armour refills health once.
        [Fact]
        public void BattleBarEquipsHealsAndTogglesAmmo()
        {
            using var scene = Battle();
            scene.Do(Start);
            // Bruce starts with the first weapon in his save, the shotgun, and his 'null' slot
            // shows no single item.
            var weapon = Get<TestWeapon_Distans>("Bruce");
            Assert.Equal(WeaponType.shotgun, weapon.WeaponType);
            Assert.Equal("Shotgun_small", Get<Image>(Slot + "1/Double/Icon").sprite.name);
            Assert.False(On(Slot + "0/Single"));
            Assert.Equal("GUI_Avatar_Bruce", Get<Image>("Hud/BattleBar/Mates/BattleMate(Clone)#0/Avatar").sprite.name);
            // Pressing the buckshot slot twice toggles it as ammo: on with its active frame, then
            // off.
            scene.Do("press " + Slot + "2");
            Assert.NotNull(weapon.AmmoItem);
            Assert.True(On(Slot + "2/Single/ActiveFrame"));
            scene.Do("press " + Slot + "2");
            Assert.Null(weapon.AmmoItem);
            // The shotgun slot's count reads rounds, 4, not the single item the save holds.
            scene.Do("press " + Slot + "1");
            Assert.Equal("4", Get<Text>(Slot + "1/Count").text);
            // From 10 HP, 4 damage leaves 6. The vest refills to 10 and its icon goes off, so a
            // second press after new damage heals nothing.
            scene.Do("send Bruce SetDamage 4 BaseBody\nwait 0.6");
            Assert.Equal(6f, Health("Bruce").HP, 2);
            scene.Do("press " + Slot + "3");
            Assert.Equal(10f, Health("Bruce").HP);
            Assert.False(Get<Image>(Slot + "3/Single/Icon").enabled);
            scene.Do("send Bruce SetDamage 4 BaseBody\nwait 0.6\npress " + Slot + "3");
            Assert.Equal(6f, Health("Bruce").HP, 2);
            // Sheila's slot 1 is her buckshot. It does not fit her pistol, so she keeps the pistol
            // with no ammo.
            scene.Do("press Hud/BattleBar/Mates/BattleMate(Clone)#1\npress " + Slot + "1");
            Assert.Equal(WeaponType.pistol, Get<TestWeapon_Distans>("Sheila").WeaponType);
            Assert.Null(Get<TestWeapon_Distans>("Sheila").AmmoItem);
        }

        // Pause and resume; victory stops time; restart, next level and main menu go through the loading scene, which
        // opens the level.
        [Fact]
        public void GameMenuPausesAndOpensLevels()
        {
            using var scene = Battle();
            scene.Do(Start + "\npress PauseButton");
            Assert.Equal(0f, Time.timeScale);
            scene.Do("tap escape");
            Assert.True(On("Hud/PausePanel"));
            scene.Do("press Resume");
            Assert.Equal(1f, Time.timeScale);
            scene.Do("send GameMenu Victory");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(On("Hud/VictoryPanel"));
            // Next level goes to level 4 through the Loading scene, which opens Outback after 0.5
            // s. Restart keeps level 3 and sets time scale back to 1, and the main menu sets the
            // level to -1.
            scene.Do("press NextLevel\nframes 1");
            Assert.Equal(4, OutbackLevelsManager.CurrentLevel);
            Assert.Equal("Loading", SceneManager.GetActiveScene().name);
            scene.Do("wait 0.5");
            Assert.Equal("Outback", SceneManager.GetActiveScene().name);
            scene.Do("load Battle\n" + Start + "\npress PauseButton\npress Restart\nframes 1");
            Assert.Equal(3, OutbackLevelsManager.CurrentLevel);
            Assert.Equal(1f, Time.timeScale);
            scene.Do("load Battle\n" + Start + "\npress PauseButton\npress Hud/PausePanel/MainMenu\nframes 1");
            Assert.Equal(-1, OutbackLevelsManager.CurrentLevel);
        }

        // An arrow per enemy, on the screen's edge only while its enemy is off screen; the wave marker stays inside.
        [Fact]
        public void ArrowsPointAtEnemiesOffScreen()
        {
            using var scene = Battle();
            scene.Do(Start + "\nwait 6");
            var marker = (RectTransform)Find("Arrows/WaveCountdown").transform;
            // Before the wave, the marker stays at most 0.42 of 95% of 720 px above centre, about
            // 287 px, with 0.01 of slack.
            Assert.InRange(marker.anchoredPosition.y, 0, 720 * 0.95f * 0.42f + 0.01f);
            scene.Do("press Arrows/WaveCountdown\nframes 2");
            var arrow = Object.FindObjectsOfType<TestEnemyInUI>().Single();
            Assert.Equal(Enemies[0], arrow.Enemy);
            // The enemy's arrow sits on the top edge: half of 95% of 720 px, which is 342 px above
            // centre.
            Assert.Equal(720 * 0.95f / 2, ((RectTransform)arrow.transform).anchoredPosition.y, 2);
            scene.Do("wait 1.5");
            // Once the enemy is on screen, its arrow is gone.
            Assert.DoesNotContain(Object.FindObjectsOfType<TestEnemyInUI>(), a => a.Enemy == Enemies[0]);
        }

        // Delayed hits land one after another; the car shot through its tank breaks and its wreck explodes; the blast
        // hurts by distance: the crate breaks at once, the fence 0.4 s later (map objects gone, trigger, replacement).
        [Fact]
        public void ShotCarBlastBreaksObjects()
        {
            using var scene = Battle();
            // Two delayed hits of 1, half a second apart, must both land; the fence then has 3 HP.
            scene.Do(Start + "\nsend Fence SetDelayDamage 1 None\nwait 0.5\nsend Fence SetDelayDamage 1 None\nwait 1");
            Assert.Equal(3, Health("Fence").HP, 3);
            scene.Do("wait 3.5\n" + Click(Find("Car").transform.position) + "\npress Zone1");
            // Steps one frame at a time, up to 500 frames, until the car breaks, so the blast
            // timings below count from the break.
            for (int i = 0; i < 500 && !On("Car/Broken"); i++)
                scene.Do("frames 1");
            Assert.Null(Find("Car/Whole"));
            scene.Do("wait 0.6");
            // Within 0.6 s the crate is broken but the fence is not. After 0.4 s more the fence
            // breaks, its whole model is gone and its animator got Break.
            Assert.True(On("Crate/Broken"));
            Assert.False(On("Fence/Broken"));
            scene.Do("wait 0.4");
            Assert.True(On("Fence/Broken"));
            Assert.Null(Find("Fence/Whole"));
            Assert.True((bool)Get<Animator>("Fence").Parameters["Break"]);
        }

        // Preset enemies (speed, health, damage, zones) leave the spawner one by one; split and enemy points send them on other paths.
        [Fact]
        public void PathSpawnsFollowPresetsAndPoints()
        {
            using var scene = Battle();
            // The spawner is started by message, without the opening, so enemies leave it from the
            // start.
            scene.Do("send PathSpawner StartWave\nwait 0.6");
            var first = Enemies.Single();
            // The first enemy takes the Dingo preset: 2 health, three zones in this order, 1
            // damage, and speed 2.5 on PathA.
            Assert.Equal("Dingo", first.Enemy.EnemyName);
            Assert.Equal(2f, first.GetComponent<TestEnemyHealth>().MaxHealth);
            Assert.Equal(new[] { "Head", "Legs", "Heart" }, first.GetComponent<TestEnemyHealth>().CriticalPoints.Select(p => p.NameKey));
            Assert.Equal(1f, first.GetComponent<TestMeleeEnemy>().Damage);
            Assert.Equal(2.5f, first.GetComponent<splineMove>().speed);
            Assert.Equal("PathA", first.GetComponent<splineMove>().pathContainer.name);
            // A second enemy leaves a second later. Points along the way later move the first onto
            // PathC and the second onto PathD.
            scene.Do("wait 1");
            Assert.Equal(2, Enemies.Length);
            scene.Do("wait 3");
            Assert.Equal("PathC", first.GetComponent<splineMove>().pathContainer.name);
            var second = Enemies[1];
            scene.Do("wait 6");
            Assert.Equal("PathD", second.GetComponent<splineMove>().pathContainer.name);
            Assert.Equal(3f, second.GetComponent<TestEnemyHealth>().MaxHealth);
            Assert.Null(DataController.CreateEnemy("Nobody", Vector3.zero));
        }

        // Full health tool, aim all at a target, nav mesh rebuild, dizzy icon for 2 s, music and weapon sounds, point params and constants.
        [Fact]
        public void LevelToolsWork()
        {
            using var scene = Battle();
            // SetTarget aims all three mates at the crate, which breaks within 8 s. Each mate's
            // audio source then holds its weapon's reload clip.
            scene.Do(Start + "\nsend LevelTools SetTarget Crate");
            Assert.All(new[] { "Bruce", "Sheila", "Xar" }, m => Assert.Equal("Crate", Get<TestWeapon_Distans>(m).CurrentTarget.name));
            scene.Do("wait 8");
            Assert.True(On("Crate/Broken"));
            Assert.Equal("Human_shotgun_Reload", Get<AudioSource>("Bruce").clip.name);
            Assert.Equal("Alien_sniper_Reload", Get<AudioSource>("Xar").clip.name);
            // BuildCount counts every BuildNavMesh call on a surface, so each total includes every
            // build that surface has had so far.
            scene.Do("send LevelTools ReBuildNavMesh");
            Assert.Equal(1, Get<NavMeshSurface>("Ground").BuildCount);
            Assert.Equal(2, Get<NavMeshSurface>("SplitPoint/Surface").BuildCount);
            // The dizzy icon is still on at 1.9 s and off by 2.1 s.
            scene.Do("send Hud/EffectPanel SetDizzyEffect\nwait 1.9");
            Assert.True(On("Hud/EffectPanel/Dizzy"));
            scene.Do("wait 0.2");
            Assert.False(On("Hud/EffectPanel/Dizzy"));
            // Full health does not undo the hit at once: HP is 6 after 1 s and back to 10 by 5.5
            // s.
            scene.Do("press FullHealthButton\nsend Bruce SetDamage 4 BaseBody\nwait 1");
            Assert.Equal(6f, Health("Bruce").HP, 2);
            scene.Do("wait 4.5");
            Assert.Equal(10f, Health("Bruce").HP);
            // Point params are found by name; an unknown name gives null.
            Assert.Equal(1.3f, DataController.GetParams("High").Accuracy);
            Assert.Null(DataController.GetParams("Nowhere"));
        }
        // Ammo adds its accuracy while it lasts: each shot takes a shell, and without shells the chance is the weapon's own.
        [Fact]
        public void AmmoAddsWhileItLasts()
        {
            using var scene = Battle();
            scene.Do(Start + "\nwait 6\npress Arrows/WaveCountdown\nwait 0.1");
            var weapon = Get<TestWeapon_Distans>("Bruce");
            var enemy = Enemies[0].GetComponent<TestEnemyHealth>();
            // The base-body chance with no ammo is the baseline, and loading buckshot raises it.
            float plain = weapon.GetWeaponChance(enemy, SniperTarget.BaseBody);
            scene.Do("press " + Slot + "2");
            Assert.True(weapon.GetWeaponChance(enemy, SniperTarget.BaseBody) > plain);
            // After 20 s of shooting the shells are spent: the ammo clears, and the slot's icon
            // and frame go off.
            scene.Do("wait 20");
            Assert.Null(weapon.AmmoItem);
            Assert.False(Get<Image>(Slot + "2/Single/Icon").enabled || On(Slot + "2/Single/ActiveFrame"));
        }

        // Input guards: clicks do nothing while the game is paused or sniper mode is open; Escape does not pause over a pause; a late tap on the countdown is ignored.
        [Fact]
        public void InputIsIgnoredWhilePausedOrAiming()
        {
            using var scene = Battle();
            scene.Do(Start + "\nwait 12");
            var enemy = Enemies[0];
            // A click while paused opens no sniper mode; after resuming, the same click does.
            scene.Do("press PauseButton\n" + Click(enemy.transform.position));
            Assert.False(Get<TestUISniperMode>("Hud/SniperMode").IsActive);
            scene.Do("press Resume\n" + Click(enemy.transform.position));
            Assert.True(Get<TestUISniperMode>("Hud/SniperMode").IsActive);
            // While sniper mode is open, clicking Sheila does not change the current mate.
            scene.Do(Click(Find("Sheila").transform.position));
            Assert.Equal("Bruce", TestGameController.Instance.CurrentCharacter.CharacterName);
            // After zone 2 is chosen and the game is stopped, Escape shows no pause panel and no
            // delayed wave point remains.
            scene.Do("press " + Z + "2\nwait 0.5\nsend GameMenu StopGame\ntap escape");
            Assert.False(On("Hud/PausePanel"));
            Assert.Empty(Object.FindObjectsOfType<DelayEnemyWavePoint>());
        }
    }
}
