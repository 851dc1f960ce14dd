/*
 * Plays a unit's death and removes it: Death sets the Dead state, plays the non-looping death clip
 * and unregisters the unit from the game manager's position and battle-id lists, and LateUpdate
 * then destroys the GameObject once the countdown runs out. The countdown does not advance while
 * paused.
 */
using UnityEngine;

public class DeathControllerCharacter : CharaterAbility
{
    #region Fields

    private bool _isRun = false;

    private float _time = 0f;

    private float _countdownTime = 0f;

    /// <summary>
    /// Guards the death sound so repeated Death calls play it once.
    /// </summary>
    private bool isCallDeathPlaySfx;

    #endregion

    #region Methods

    protected override void Start()
    {
        base.Start();
    }

    private void LateUpdate()
    {
        if (StaticDatagame.IsPause)
        {
            return;
        }
        if (_isRun)
        {
            if (_time < _countdownTime)
            {
                _time += Time.deltaTime;
            }
            else
            {
                Destroy(gameObject);
            }
        }

    }
    public void Death()
    {
        
        _isRun = true;
        if (!isCallDeathPlaySfx)
        {
            PlayAbilityStartSfx();
            isCallDeathPlaySfx = true;
        }

        var countAnimation = _animation.AnimationName.Length;
        Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Dead);
        _animation.PlayDeath(false);
        for (int i = 0; i < countAnimation; i++)
        {
            if (_animation.DeadName.Equals(_animation.AnimationName[i]))
            {
                // Ends 0.1 s before the clip does, so a 1.0 s death clip destroys the object after
                // 0.9 s; with no matching clip the countdown stays 0 and the object is destroyed
                // on the next LateUpdate.
                _countdownTime = _animation.AnimationDuration[i] - 0.1f;
                break;
            }
        }
        if (Character.Data.CharacterLand == Gamemanager.Instance.Flyname)
        {
            transform.GetChild(2).gameObject.SetActive(false);
        }
        //trường hợp chết phải xóa mất buff overSkill
        if (GetComponent<OverRangerSkillController>())
        {
            // Each unit in this OverRanger's targets loses the OVERRANGE status and its child
            // object named OverRanger.
            var targets = GetComponent<OverRangerSkillController>().targets;

            foreach (var target in targets)
            {
                Gamemanager.Instance.RemoveStatus(EnemyStates.CharacterStatus.OVERRANGE,target.GetComponent<Character>());
                var ovr = target.Find("OverRanger");
                if (ovr != null)
                {
                    Destroy(ovr.gameObject);
                }
            }
        }
        //trường hợp chết phải xóa khỏi list chưa dự liệu được là người chơi hay enemy 
        if (Character.Data.KindofEnemy == CharacterData.KindOfEnemy.Player)
        {
            // Removing the transform here stops other units' GetTarget from finding this unit on
            // later ticks.
            Gamemanager.Instance.PlayerDataPosition[Character.Data.CharacterLand].Remove(gameObject.transform);
            Gamemanager.Instance.IdBattlePlayer.Remove(GetComponent<Character>().Data.IdEnemy);
        }
        else
        {
            Gamemanager.Instance.EnemyDataPosition[Character.Data.CharacterLand].Remove(gameObject.transform);
            Gamemanager.Instance.IdBattleEnemy.Remove(GetComponent<Character>().Data.IdEnemy);
        }

    }

    #endregion
}
