/*
 * Shows the damage a unit takes as a number floating over it (under Root), in the look of the
 * hit's kind: a normal or critical hit, or poison. State is the kind of the next hit; an attacker
 * sets it to CRITICAL before a critical hit and it goes back to NORMAL once shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageFloatingController : MonoBehaviour
{
    public enum StateDamage
    {
        NORMAL,
        CRITICAL,
        POISON
    }

    public GameObject Root;

    public Text DamageTextPrefab;

    public float TimeShow = 0.6f;

    [HideInInspector]
    public StateDamage State;

    public void CreateDamageText(float damage, CharacterData.KindOfEnemy kindOfEnemy, StateDamage state)
    {
        Text text = Instantiate(DamageTextPrefab, Root.transform);
        text.gameObject.SetActive(true);
        text.text = (state == StateDamage.CRITICAL ? "Critical " : "") + "-" + (int)damage;
        text.color = state == StateDamage.POISON ? Color.green : state == StateDamage.CRITICAL ? Color.yellow : Color.red;
        Destroy(text.gameObject, TimeShow);
    }
}
