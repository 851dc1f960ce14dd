/*
 * Plays a lightning attack from one unit to a target and can chain it to a second target. Active
 * aims the Lightning bolt and schedules the damage and freezes, and Update hides the bolt when
 * time runs out or the first target dies. Both targets are expected to carry this component too,
 * because their EndLightning objects are the bolt endpoints.
 */
using DigitalRuby.ThunderAndLightning;
using MEC;
using UnityEngine;

public class ThunderLightningSkillController : MonoBehaviour
{
	private float _activeTime;
	private bool _isRunning;
	private float t;
	private CharacterData.KindOfEnemy _kindOfEnemy;
    private Transform Root;
    private float RateCastingAttack;
    private float DistanceAffect;
    private float CountAffect;
    private float DamageReductionAffect;
    private GameObject ThunderLightning;
    private GameObject Lightning;
    private Transform root;
	public GameObject EndLightning;
	public Transform target1;
	public Transform target2;
	private void Update()
	{
		if (_isRunning)
		{
			// The bolt is hidden after _activeTime seconds, or earlier once target1's health drops
			// to zero or below.
			if (t < _activeTime)
			{
				t += Time.deltaTime;
				if (target1.GetComponent<Character>().Data.CurrentHealth <= 0)
				{
					_isRunning = false;
					t = 0;
					Lightning.SetActive(false);
				}
			}
			else
			{
				
				_isRunning = false;
				t = 0;
				Lightning.SetActive(false);
			}
		}
	}
    /// <summary>
    /// Timeline after the call: the bolt appears at DelayTimeActive, the main hit lands 0.25 s
    /// later, and a chained hit lands 0.15 s after that.
    /// </summary>
    public void Active(float ActiveTime, CharacterData.KindOfEnemy kindEnemy, float rateCastingAttack, float distanceAffect, float countAffect, float dameReductionAffect, GameObject thunderLightning,GameObject Lightning, Transform target, float DelayTimeActive,float TimeFrozen, Transform target2)
    {
        _isRunning = true;
        t = 0;
        _activeTime = ActiveTime;
        _kindOfEnemy = kindEnemy;
        RateCastingAttack = rateCastingAttack;
        DistanceAffect = distanceAffect;
        DamageReductionAffect = dameReductionAffect;
        ThunderLightning = thunderLightning;
        CountAffect = countAffect;
        // The Lightning parameter shadows the field, so this.Lightning is needed to store it.
        this.Lightning = Lightning;
        this.target1 = target;
        this.target2 = target2;
        if (target != null)
        {
            // Without an EndLightning on the target nothing is scheduled, though the timer in
            // Update still runs.
            if(target.GetComponent<ThunderLightningSkillController>().EndLightning != null)
            {
                Lightning.GetComponent<LightningBoltPrefabScript>().Destination = target.GetComponent<ThunderLightningSkillController>().EndLightning;
                try
                {
                    Timing.CallDelayed(DelayTimeActive, () =>
                    {
                        Lightning.SetActive(true);
                        Timing.CallDelayed(0.25f, () =>
                        {
                            // Each delayed step rechecks health, so a target that died in the
                            // meantime takes no further hits.
                            if (target.GetComponent<Character>().Data.CurrentHealth > 0)
                            {
                                target.GetComponent<Health>().Damage((int)this.GetComponent<Character>().Data.AttackDamge, _kindOfEnemy, false);
                                if(target2 != null)
                                {
                                    // The first target is frozen and the chain bolt spawned only
                                    // when a second target exists and the first target survived
                                    // the hit.
                                    if (target.GetComponent<Character>().Data.CurrentHealth > 0)
                                    {
                                        target.GetComponent<FrozenControllerCharacter>().Active(TimeFrozen);
                                        GameObject _go = Instantiate(ThunderLightning, Vector3.zero, Quaternion.identity);
                                        _go.transform.SetParent(target, false);
                                        _go.GetComponent<LightningBoltPrefabScript>().Source = target.GetComponent<ThunderLightningSkillController>().EndLightning;
                                        _go.GetComponent<LightningBoltPrefabScript>().Destination = target2.GetComponent<ThunderLightningSkillController>().EndLightning;
                                        // The +0.25 and -0.25 cancel, so the chain bolt lives
                                        // _activeTime - DelayTimeActive seconds. The field is read
                                        // when this runs, so a newer Active call changes that
                                        // length.
                                        Timing.CallDelayed(_activeTime - 0.25f - DelayTimeActive + 0.25f, () =>
                                        {
                                        
                                            Destroy(_go);
                                        });
                                        Timing.CallDelayed(0.15f, () => {
                                            if (target2 != null)
                                            {
                                                // The chained hit is reduced by
                                                // DamageReductionAffect percent and truncated: 75
                                                // damage with 30 gives 75 * 0.7 = 52.5, dealt as 52.
                                                target2.GetComponent<Health>().Damage((int)(this.GetComponent<Character>().Data.AttackDamge * (1 - DamageReductionAffect / 100)), _kindOfEnemy, false);
                                                if (target2.GetComponent<Character>().Data.CurrentHealth > 0)
                                                {
                                                    target2.GetComponent<FrozenControllerCharacter>().Active(TimeFrozen);   
                                                }   
                                            }
                                        });
                                    }
                                }
                            }
                        });
                    });
                }
                catch
                {

                }
            }
        }
        root = Root;
    }
}
