/*
 * Spawns weakened, tinted copies of this character on its own side and keeps a running flag that
 * blocks re-activation for a set time. Active stores all parameters, raises _isRunning and calls
 * InitEnemyCoppy straight away. Update then counts t up to _activeTime and clears the flag, so a
 * new Active only succeeds after that period. Each copy is created through
 * Gamemanager.CreatGameObjectKageBushin from this object's Character data with reduced attack and
 * health. It is placed beside this object near the player start height, tinted, given damage text
 * facing the right way, and drawn above the original.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class KageBushinNoJutsuSKillController : MonoBehaviour
{
    private bool _isRunning;
    private float _activeTime;
    private float _dameReduction;
    private float _healthReduction;
    private float _numberKageBushin;
    private Vector2 _direction;
    private float t;
    private CharacterData.KindOfEnemy _kindOfEnemy;
    private GameObject EffectDeactive;
    List<GameObject> enemyCoppies;
    private Vector3 Offset;
    float tempOffsetYA;
    float tempOffsetYB;
    Color colorKagebushin;
    /// <summary>
    /// t advances by frame time, so the period is measured in seconds whatever the frame rate.
    /// Example: _activeTime 5 clears the flag after about 5 s, and t is reset for the next run.
    /// </summary>
    private void Update()
    {
       if (_isRunning)
       {
           if (t < _activeTime)
           {
               t += Time.deltaTime;
           }
           else
           {
               _isRunning = false;
               t = 0;
           }
       }
    }
    public void Active(float timeActiveKageBushin, 
    float dameReduction,
    float healthReduction,
    CharacterData.KindOfEnemy kindEnemy,
    GameObject effectDeactive,
    float numberKageBushin,
    Vector3 _offset,
    float _tempOffsetYA,
    float _tempOffsetB,
    Color _color)
    {
        // Calls made during a run are ignored completely, and their parameters are discarded.
        if (_isRunning)
        {
            return;
        }
        _isRunning = true;
        _activeTime = timeActiveKageBushin;
        _dameReduction = dameReduction;
        _healthReduction = healthReduction;
        _kindOfEnemy = kindEnemy;
        EffectDeactive = effectDeactive;
        _numberKageBushin = numberKageBushin;
        tempOffsetYA = _tempOffsetYA;
        tempOffsetYB = _tempOffsetB;
        Offset = _offset;
        colorKagebushin = _color;
        // All copies are created in this call, not spread over later frames.
        InitEnemyCoppy();
    }
    public void InitEnemyCoppy()
    {
        enemyCoppies = new List<GameObject>();
        // The count is a float compared against an integer index, so 2.5 creates three copies (i =
        // 0, 1, 2).
        for (int i = 0; i < _numberKageBushin; i++)
        {
            Transform _gameObjectkagebushin;
            if (_kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
            {
                 // On the enemy side, copies are moved left by Offset.x, their Y is taken from the
                 // player start minus a random value between tempOffsetYA and tempOffsetYB, and
                 // they face Right. Stats are scaled and truncated: AttackDamge 100 with a 30%
                 // reduction gives 70.
                 _gameObjectkagebushin = Gamemanager.Instance.CreatGameObjectKageBushin(new Vector3(transform.localPosition.x - Offset.x, Gamemanager.Instance.StartPointPlayer.y - Random.Range(tempOffsetYA, tempOffsetYB), 0), 
                GetComponent<Character>().Data.IdEnemy, (int)(GetComponent<Character>().Data.AttackDamge * (1 - _dameReduction / 100)), 
                (int)(GetComponent<Character>().Data.Health * (1 - _healthReduction / 100)), 
                CharacterData.MovingDirection.Right, 
                CharacterData.KindOfEnemy.Enemy);
               _gameObjectkagebushin.GetComponent<SkeletonAnimation>().skeleton.SetColor(colorKagebushin);
               // Unity's implicit bool conversion is true only when the component exists.
               if (_gameObjectkagebushin.GetComponent<DamageFloatingController>())
               {
                   Transform damageTextRoot = _gameObjectkagebushin.GetComponent<DamageFloatingController>().Root.transform;
                   // The damage text root's X scale is made positive when the copy's X scale is
                   // exactly 1 and negative otherwise, so its sign follows the copy's facing.
                   if (_gameObjectkagebushin.transform.localScale.x == 1f)
                   {
                       damageTextRoot.localScale = new Vector3(Mathf.Abs(damageTextRoot.localScale.x), damageTextRoot.localScale.y, damageTextRoot.localScale.z);
                   }
                   else
                   {
                       damageTextRoot.localScale = new Vector3(-Mathf.Abs(damageTextRoot.localScale.x), damageTextRoot.localScale.y, damageTextRoot.localScale.z);
                   }
               }
            }
            else
            {
                 // On the player side, copies are moved right by Offset.x, their Y is the player
                 // start plus a fixed random 0.2–0.5 that ignores tempOffsetYA and tempOffsetYB,
                 // and they face Left.
                 _gameObjectkagebushin = Gamemanager.Instance.CreatGameObjectKageBushin(new Vector3(transform.localPosition.x + Offset.x, Gamemanager.Instance.StartPointPlayer.y + Random.Range(0.2f, 0.5f), 0), 
                GetComponent<Character>().Data.IdEnemy, (int)(GetComponent<Character>().Data.AttackDamge * (1 - _dameReduction / 100)), 
                (int)(GetComponent<Character>().Data.Health * (1 - _healthReduction / 100)), 
                CharacterData.MovingDirection.Left, 
                CharacterData.KindOfEnemy.Player);
                _gameObjectkagebushin.GetComponent<SkeletonAnimation>().skeleton.SetColor(colorKagebushin);
                if (_gameObjectkagebushin.GetComponent<DamageFloatingController>())
                {
                    Transform damageTextRoot = _gameObjectkagebushin.GetComponent<DamageFloatingController>().Root.transform;
                    if (_gameObjectkagebushin.transform.localScale.x == 1f)
                    {
                        damageTextRoot.localScale = new Vector3(Mathf.Abs(damageTextRoot.localScale.x), damageTextRoot.localScale.y, damageTextRoot.localScale.z);
                    }
                    else
                    {
                        damageTextRoot.localScale = new Vector3(-Mathf.Abs(damageTextRoot.localScale.x), damageTextRoot.localScale.y, damageTextRoot.localScale.z);
                    }
                }
            }
            // Example: an original at sorting order 10 with three copies gives 11, 12 and 13, so
            // each copy draws above the original and above the copies made before it.
            _gameObjectkagebushin.GetComponent<MeshRenderer>().sortingOrder = GetComponent<MeshRenderer>().sortingOrder + i +1;
        }
    }
}
