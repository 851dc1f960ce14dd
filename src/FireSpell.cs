/*
 * Waits out the caster's countdown, then damages every opposing target the base query finds within
 * its box collider's size, once, and removes itself.
 */
using UnityEngine;

public class FireSpell : BaseSpell {

    private BoxCollider2D _box;

    #region Internal

    protected void Update() {
        if (_isRunning) {
            _time += Time.deltaTime;
            // Once the countdown passes, the spell plays its sound, deals one round of damage and
            // is destroyed, so it never fires twice.
            if (_time > _character.Data.CountDowntime) {
                SoundManager.Instance.PlaySound(sound, transform.position);
                var arr = GetListTarGet(_character.Data.KindofEnemy, _box.size);
                if (arr.Count == 0) {
                    Destroy(gameObject);
                    return;
                }
                foreach (var target in arr) {
                    target.gameObject.GetComponent<Health>().Damage((int) _character.Data.AttackDamge, _character.Data.KindofEnemy);
                }

                Destroy(gameObject);
            }
        }
    }

    #endregion

    public override void Active(Vector2 vec,CharacterData.KindOfEnemy kindOfEnemy) {
        base.Active(vec, kindOfEnemy);
        // Caches the collider whose size bounds the target query in Update.
        _box = GetComponent<BoxCollider2D>();
    }
}
