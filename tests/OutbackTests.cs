using System;
using Outback;
using Outback.Core;
using Outback.TestGamePlay;
using OutbackHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static OutbackTests.Scene;

namespace OutbackTests
{
    // The original layer in scene Outback: the wave releases Enemy1 at 1 s and Enemy2 at 4 s; they fly the approach
    // curve to the circle point in front of the player; Enemy1 takes its attack point at about 8.7 s and strikes
    // from 9.5 s on.
    public class OutbackTests
    {
        static float HP(string name) => Get<HealthBase>(name).HP;

        // Damage through critical points slides HP over 0.5 s onto a slider or a radial fill (a hit during another's
        // slide and flash counts in full, and the colours come back); heal is capped; death.
        [Fact]
        public void HealthTakesCriticalPointsSlidesAndDies()
        {
            using var scene = new Scene("Outback");
            scene.Do("wait 10");
            Assert.Equal(Color.white, Get<Image>("PlayerHP/Bar/Fill").color);
            scene.Do("send Player SetDamage 1 BaseBody\nwait 1");
            Assert.Equal(89, HP("Player"), 3);
            Assert.Equal(0.89f, Get<Slider>("PlayerHP/Bar").value, 3);
            Assert.Equal(Color.red, Get<Image>("PlayerHP/Bar/Fill").color);
            scene.Do("send Player Heal 30\nwait 0.26");
            Assert.InRange(HP("Player"), 91, 99);
            scene.Do("wait 0.3");
            Assert.Equal(100, HP("Player"));

            scene.Do("send Enemy1 SetDamage 10 HeadShot\nsend Enemy2 SetDamage 10 MovementBody\nsend Dummy SetDamage 10 Weapon\nwait 0.6");
            Assert.Equal(40, HP("Enemy1"));
            var fill = Get<Image>("Enemy1HP/Fill");
            Assert.Equal(0.5f, fill.fillAmount, 3);
            Assert.Equal(2 / 3f, fill.color.g, 3);
            Assert.Equal(50, HP("Enemy2"));
            Assert.True(On("Enemy2/Effects/SpeedEffect"));
            Assert.False(On("Enemy2/Effects/DamageEffect"));
            Assert.Equal(20, Get<TestMeleeEnemy>("Dummy").Damage);

            scene.Do("send Enemy1 SetDamage 40 CriticalPoint\nwait 0.6");
            Assert.True(On("Enemy1/Explosion"));
            Assert.Null(Get<HealthBase>("Enemy1"));
            Assert.Throws<ArgumentException>(() => Host.Find("Enemy1HP"));
            Assert.Null(Find("Enemy1").transform.parent);
        }

        // The selected enemy becomes the weapon's target; the player, standing a little low, aims (down at the drone
        // just under its muzzle) and fires every 0.5 s until it dies.
        [Fact]
        public void SelectedEnemyIsAimedAtAndShot()
        {
            using var scene = new Scene("Outback");
            scene.Do("wait 9.5\nsend Player Translate 0 -0.4 0\nsend GameInput.Action_SelectEnemy Enemy1 Enemy1 HeadShot\nframes 2");
            var weapon = Get<TestWeapon_Distans>("Player");
            Assert.Same(Get<HealthBase>("Enemy1"), weapon.CurrentTarget);
            Assert.True(On("Enemy1/TargetMark"));
            scene.Do("wait 1.2");
            Assert.Equal(3, Host.Find("ShootPoint").transform.childCount);
            Assert.True((float)Get<Animator>("Player").Parameters["RotateY"] > 0.05f);
            Assert.True((float)Get<Animator>("Player").Parameters["RotateX"] < -0.05f);
            scene.Do("wait 3");
            Assert.True(On("Enemy1/Explosion"));
            Assert.Null(weapon.CurrentTarget);
        }

        // The wave releases its enemies on their delays and announces the last; enemies register; a flyer
        // strikes 0.5 s after the player enters its trigger, then every 2 s; its damage multiplier only rises.
        [Fact]
        public void WaveReleasesEnemiesThatStrikeThePlayer()
        {
            using var scene = new Scene("Outback");
            int announced = 0;
            Action count = () => announced++;
            EnemiesInfo.Action_LastEnemyStarted += count;
            try
            {
                scene.Do("wait 0.9");
                Assert.False(On("Enemy1"));
                scene.Do("wait 0.2");
                Assert.True(On("Enemy1"));
                Assert.Equal(1f, Get<Animator>("Enemy1").Parameters["Speed"]);
                Assert.Contains(Get<EnemyBase>("Enemy1"), EnemiesInfo.Enemies);
                Assert.False(On("Enemy2"));
                Assert.Equal(0, announced);
                scene.Do("wait 3");
                Assert.True(On("Enemy2"));
                Assert.Equal(1, announced);
            }
            finally
            {
                EnemiesInfo.Action_LastEnemyStarted -= count;
            }
            scene.Do("wait 5.2");
            Assert.Equal(100, HP("Player"));
            scene.Do("wait 1.1");
            Assert.Equal(90, HP("Player"));
            scene.Do("send Enemy1 SetDamageMultiplayer 2\nsend Enemy1 SetDamageMultiplayer 1.5\nsend Enemy1 SetDamageMultiplayer 0\nwait 1");
            Assert.Equal(90, HP("Player"));
            scene.Do("wait 0.9");
            Assert.Equal(70, HP("Player"));
        }

        // A flyer stops striking when the player leaves its trigger.
        [Fact]
        public void StrikesStopWhenThePlayerLeaves()
        {
            using var scene = new Scene("Outback");
            scene.Do("wait 10.5");
            Assert.Equal(90, HP("Player"));
            scene.Do("send Player Translate 0 0 -30\nwait 6");
            Assert.Equal(90, HP("Player"));
        }

        // A mover follows its curve; at the circle point it gets the circle and the player as target; the attack
        // point takes one mover and is freed when it dies.
        [Fact]
        public void MoversFollowCurvesAndTakeTheAttackPoint()
        {
            using var scene = new Scene("Outback");
            var enemy1 = Find("Enemy1").transform;
            var helper = Host.Find("Helper0").transform;
            scene.Do("wait 3");
            Assert.Equal(0, enemy1.position.x, 1);
            Assert.InRange(enemy1.position.z, 15, 25);
            Assert.Null(Get<EnemyBase>("Enemy1").Target);
            scene.Do("wait 3");
            Assert.Same(Get<HealthBase>("Player"), Get<EnemyBase>("Enemy1").Target);
            Assert.InRange(Vector3.Distance(enemy1.position, Host.Find("CirclePoint").transform.position), 2, 3.5f);
            scene.Do("wait 3.5");
            Assert.Same(helper, enemy1.parent);
            scene.Do("wait 7");
            Assert.Equal(1, helper.childCount);
            Assert.Equal(0, Vector3.Distance(enemy1.position, helper.position + Vector3.up), 1);
            Assert.Null(Find("Enemy2").transform.parent);
            scene.Do("send Enemy1 SetDamage 100 BaseBody\nwait 0.6");
            Assert.Equal(0, helper.childCount);
            scene.Do("wait 8");
            Assert.Same(helper, Find("Enemy2").transform.parent);
        }

        // Sniper mode slows the game and shows the target's critical points; a button aims the player at that
        // zone and resumes (its camera behind the target); GUI sliders mirror their action; Escape pauses through the menu;
        // defeat with no player.
        [Fact]
        public void SniperModeMenuAndSliders()
        {
            using var scene = new Scene("Outback");
            scene.Do("wait 9.5\nsend GameInput.Action_SelectEnemySniperMode Enemy1 Enemy1\nframes 2");
            Assert.Equal(0.1f, Time.timeScale, 3);
            var behind = Find("Enemy1").transform.position - Camera.main.transform.forward * 3;
            Assert.Equal(0, Vector3.Distance(behind, Host.Find("SniperCamera").transform.position), 1);
            Assert.Equal("Drone", Get<Text>("SniperUI/TargetName").text);
            Assert.Equal("Head", Get<Text>("Zone1/TargetName").text);
            Assert.Equal("89%", Get<Text>("Zone1/TargetChance").text);
            Assert.Equal("x2", Get<Text>("Zone1/DamageMultiplayerText").text);
            Assert.True(On("Zone2/SpeedEffect"));
            Assert.False(On("Zone1/SpeedEffect"));
            Assert.True(On("Zone3/DizzyEffect"));
            Assert.Equal(0.5f, Get<Image>("TargetHP").fillAmount, 3);
            scene.Do("press Zone1\nframes 5");
            Assert.True(On("Zone1/ActiveFrame"));
            scene.Do("frames 15");
            Assert.False(On("SniperUI"));
            Assert.Equal(1, Time.timeScale);
            Assert.Same(Get<HealthBase>("Enemy1"), Get<TestWeapon_Distans>("Player").CurrentTarget);
            scene.Do("wait 3");
            Assert.True(On("Enemy1/Explosion"));

            scene.Do("send GameUIManager.Action_GUI playerHealth 0 0.5\nsend GameUIManager.Action_GUI weaponMagazine 0 3\nsend GameUIManager.Action_GUI playerHealth 1 0.2");
            Assert.Equal(0.5f, Get<Slider>("HealthBar").value);
            Assert.Equal("3", Get<Text>("Ammo").text);

            scene.Do("send GameInput.Action_EscapeGame");
            Assert.Equal(0, Time.timeScale);
            Assert.True(On("PausePanel"));
            scene.Do("press Resume");
            Assert.Equal(1, Time.timeScale);
            Assert.False(On("PausePanel"));

            scene.Do("wait 30");
            Assert.Null(Get<PlayerCharacterBase>("Player"));
            Assert.True(On("DefeatPanel"));
            Assert.Equal(0, Time.timeScale);
            Assert.Contains("scene: Loading", scene.Do("press Canvas/GameMenu/DefeatPanel/MainMenu\nframes 1"));
            Assert.Equal(-1, OutbackLevelsManager.CurrentLevel);
        }

        // The slow-motion meter drains while sniper mode waits; when it runs out, time resumes and the overlay closes.
        [Fact]
        public void SniperModeEndsWhenTheMeterRunsOut()
        {
            using var scene = new Scene("Outback");
            scene.Do("wait 1.2\nsend GameInput.Action_SelectEnemySniperMode Enemy1 Enemy1\nframes 2");
            Assert.Equal(0.1f, Time.timeScale, 3);
            Assert.True(On("SniperUI"));
            scene.Do("frames 20");
            Assert.Equal(1, Time.timeScale);
            Assert.False(On("SniperUI"));
        }
    }
}
