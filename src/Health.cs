/*
 * The hit points of a unit or a tower, kept in Character.Data.CurrentHealth. Damage lowers them
 * (not while a defence skill is active) and shows the hit; at zero a unit under a revival skill
 * comes back, any other unit dies, and a tower ends the battle. Revive heals a share of the full
 * health; RevivalRecive sets the health a revived unit comes back with.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    [HideInInspector]
    public bool IsDefenceSkillActive;

    private Character _character;

    private Character Character
    {
        get
        {
            if (_character == null) _character = GetComponent<Character>();
            return _character;
        }
    }

    public float CurrentHealth
    {
        get { return Character.Data.CurrentHealth; }
    }

    public void Damage(int damage, CharacterData.KindOfEnemy kindOfEnemy, bool isPoison = false)
    {
        if (Character.Data.CurrentHealth <= 0 || IsDefenceSkillActive) return;

        Character.Data.CurrentHealth = Mathf.Max(0f, Character.Data.CurrentHealth - damage);

        var floating = GetComponent<DamageFloatingController>();
        if (!isPoison && floating != null)
        {
            floating.CreateDamageText(damage, kindOfEnemy, floating.State);
            floating.State = DamageFloatingController.StateDamage.NORMAL;
        }

        if (Character.Data.CurrentHealth > 0) return;

        var revival = GetComponent<RevivalSkillController>();
        if (revival != null && revival.IsStillProtect)
        {
            revival.Revival();
        }
        else if (gameObject.tag == StaticDatagame.TowerTag)
        {
            Singleton<GuiLevelController>.Instance.EndBattle(Character.Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy);
        }
        else if (GetComponent<DeathControllerCharacter>() != null)
        {
            GetComponent<DeathControllerCharacter>().Death();
        }
    }

    public void Revive(float percentHealth, CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (Character.Data.CurrentHealth <= 0) return;
        Character.Data.CurrentHealth = Mathf.Min(Character.Data.Health, Character.Data.CurrentHealth + Character.Data.Health * percentHealth / 100f);
    }

    public void RevivalRecive(float healthReduction, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Character.Data.CurrentHealth = Mathf.Max(1f, Character.Data.Health * (1f - healthReduction / 100f));
    }
}
