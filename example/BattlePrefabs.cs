// The battle's part of the prefabs: the two towers and one unit prefab per enemy id (1..19), all
// built by one builder from a small table, with the inspector values the prefab files would hold.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using UnityEngine.UI;
using DigitalRuby.ThunderAndLightning;

namespace Example
{
    public static partial class Prefabs
    {
        // Units that fly, and ranged units that fire a bullet (DataEnemy.csv's ids).
        static readonly int[] Flying = { 4, 6, 9, 12 }, Ranged = { 2, 5, 6, 9, 13, 15, 18 };

        // The skills a unit carries, one child each, in Skill.csv's id order (1..10).
        static readonly Type[] SkillTypes =
        {
            typeof(PoisonSkillInTarget), typeof(FrozenSkillInTarget), typeof(SlowSkillInRange), typeof(HealthSkillInTarGet),
            typeof(DefenceInTarget), typeof(PowerfulSkillInTarget), typeof(KnockbackSkillInTarget), typeof(RocketSkillInTarget),
            typeof(ThunderLightningSkillInRange), typeof(TeleportSkillInTarget),
        };

        // The controllers on a unit (and a tower) that the skills of either side look up.
        static readonly Type[] Receivers =
        {
            typeof(PoisonSkillController), typeof(SlowSkillController), typeof(FrozenControllerCharacter), typeof(DefenceController),
            typeof(PowerfulSkillController), typeof(KnockbackSkillController), typeof(CriticalSkillController),
        };

        /// <summary>The receivers, and the lightning's end point on this unit or tower (ThunderLightningSkillController).</summary>
        static void Receive(GameObject go)
        {
            // Each controller in Receivers is added once, in table order, to the same object, so a
            // skill from either side finds all seven on a unit or a tower alike.
            foreach (var receiver in Receivers) go.AddComponent(receiver);
            // The end point is a fresh empty child. On a tower it comes after HealthBar, Part0,
            // Part1 and Magic, so it does not move Magic's child index.
            go.AddComponent<ThunderLightningSkillController>().EndLightning = Build.Object("EndLightning", go);
        }

        static partial void BattleParts(GameObject go, global::Gamemanager gm)
        {
            gm.CountCardInChest = 2;
            // Both towers and the boss come from the one Tower builder. Only the boss passes the
            // extra Boss step.
            gm.TowerPlayer = Tower("TowerPlayer");
            gm.TowerEnemy = Tower("TowerEnemy");
            gm.BossPrefabs = new[] { Tower("Boss", Boss) };
            gm.DataBosss = new List<InitialDataCreate.DataBoss> { new InitialDataCreate.DataBoss(1, 0, Vector3.zero) };
            gm.OffsetPositionPlayerFollowTower = new Vector3(3f, 1.5f, 0f);
            gm.OffsetPositionEnemyFollowTower = new Vector3(3f, -1.5f, 0f);
            gm.newPosisitonBottom = 0f;
            gm.newPositionTop = 0.5f;
            gm.newRangeBottom = 0f;
            gm.newRangeTop = 0.3f;
            // The arrays hold one slot per enemy id from 1 up to MaxEnemyCount - 1, with id n at
            // index n - 1. With MaxEnemyCount 20, ids 1..19 fill indices 0..18.
            int count = StaticDatagame.MaxEnemyCount - 1;
            gm.CharacterPrefabs = new GameObject[count];
            gm.Yoffset = new float[count];
            // The table is read once and indexed by enemy id in the loop, so it needs a row for
            // every id from 1 to count.
            var data = CSVReaderEnemyData.Read("Data/DataEnemy");
            for (int id = 1; id <= count; id++)
            {
                gm.CharacterPrefabs[id - 1] = Unit(id, data[id].AttackRange);
                // Flying ids are lifted by 3: id 4 gets 3, id 5 gets 0.
                gm.Yoffset[id - 1] = Array.IndexOf(Flying, id) >= 0 ? 3f : 0f;
            }
        }

        /// <summary>
        /// Builds a skeleton data asset whose animations are the given name and duration pairs, in
        /// the order passed. Towers, units, spells and chests each call it with their own set.
        /// </summary>
        internal static SkeletonDataAsset Skeleton(params (string name, float duration)[] animations)
        {
            var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            foreach (var a in animations) asset.GetSkeletonData(true).animations.Add(new Spine.Animation(a.name, a.duration));
            return asset;
        }

        /// <summary>A tower: Character, Health, its bar, tag Tower, a collider; child 3 turns when a unit comes out.</summary>
        static GameObject Tower(string name, Action<GameObject> more = null) => Asset(name, go =>
        {
            // Towers take the Tower tag. Unit sets no tag on its root.
            go.tag = StaticDatagame.TowerTag;
            go.AddComponent<Character>();
            go.AddComponent<Health>();
            go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            // The tower's box is 3 by 6, larger than a unit's 1 by 2, and unlike a spell's box it
            // is not a trigger.
            go.AddComponent<BoxCollider2D>().size = new Vector2(3f, 6f);
            go.AddComponent<HealthBar>().Bar = Build.Picture("HealthBar", go, "towerhealth");
            go.AddComponent<SkeletonAnimation>().skeletonDataAsset = Skeleton(("Idle", 1f), ("Attack", 1f));
            go.AddComponent<AnimationController>();
            // The two empty parts take child indices 1 and 2 after HealthBar at 0. Magic, added
            // next, therefore lands at index 3, the turning child the summary names.
            for (int i = 0; i < 2; i++) Build.Object("Part" + i, go);
            Build.Object("Magic", go).AddComponent<MagicArsenal.MagicRotation>();
            Receive(go);
            // The optional step runs last, after Receive, so it sees the finished tower.
            more?.Invoke(go);
        });

        /// <summary>One unit: ground or flying, melee (an attack area) or ranged (a bullet), or a spell (11 wind, 17 meteor); range (DataEnemy) is its skills' reach.</summary>
        static GameObject Unit(int id, float range) => Asset("enemy" + id, go =>
        {
            // Spell ids are tested on their own: 11 and 17 are in neither table. Ids 6 and 9 are
            // both flying and ranged.
            bool fly = Array.IndexOf(Flying, id) >= 0, ranged = Array.IndexOf(Ranged, id) >= 0, spell = id == 11 || id == 17;
            var character = go.AddComponent<Character>();
            // Only the move string depends on the id: flying units get "Fly", all others "Ground".
            // Every unit gets the same numeric values and the Left direction.
            character.Data = new CharacterData(1f, 1f, 1f, 1f, 1f, new List<string> { "Ground" }, fly ? "Fly" : "Ground",
                CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);
            go.AddComponent<Health>();
            var body = go.AddComponent<Rigidbody2D>();
            body.bodyType = RigidbodyType2D.Kinematic;
            // Gravity is switched off as well as the body being kinematic.
            body.gravityScale = 0f;
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1f, 2f);
            var skeleton = go.AddComponent<SkeletonAnimation>();
            // A spell has only a 2 s Spells animation. Other units get Idle, Move, Attack and
            // Dead, with Attack at 0.8 s, which the ranged AttackTime and the melee effect's
            // timing below are set against.
            skeleton.skeletonDataAsset = spell ? Skeleton(("Spells", 2f)) : Skeleton(("Idle", 1f), ("Move", 1f), ("Attack", 0.8f), ("Dead", 0.6f));
            go.AddComponent<AnimationController>();
            if (spell)
            {
                // The spell's box is a trigger, so it overlaps other colliders rather than
                // blocking them.
                box.isTrigger = true;
                // Id 11 is the wind, sent to the right. Any other spell id reaching the else
                // branch is 17, the meteor.
                if (id == 11) { var wind = go.AddComponent<WindSpell>(); wind._direction = Vector3.right; wind.TimeBettwenTwiceAttack = 0.5f; }
                else
                {
                    var meteor = go.AddComponent<MetoerSpell>();
                    meteor.BoxSizeOverload = 1f;
                    meteor.CoefficientTimeEndAttack = 1f;
                    meteor.TimeStartAttack = 0.5f;
                    // The meteor's MagicThunder asset gets no extra components from its build
                    // step.
                    meteor.CircleMagicLockThunder = Asset("MagicThunder", m => { });
                }
                // Spells stop here, so they carry no skills, attack controller, teleport, health
                // bar, damage text or receivers.
                return;
            }
            // All ten skill children hang under one Skills child. They are named Skill1 to Skill10
            // in SkillTypes order, so Skill3 holds SlowSkillInRange.
            var skills = Build.Object("Skills", go);
            skills.AddComponent<EnemySkillController>();
            for (int s = 0; s < SkillTypes.Length; s++)
                SkillValues((SkillBaseController)Build.Object("Skill" + (s + 1), skills).AddComponent(SkillTypes[s]), character, range);
            var attack = go.AddComponent<AttackControllerCharacter>();
            if (ranged)
            {
                // The bullet starts from a child half a unit forward and one unit up from the
                // unit's origin.
                attack.BulletPosition = Build.Object("BulletPosition", go).transform;
                attack.BulletPosition.localPosition = new Vector3(0.5f, 1f, 0f);
                // Each ranged id gets its own bullet asset named by the id, for example bullet13.
                // Its collider is a trigger and it is marked as a ranged attack.
                attack.Bullet = Asset("bullet" + id, b =>
                {
                    b.AddComponent<ArrowBulletController>();
                    b.AddComponent<BulletIdentifier>().isAttackRange = true;
                    b.AddComponent<DamageOnTouch>();
                    b.AddComponent<BoxCollider2D>().isTrigger = true;
                });
                // 0.4 s is half of the 0.8 s Attack animation set above.
                attack.AttackTime = 0.4f;
            }
            else
            {
                // A melee unit's hit box is a child placed one unit forward and tagged with
                // BoxAttackTag.
                var effect = Build.Object("AttackEffect", go);
                effect.tag = StaticDatagame.BoxAttackTag;
                effect.transform.localPosition = new Vector3(1f, 0f, 0f);
                effect.AddComponent<DamageOnTouch>();
                effect.AddComponent<BoxCollider2D>().isTrigger = true;
                // Shown at half the 0.8 s attack, it stays past the attack's end, where Reset re-arms its DamageOnTouch.
                effect.AddComponent<AutoDelayPlayHide>().TimeActiveEffect = 0.5f;
                // It is built inactive, so its DamageOnTouch does nothing while the object is not
                // shown.
                effect.SetActive(false);
                attack.AttackEffect = effect;
            }
            // What the skills look up on their own unit: Teleport hides its renderer and shadow while it
            // moves, Heal plays the healer's passive animation.
            var teleport = go.AddComponent<TeleportSkillController>();
            // The shadow is an empty child, and ListBoxAttack starts as an empty list.
            teleport.ShadowObject = Build.Object("Shadow", go);
            teleport.ListBoxAttack = new List<GameObject>();
            go.AddComponent<MeshRenderer>();
            // The passive heal plays "Attack", one of the four animation names the unit's skeleton
            // holds.
            go.AddComponent<HealingHealSkillPassiveController>().NameAniamtionSkillPassive = "Attack";
            go.AddComponent<MovingControllerCharacter>();
            go.AddComponent<IdleControllerCharacter>();
            go.AddComponent<DeathControllerCharacter>();
            go.AddComponent<AiEnemyController>();
            // Units use the "healthbar" sprite; towers use "towerhealth".
            go.AddComponent<HealthBar>().Bar = Build.Picture("HealthBar", go, "healthbar");
            var floating = go.AddComponent<DamageFloatingController>();
            floating.Root = Build.Object("DamageRoot", go);
            floating.DamageTextPrefab = Build.Label("Damage", floating.Root);
            // The damage label is a hidden template under DamageRoot, so the dump never lists it.
            floating.DamageTextPrefab.gameObject.SetActive(false);
            // Receive runs last, so EndLightning comes after every other child of the unit.
            Receive(go);
        });

        /// <summary>A skill's inspector values: it acts on every second attack, within the unit's attack range
        /// (DataEnemy.csv), and the skills whose code takes their effect away again show one on the target.</summary>
        static void SkillValues(SkillBaseController skill, Character root, float range)
        {
            skill.ActiveSkillPercent = 50f;
            // This is the unit's DataEnemy attack range, passed down through Unit. Several cases
            // below copy the same value into MinLengthtoActive.
            skill.GetTargetListRange = range;
            // Each of the ten SkillTypes entries has a case here, matched by runtime type. A type
            // matching none keeps only the two values set above.
            switch (skill)
            {
                case PoisonSkillInTarget poison:
                    poison.PoisonRateActive = 100f;
                    poison.IsUseDameBaseReduction = true;
                    poison.DamageReduction = 50f;
                    poison.ActiveTime = 3f;
                    // Poison lasts 3 s with 1 s between ticks, so three intervals fit in its
                    // active time.
                    poison.TimeBettwenTwicePoison = 1f;
                    poison.DelayTimeActiveEffect = 0.4f;
                    poison.root = root;
                    poison.SkillEffectOnTarget = Effect("poison");
                    break;
                case FrozenSkillInTarget frozen:
                    frozen.RateFozen = 100f;
                    frozen.FrozenTime = 1.5f;
                    frozen.MinLengthtoActive = range;
                    frozen.DelayTimeActiveEffect = 0.4f;
                    frozen.SkillEffectOnTarget = Effect("frozen");
                    break;
                case SlowSkillInRange slow:
                    slow.RateActiveSkillSlow = 100f;
                    slow.SpeedSlowDecrease = 50f;
                    slow.ActiveTime = 3f;
                    slow.DelayTimeActiveEffect = 0.4f;
                    slow.SkillEffectOnTarget = Effect("slow");
                    break;
                // Heal gets no SkillEffectOnTarget, unlike the skills whose effect is taken away
                // again.
                case HealthSkillInTarGet heal:
                    heal.PercentHealthRevive = 20f;
                    heal.MinLengthtoActive = range;
                    break;
                case DefenceInTarget defence:
                    defence.RateActive = 100f;
                    defence.DefenceTime = 2f;
                    defence.MinLengthtoActive = range;
                    defence.root = root;
                    defence.SkillEffectOnTarget = Effect("defence");
                    break;
                case PowerfulSkillInTarget powerful:
                    powerful.RateActiveSkill = 100f;
                    powerful.MinLengthtoActive = range;
                    powerful.ActiveTime = 3f;
                    powerful.IncreaseDamageRate = 50f;
                    powerful.isIncreaseDame = true;
                    powerful.root = root;
                    break;
                case KnockbackSkillInTarget knockback:
                    knockback.RateActiveSkill = 100f;
                    knockback.ActiveTime = 0.5f;
                    knockback.SpeedKnockback = 4f;
                    knockback.DistanceKnockback = 2f;
                    knockback.DelayTimeActiveSkill = 0.4f;
                    knockback.DelayTimeActiveEffect = 0.4f;
                    knockback.root = root;
                    knockback.SkillEffectOnTarget = Effect("knockback");
                    break;
                case RocketSkillInTarget rocket:
                    // Rocket alone takes the root as a Transform rather than as the Character.
                    rocket.root = root.transform;
                    break;
                case ThunderLightningSkillInRange thunder:
                    thunder.ActiveTime = 1f;
                    thunder.DelayTimeActive = 0.2f;
                    thunder.DelayTimeActiveEffect = 0.2f;
                    thunder.TimeFrozen = 1.5f;
                    thunder.DameReductionAffect = 50f;
                    thunder.root = root;
                    // The caster's bolt to its target, shown while it strikes; the bolt from there on to a second target.
                    thunder.Lightning = Build.Object("Lightning", root.gameObject);
                    thunder.Lightning.AddComponent<LightningBoltPrefabScript>();
                    thunder.Lightning.SetActive(false);
                    // The onward bolt is a separate asset whose build step adds only a
                    // LightningBoltPrefabScript.
                    thunder.ThunderLightning = Asset("ThunderLightning", bolt => bolt.AddComponent<LightningBoltPrefabScript>());
                    thunder.SkillEffectOnTarget = Effect("thunder");
                    break;
                case TeleportSkillInTarget teleport:
                    teleport.TeleportRateActive = 100f;
                    teleport.DistanceTeleport = 2f;
                    // The tower distance for teleport is 3 units along x only.
                    teleport.DistanceAvableTeleportTower = new Vector3(3f, 0f, 0f);
                    teleport.ActiveTime = 0.5f;
                    teleport.root = root;
                    teleport.SkillEffectOnTarget = Effect("teleport");
                    break;
            }
        }

        /// <summary>A skill's effect: a picture named after it.</summary>
        static GameObject Effect(string name) => Asset(name, go => go.AddComponent<Image>().sprite = Sprite.Create(name));

        /// <summary>
        /// Caches for the three summary prize assets. The properties below fill them on first read,
        /// and they are kept for the rest of the run.
        /// </summary>
        static GameObject cardShow, coinShow, expShow;

        /// <summary>The win summary's prizes: each pops in, then asks the chest for the next (DotweenController.Next).</summary>
        public static GameObject CardShow => cardShow ?? (cardShow = Show("CardShow", SummaryCard));

        /// <summary>A card in a chest's final list, with every part LastCardata sets.</summary>
        static void SummaryCard(GameObject go)
        {
            // Border, icon, count and effect come first. Both the effect and the New marker start
            // hidden.
            var card = go.AddComponent<LastCardata>();
            card.Boder = Build.Picture("Border", go);
            card.ImageIcon = Build.Picture("Icon", go);
            card.CountCard = Build.Label("Count", go);
            card.EffectPrefab = Build.UI("Effect", go);
            card.NewCardImg = Build.Picture("New", go, "newcard");
            card.EffectPrefab.SetActive(false);
            card.NewCardImg.gameObject.SetActive(false);
        }

        // The coins' text is child 2: x2 coins counts it up.
        public static GameObject CoinShow => coinShow ?? (coinShow = Show("CoinShow", go =>
        {
            // The icon and the glow are built before the text so that the text lands at child
            // index 2.
            Build.Picture("Icon", go, "coin");
            Build.UI("Glow", go);
            var text = Build.Label("Coins", go);
            // SlidingNumber sits on the text's own object.
            text.gameObject.AddComponent<SlidingNumber>();
            go.AddComponent<CoinCardData>().CoinText = text;
        }));

        /// <summary>
        /// The exp prize holds only its label, wired into ExpCardData.
        /// </summary>
        public static GameObject ExpShow => expShow ?? (expShow = Show("ExpShow", go =>
            go.AddComponent<ExpCardData>().ExText = Build.Label("Exp", go)));

        static GameObject Show(string name, Action<GameObject> build) => Asset(name, go =>
        {
            // The root gets a RectTransform before its content is built. The pop tween and
            // DotweenController are added after the content.
            go.AddComponent<RectTransform>();
            build(go);
            // Next is added as a persistent listener, so it runs whenever the 0.3 s pop on this
            // object completes.
            Pop(go, 0.3f).onComplete.AddPersistentListener(go.AddComponent<DotweenController>().Next);
        });

        /// <summary>A tween that scales its object up from half size, as the panels' DOTweenAnimation does.</summary>
        public static DOTweenAnimation Pop(GameObject go, float seconds)
        {
            // Scale starts at half on x and y, with z kept at 1. The tween ends at one, so the pop
            // doubles the object's width and height.
            go.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            var pop = go.AddComponent<DOTweenAnimation>();
            pop.animationType = DOTweenAnimation.AnimationType.Scale;
            pop.endValueV3 = Vector3.one;
            pop.duration = seconds;
            // The tween is returned so callers can add an id, turn off autoPlay or attach
            // completion listeners.
            return pop;
        }
    }
}
