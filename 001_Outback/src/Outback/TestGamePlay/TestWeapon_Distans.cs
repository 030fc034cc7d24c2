/*
 * A ranged weapon for test gameplay that finds enemies, shoots them and reloads. Start launches
 * coroutines that run for the object's lifetime: one searches for targets, one runs timed reloads,
 * and one lowers accuracy while the character moves. Attack spends a magazine round and, when
 * present, an ammo item. When the magazine is empty, Attack sets status to reload; reloadRoutine
 * picks that up, refills the magazine and sets status back to ready. InitWeapon copies stats from
 * an inventory item and swaps animator states and visible models. It uses the animator fetched in
 * Start, so Start must run before a weapon item is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Outback.Core;
using Outback.GUI;
using Outback.Weapon;
using Outback.Inventory;

namespace Outback.TestGamePlay
{
    public class TestWeapon_Distans : TestWeaponBase
    {
        private Animator animator;
        private GameObject targetObj;
        /// <summary>
        /// Unpenalized accuracy. checkMoveRoutine rewrites m_Accuracy from this every frame, so a
        /// change to m_Accuracy that skips this field is lost.
        /// </summary>
        private float baseAccuracy;
        /// <summary>
        /// Magazine capacity. bulletsCount is the live round count, which each reload refills to
        /// this value.
        /// </summary>
        [SerializeField] private int m_BulletsInMagazine = 5;
        [SerializeField] private float m_ReloadTime = 2.0f;
        [SerializeField] private Transform m_RiffleShootPoint;
        [SerializeField] private Transform m_ShotgutShootPoint;
        [SerializeField] private Transform m_PistolShootPoint;
        [SerializeField] private GameObject m_Riffle;
        [SerializeField] private GameObject m_Shotgun;
        [SerializeField] private GameObject m_Pistol;

        private int bulletsCount;
        private GetWeaponSound getSound;
        private TestInventoryBattleItem ammoItem;
        private TestInventoryBattleItem weaponItem;
        /// <summary>
        /// Full-path state hashes. InitWeapon plays the movement state on layer 0 and the empty
        /// state on layer 1.
        /// </summary>
        private int pistolBaseState = Animator.StringToHash("Base_Pistol.Movement");
        private int riffleBaseState = Animator.StringToHash("Base_Riffle.Movement");
        private int pistolBattleState = Animator.StringToHash("Base_Pistol.Empty");
        private int riffleBattleState = Animator.StringToHash("Base_Riffle.Empty");

        public TestInventoryBattleItem AmmoItem
        {
            get
            {
                // An exhausted ammo item reads as absent, so shots and hit chances fall back to
                // the weapon's own stats. The field itself stays set.
                if (ammoItem && ammoItem.Count == 0)
                    return null;
                return ammoItem;
            }
            set
            {
                // Only clearing deactivates the old item; assigning a new item over an old one
                // leaves the old one active.
                if (value == null && ammoItem != null)
                    ammoItem.ActiveItem(false);
                ammoItem = value;
            }
        }
        public TestInventoryBattleItem WeaponItem
        {
            get { return weaponItem; }
            set
            {
                // Reselecting the equipped item requests a reload instead of reinitializing the
                // weapon.
                if (value == weaponItem)
                {
                    ReloadWeapon();
                    return;
                }
                // Switching weapons deactivates and drops the current ammo item first. The value
                // must be non-null, because its Item is read.
                AmmoItem = null;
                weaponItem = value;
                InitWeapon(weaponItem.Item);
            }
        }

        void Start()
        {
            getSound = GetComponent<GetWeaponSound>();
            animator = GetComponent<Animator>();
            StartCoroutine(shootRateRoutine());
            StartCoroutine(targetingRoutine());
            StartCoroutine(reloadRoutine());
            // This is set before checkMoveRoutine starts, because that routine computes m_Accuracy
            // from it on its very first step.
            baseAccuracy = m_Accuracy;
            StartCoroutine(checkMoveRoutine());
            bulletsCount = m_BulletsInMagazine;
            var characterController = GetComponent<PlayerCharacterBase>();
            if (characterController)
                characterController.StartTargeting(m_ShootPoint, this);
        }

        public override void InitWeapon(InventoryItem item)
        {
            // Every combat stat is replaced and the magazine refilled, so no rounds carry over
            // from the previous weapon. Resetting baseAccuracy makes the movement penalty apply to
            // the new value.
            WeaponType = item.WeaponType;
            m_Range = item.Radius;
            m_Accuracy = item.Accuracy;
            baseAccuracy = m_Accuracy;
            m_Rate = item.ShootTime;
            m_Damage = item.Damage;
            m_BulletsInMagazine = item.MagazineSize;
            bulletsCount = m_BulletsInMagazine;
            m_ReloadTime = item.ReloadTime;
            if (item.WeaponType == WeaponType.pistol)
            {
                animator.Play(pistolBaseState, 0);
                animator.Play(pistolBattleState, 1);
            }
            else
            {
                animator.Play(riffleBaseState, 0);
                animator.Play(riffleBattleState, 1);
            }
            // m_Pistol must be assigned, while the other two models are optional. Sniper shows the
            // rifle model, and claws shows none of the three.
            m_Pistol.SetActive(item.WeaponType == WeaponType.pistol);
            if (m_Shotgun)
                m_Shotgun.SetActive(item.WeaponType == WeaponType.shotgun);
            if (m_Riffle)
                m_Riffle.SetActive(item.WeaponType == WeaponType.sniper);
        }

        public override void Attack()
        {
            // An empty magazine only flags a reload and fires nothing; reloadRoutine does the
            // refill.
            if (bulletsCount <= 0)
            {
                status = WeaponStatus.reload;
                return;
            }
            TestHealthBase targetHP = null;
            if (CurrentTarget)
            {
                targetHP = CurrentTarget.GetComponent<TestHealthBase>();
            }
            // A target with no TestHealthBase is dropped, so targetingRoutine searches again on
            // its next frame.
            if (!targetHP)
            {
                CurrentTarget = null;
                return;
            }
            var dist =  Vector3.Distance(m_ShootPoint.position, CurrentTarget.transform.position);
            if (dist < m_Range)
            {
                status = WeaponStatus.inRate;
                float weaponAccuracy;
                //стрельба с патронами
                float damage;
                if(AmmoItem != null)
                {
                    // Ammo adds its accuracy and damage to the weapon's before the hit-zone
                    // multiplier applies. For example, 40 + 10 with a 0.5 multiplier gives 25. The
                    // falloff 1 - dist/range is 0.75 at a quarter of the range.
                    weaponAccuracy = (m_Accuracy + AmmoItem.Item.Accuracy) * targetHP.GetAccuracyMultiplayer(sniperTarget);
                    damage = Weapon_Behaviour.GetDamage(m_Type, m_Damage + AmmoItem.Item.Damage, 1f - dist / m_Range,
                        weaponAccuracy);
                    AmmoItem.Count--;
                }
                else
                {
                    weaponAccuracy = m_Accuracy * targetHP.GetAccuracyMultiplayer(sniperTarget);
                    damage = Weapon_Behaviour.GetDamage(m_Type, m_Damage, 1f - dist / m_Range,
                        weaponAccuracy);
                }
                targetHP.SetDamage(damage,sniperTarget);
                // Both the magazine counter and the weapon item's count drop per shot;
                // reloadRoutine sets both back to the magazine size.
                bulletsCount--;
                if (WeaponItem) WeaponItem.Count--;
                animator.SetTrigger("Shoot");
                // The muzzle point follows the equipped item's type, so sniper and claws use the
                // rifle point. Without an item, the base shoot point is used.
                Transform shootPoint;
                if (WeaponItem != null)
                {
                    if (WeaponItem.Item.WeaponType == WeaponType.pistol)
                        shootPoint = m_PistolShootPoint;
                    else if (WeaponItem.Item.WeaponType == WeaponType.shotgun)
                        shootPoint = m_ShotgutShootPoint;
                    else
                        shootPoint = m_RiffleShootPoint;
                }
                else
                    shootPoint = m_ShootPoint;
                // The effect is parented to the muzzle and destroyed after two seconds. If it has
                // an AudioSource, that source plays a shot sound looked up by weapon and character
                // type; when no lookup is possible, it plays the current m_Sound.
                GameObject go = Instantiate(m_Effect, shootPoint.position, shootPoint.rotation, shootPoint);
                AudioSource source = go.GetComponent<AudioSource>();
                if (source)
                {
                    if (getSound && WeaponItem)
                        m_Sound = getSound.GetSoundShot(WeaponItem.Item.WeaponType, WeaponItem.Item.CharacterType);
                    source.clip = m_Sound;
                    source.Play();
                }
                Destroy(go, 2f);
            }
        }

        public void ReloadWeapon()
        {
            // Only raises the flag; reloadRoutine starts the timed refill on its next frame.
            if (status != WeaponStatus.reload)
                status = WeaponStatus.reload;
        }

        public override TestHealthBase FindTarget()
        {
            // Only Enemy targeting queries the game controller for the nearest enemy within range.
            // Player, None and other values return null.
            switch (m_TargetType)
            {
                case TargetType.Enemy:
                    {
                        return TestGameController.Instance.GetNearEnemy(transform.position, m_Range);
                    }
                case TargetType.Player:
                    {
                        break;
                    }
            }
            return null;
        }

        System.Collections.IEnumerator targetingRoutine()
        {
            while (true)
            {
                // While a target is held, the loop waits half a second plus one frame between
                // checks. Without a target, it searches every frame.
                if (CurrentTarget)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    CurrentTarget = FindTarget();
                    // A found target is mirrored onto the player character, if that component
                    // exists.
                    var characterState = GetComponent<PlayerCharacterBase>();
                    if (characterState && CurrentTarget)
                        characterState.CurrentTarget = CurrentTarget.gameObject;
                }
                yield return null;
            }
        }

        protected System.Collections.IEnumerator reloadRoutine()
        {
            // Each start of this coroutine adds one AudioSource, which is then reused for every
            // reload sound.
            var reloadAudio = gameObject.AddComponent<AudioSource>();
            while (true)
            {
                if (status == WeaponStatus.reload)
                {
                    if (getSound && WeaponItem)
                        m_ReloadSound = getSound.GetSoundReload(WeaponItem.Item.WeaponType, WeaponItem.Item.CharacterType);
                    reloadAudio.clip = m_ReloadSound;
                    reloadAudio.Play();
                    animator.SetTrigger("Reload");
                    float counter = m_ReloadTime;
                    // Layer 2 is held at weight 0 for m_ReloadTime seconds, then restored to 1.
                    // For example, a 2 s reload at 60 fps lasts about 120 frames.
                    while (counter > 0f)
                    {
                        animator.SetLayerWeight(2, 0f);
                        counter -= Time.deltaTime;
                        yield return null;
                    }
                    animator.SetLayerWeight(2, 1f);
                    bulletsCount = m_BulletsInMagazine;
                    // Setting the item's count to the magazine size keeps it equal to
                    // bulletsCount.
                    if (WeaponItem) WeaponItem.Count = m_BulletsInMagazine;
                    status = WeaponStatus.ready;
                    reloadAudio.Stop();
                }
                yield return null;
            }
        }

        public float GetWeaponChance(HealthBase target, SniperTarget sniperTarget)
        {
            // Returns a hit chance in percent. Accuracy closes part of its gap to 100 by the
            // distance falloff, then is clamped to the range 0 to 95. For example, accuracy 40 at
            // distance 25 with range 100 gives a falloff of 0.75, so 40 + 60 × 0.75 = 85. Beyond
            // the range the falloff turns negative and lowers the chance.
            float dist = Vector3.Distance(m_ShootPoint.position, target.transform.position);

            float accuracy;
            //стрельба с патронами
            if (AmmoItem != null)
            {
                accuracy = (m_Accuracy + AmmoItem.Item.Accuracy) * target.GetAccuracyMultiplayer(sniperTarget);
            }
            else
            {
                accuracy = m_Accuracy * target.GetAccuracyMultiplayer(sniperTarget);
            }

            accuracy += (100f-accuracy) * (1f - dist / m_Range);
            accuracy = Mathf.Clamp(accuracy, 0f, 95f);
            return accuracy;
        }

        /// <summary>
        /// Every frame, accuracy is halved while the NavMesh mover reports movement, e.g. 60
        /// becomes 30. Without that component the routine ends at once, and m_Accuracy keeps its
        /// current value.
        /// </summary>
        System.Collections.IEnumerator checkMoveRoutine()
        {
            var movingConponent = GetComponent<PlayerMoveNavMesh>();
            if (!movingConponent)
                yield break;
            while (true)
            {
                if (movingConponent.IsMove)
                    m_Accuracy = baseAccuracy * 0.5f;
                else
                    m_Accuracy = baseAccuracy;
                yield return null;
            }
        }
    }
}
