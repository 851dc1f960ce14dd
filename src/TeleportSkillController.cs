/*
 * Runs a timed teleport for a unit: Active hides the unit and takes it out of its side's position
 * list, and Update later moves it to the stored destination and restores it. While hidden, the
 * unit has no renderer, collider, shadow, health bar or attack boxes, and target searches over
 * Gamemanager's position lists skip it. The land that Active stores is the one Update re-adds the
 * unit to.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;

public class TeleportSkillController : MonoBehaviour
{
    private bool _isRunning;
    private float _activeTime;
    private Vector2 _direction;
    private float t;
    private CharacterData.KindOfEnemy _kindOfEnemy;
    private Vector3 NewPosition;
    private string targetLand;
    private GameObject EffectVisible;
    private Vector3 PositionShowEffect;
    public GameObject ShadowObject;
    public GameObject HealthBarObject;
    public List<GameObject> ListBoxAttack;
    private Vector3 DefaultPosition;

    private void Update()
    {
        if (_isRunning)
        {
            // t counts seconds since Active, so the move happens on the first frame at or after
            // activeTime.
            if (t < _activeTime)
            {
                t += Time.deltaTime;
            }
            else
            {
                transform.position = NewPosition;
                if (EffectVisible != null)
                {
                    // The arrival effect is offset by PositionShowEffect and parented so it moves
                    // with the unit. It is removed 0.1 s before another activeTime elapses, and
                    // enemy units get it rotated 180 degrees about Y.
                    if (_kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        GameObject go = Instantiate(EffectVisible, transform.position + PositionShowEffect, Quaternion.identity);
                        go.transform.SetParent(transform, true);
                        Timing.CallDelayed((_activeTime - 0.1f), () =>
                        {
                            Destroy(go);
                        });
                    }
                    else
                    {
                        GameObject go = Instantiate(EffectVisible, transform.position + PositionShowEffect, Quaternion.Euler(0, 180, 0));
                        go.transform.SetParent(transform, true);
                        Timing.CallDelayed((_activeTime - 0.1f), () =>
                        {
                            Destroy(go);
                        });
                    }
                }

                // Puts the unit back in its side's list so that targeting sees it again.
                if (_kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
                {
                    Singleton<Gamemanager>.Instance.EnemyDataPosition[targetLand].Add(transform);
                }
                else
                {
                    Singleton<Gamemanager>.Instance.PlayerDataPosition[targetLand].Add(transform);
                }
                GetComponent<Renderer>().enabled = true;
                GetComponent<BoxCollider2D>().enabled = true;
                ShadowObject.SetActive(true);
                if (HealthBarObject != null)
                {
                    HealthBarObject.SetActive(true);
                }
                if (ListBoxAttack.Count > 0)
                {
                    foreach (GameObject go in ListBoxAttack)
                    {
                        go.SetActive(true);
                    }
                }
                // Resetting t lets a later Active call start a fresh countdown.
                _isRunning = false;
                t = 0;
            }
        }
    }

    /// <summary>
    /// Stores the teleport parameters and hides the unit at once, while the move itself waits for
    /// Update. DefaultPosition is the current position and serves as the fallback destination.
    /// </summary>
    public void Active(float activeTime, CharacterData.KindOfEnemy kindOfEnemy, Vector3 TargetPosisiton, string _targetLand, GameObject Effect, Vector3 _position, Vector3 _DistanceAvableTeleportTower)
    {
        DefaultPosition = transform.position;
        _isRunning = true;
        _activeTime = activeTime;
        _kindOfEnemy = kindOfEnemy;
        NewPosition = TargetPosisiton;
        targetLand = _targetLand;
        EffectVisible = Effect;
        PositionShowEffect = _position;
        // An enemy may not land closer to the player tower than _DistanceAvableTeleportTower.x,
        // and a player may not land closer to the enemy tower; otherwise the unit reappears where
        // it started. Example: with TowerPlayerStart.x = -10 and a distance of 2, any enemy
        // destination with x below -8 is rejected.
        if (_kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            if (NewPosition.x < Singleton<Gamemanager>.Instance.TowerPlayerStart.x + _DistanceAvableTeleportTower.x)
            {
                NewPosition = DefaultPosition;
            }
        }
        else
        {
            if (NewPosition.x > Singleton<Gamemanager>.Instance.TowerEnemyStart.x - _DistanceAvableTeleportTower.x)
            {
                NewPosition = DefaultPosition;
            }
        }


        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            Singleton<Gamemanager>.Instance.EnemyDataPosition[targetLand].Remove(transform);
        }
        else
        {
            Singleton<Gamemanager>.Instance.PlayerDataPosition[targetLand].Remove(transform);
        }
        GetComponent<Renderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        ShadowObject.SetActive(false);
        if(HealthBarObject != null)
        {
            HealthBarObject.SetActive(false);
        }

        if (ListBoxAttack.Count > 0)
        {
            foreach (GameObject go in ListBoxAttack)
            {
                go.SetActive(false);
            }
        }
    }
}
