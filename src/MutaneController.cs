/*
 * Temporarily switches a character to the other side. Start caches the character's attack damage,
 * direction and side. Active overwrites these with the given side and direction, cuts damage by a
 * percentage, mirrors the sprite and shows an optional effect. Once the active time has passed and
 * the character still has health, Update restores the cached values, moves the transform into its
 * original side's ground list and mirrors it back. Start must run before Active, which relies on
 * the cached values.
 */
using System.Collections.Generic;
using UnityEngine;

public class MutaneController : MonoBehaviour {


    private float _activeTime;
    private float t;
    private float DefaultDamage;
    private float DameReduction;
    private bool _isRunning;
    private GameObject Effect;
    private Character _character;
    private CharacterData.KindOfEnemy DefaultKind;
    private CharacterData.MovingDirection DefaultDirection;
    // Use this for initialization
    void Start () {
        _character = this.GetComponent<Character>();
        DefaultDamage = _character.Data.AttackDamge;
        DefaultDirection = _character.Data.Direction;
        DefaultKind = _character.Data.KindofEnemy;
    }
    private void _Reset()
    {
        _character.Data.AttackDamge = DefaultDamage;
        _character.Data.Direction = DefaultDirection;
        _character.Data.KindofEnemy = DefaultKind;
    }
    // Update is called once per frame
    void Update () {
        if (_isRunning)
        {
            if (t < _activeTime)
            {
                t += Time.deltaTime;
            }
            else
            {
                // A dead character is not restored; the check repeats every frame while _isRunning
                // stays true.
                if (this.GetComponent<Character>().Data.CurrentHealth > 0)
                {
                    _Reset();
                    // After _Reset the kind is the original one again, so an original Enemy is
                    // removed from the player ground list and added back to the enemy list.
                    if (_character.Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                    {
                        Singleton<Gamemanager>.Instance.PlayerDataPosition[Singleton<Gamemanager>.Instance.GroundName].Remove(this.transform);
                        Singleton<Gamemanager>.Instance.EnemyDataPosition[Singleton<Gamemanager>.Instance.GroundName].Add(this.transform);
                    }
                    else
                    {
                        Singleton<Gamemanager>.Instance.EnemyDataPosition[Singleton<Gamemanager>.Instance.GroundName].Remove(this.transform);
                        Singleton<Gamemanager>.Instance.PlayerDataPosition[Singleton<Gamemanager>.Instance.GroundName].Add(this.transform);
                    }

                    // The flip toggles the current x scale, turning 1 into -1 and anything else
                    // into 1. It is applied to the root, its last child and the speech bubble.
                    if (this.transform.localScale.x == 1)
                    {
                        this.transform.localScale = new Vector3(-1, 1, 1);
                        _character.transform.GetChild(_character.transform.childCount - 1).localScale = new Vector3(-1, 1, 1);
                        _character.GetComponent<BubbleShowController>().Bubble.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else
                    {
                        this.transform.localScale = new Vector3(1, 1, 1);
                        _character.transform.GetChild(_character.transform.childCount - 1).localScale = new Vector3(1, 1, 1);
                        _character.GetComponent<BubbleShowController>().Bubble.transform.localScale = new Vector3(1, 1, 1);
                    }
                    _isRunning = false;
                    t = 0;
                }
            }
        }
    }
    private void MutaneEnemy(CharacterData.KindOfEnemy kindOfEnemy, CharacterData.MovingDirection direction)
    {
        _character.Data.KindofEnemy = kindOfEnemy;
        // DameReduction is a percentage of the cached default, not of the current value: 100
        // damage with 30 gives 70.
        _character.Data.AttackDamge = this.DefaultDamage * (1 - this.DameReduction / 100);
        _character.Data.Direction = direction;
        if (this.transform.localScale.x == 1)
        {
            this.transform.localScale = new Vector3(-1, 1, 1);
            _character.transform.GetChild(_character.transform.childCount - 1).localScale = new Vector3(-1, 1, 1);
            _character.GetComponent<BubbleShowController>().Bubble.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            this.transform.localScale = new Vector3(1, 1, 1);
            _character.transform.GetChild(_character.transform.childCount - 1).localScale = new Vector3(1, 1, 1);
            _character.GetComponent<BubbleShowController>().Bubble.transform.localScale = new Vector3(1, 1, 1);
        }
    }
    public void Active(float activeTime, float damageReduction, GameObject Effect, CharacterData.KindOfEnemy _kindOfEnemy, CharacterData.MovingDirection _direction)
    {
        _isRunning = true;
        _activeTime = activeTime;
        DameReduction = damageReduction;
        this.Effect = Effect;

        MutaneEnemy(_kindOfEnemy, _direction);

        if (Effect != null)
        {
            if (_kindOfEnemy == CharacterData.KindOfEnemy.Player)
            {
                GameObject effect = Instantiate(Effect, this.transform.position + this.GetComponent<HealthBar>().HealthBarOffset, Quaternion.identity);
                effect.transform.SetParent(this.transform);
               // The effect sits at the HealthBar offset and follows the unit until it is removed
               // 0.2 s before the active time ends. It spawns unrotated for the Player side and
               // mirrored about Y otherwise.
               MEC.Timing.CallDelayed(activeTime - 0.2f, () => { Destroy(effect); });
            }
            else
            {
                GameObject effect = Instantiate(Effect, this.transform.position + this.GetComponent<HealthBar>().HealthBarOffset, Quaternion.Euler(0,180,0));
                effect.transform.SetParent(this.transform);
                MEC.Timing.CallDelayed(activeTime - 0.2f, () => { Destroy(effect); });
            }
                
        }
    }
}
