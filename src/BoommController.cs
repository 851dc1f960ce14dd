/*
 * Drives a thrown bomb that explodes when its trigger meets a Wall. setup must be called after
 * spawning to supply the target lists, side, damage, effect position and blast width. The wall hit
 * widens the box collider, spawns the blast effect, hides the bomb, schedules its destruction and
 * sets a flag. The next Update then finds opposing units inside the widened box through
 * GetListTarGet and IsTouch, damages each one, and clears the flag.
 */
using UnityEngine;
using MEC;
using System.Collections.Generic;

public class BoommController : MonoBehaviour
{

    public GameObject EffectBom;

    [HideInInspector]
    public List<string> targetLand;

    public CharacterData.KindOfEnemy kindOfEnemy;

    public float Damage;

    public float ActiveTime;

    [HideInInspector]
    public Vector3 target;

    float RangeAttack;

    private bool _isRuning;

    float _time;
    float TimeAttack;

    public AudioClip clip;

    BoxCollider2D Box;

    List<Transform> attach = new List<Transform>();


    public void OnTriggerEnter2D(Collider2D collider)
    {
        // Attack boxes and Spell-tagged objects pass through without effect.
        if (collider.gameObject.tag == StaticDatagame.BoxAttackTag || collider.gameObject.tag == "Spell")
        {
            return;
        }

        if (collider.gameObject.tag == "Wall")
        {
            _isRuning = true;
            Box = GetComponent<BoxCollider2D>();
            // Width is multiplied by RangeAttack, so size.x 1 with RangeAttack 3 becomes 3. Update
            // later uses this size as the hit area.
            Box.size = new Vector2(Box.size.x * RangeAttack, Box.size.y);
            // Halving gravity slows the bomb's fall after it hits the wall.
            GetComponent<Rigidbody2D>().gravityScale /= 2;
            if (EffectBom != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    GameObject go = Instantiate(EffectBom, target, Quaternion.identity);
                    Timing.CallDelayed(ActiveTime - 0.1f, () =>
                    {
                        Destroy(go);
                    });
                }
                else
                {
                    // Enemy-side blasts are flipped 180 degrees around Y.
                    GameObject go = Instantiate(EffectBom, target, Quaternion.Euler(0, 180, 0));
                    Timing.CallDelayed(ActiveTime - 0.1f, () =>
                    {
                        Destroy(go);
                    });
                }
            }
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            // Alpha 0 makes the sprite invisible while the object stays alive for the 0.4 second
            // delay below.
            GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0f);
            Timing.CallDelayed(0.4f, () =>
            {
                Destroy(gameObject);
            });


        }
        if (!collider.gameObject.GetComponent<Character>())
        {
            return;
        }
        // Units of the bomb's own side are not recorded.
        if (kindOfEnemy == collider.gameObject.GetComponent<Character>().Data.KindofEnemy)
        {
            return;
        }
        if (!attach.Contains(collider.gameObject.transform))
        {
            attach.Add(collider.gameObject.transform);
        }
    }


    public void setup(
        List<string> _targetLand,
        CharacterData.KindOfEnemy _kindOfEnemy,
        float _damage,
        Vector3 _target,
        float rangeAttack,
        float timeAttack
         )
    {
        targetLand = _targetLand;
        kindOfEnemy = _kindOfEnemy;
        Damage = _damage;
        target = _target;
        RangeAttack = rangeAttack;
        TimeAttack = timeAttack;
    }

    void Update()
    {
        if (_isRuning)
        {
            if (clip != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(clip, transform.position,false);
            }
            List<Transform> TargetAttach = GetListTarGet(kindOfEnemy, Box.size);

            // Clearing the flag before returning means an empty search is not retried on later
            // frames.
            if (TargetAttach.Count == 0)
            {
                _isRuning = false;
                return;
            }

            foreach (Transform tran in TargetAttach)
            {
                tran.gameObject.GetComponent<Health>().Damage((int)Damage, kindOfEnemy);
            }

            // The flag resets after one pass, so a wall hit applies its damage in a single frame.
            _isRuning = false;
        }
    }

    /// <summary>
    /// Player bombs search EnemyDataPosition and Enemy bombs search PlayerDataPosition, one list
    /// per key in targetLand.
    /// </summary>
    protected virtual List<Transform> GetListTarGet(CharacterData.KindOfEnemy kindOfEnemy, Vector2 size)
    {
        List<Transform> listLookFor = new List<Transform>();

        Vector2 ourPosition = transform.position;
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string item in targetLand)
            {
                foreach (Transform tran in Gamemanager.Instance.EnemyDataPosition[item])
                {
                    if (IsTouch(ourPosition, tran.position, size))
                    {
                        listLookFor.Add(tran);

                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string item in targetLand)
            {
                foreach (Transform tran in Gamemanager.Instance.PlayerDataPosition[item])
                {
                    if (IsTouch(ourPosition, tran.position, size))
                    {
                        listLookFor.Add(tran);

                    }
                }
            }
        }

        return listLookFor;
    }

    protected bool IsTouch(Vector2 position, Vector2 target, Vector2 size)
    {
        // Each axis compares the offset with the full size, not half of it, so the hit area is
        // twice the collider's size. Size (3, 1) hits a unit 2.5 to the side and 0.5 above, but
        // not one 3 to the side.
        if (Mathf.Abs(target.x - position.x) < size.x && Mathf.Abs(target.y - position.y) < size.y)
        {
            return true;
        }
        return false;
    }
}
