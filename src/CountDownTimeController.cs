/*
 * Runs the reload overlay on an enemy button. While _isRunning is false, FixedUpdate adds scaled
 * time to _count and shrinks the RectTransform's y scale from 1 to 0; at zero it sets _isRunning
 * true and _count back to 0. While _isRunning is true, it only checks whether the energy bar holds
 * at least CurrentMana, then hides the enemy icon and restarts the IdAnimation tween, or shows the
 * icon in spell mode. ResetSixMode and SetUp write _rect, so Start or Init must run first.
 */
using UnityEngine;
public class CountDownTimeController : MonoBehaviour
{
    public float CountDownTime;
    [HideInInspector]
    public float CurrentMana;

    [HideInInspector]
    public RectTransform _rect;

    private bool _isRunning;
    public float _count;
    public float Count
    {
        get { return _count; }
        set { _count = value; }
    }
    private bool _isSpellMode;
    public bool IsSpellMode
    {
        get
        {
            return _isSpellMode;
        }

        set
        {
            _isSpellMode = value;
        }
    }

    [Header("ID Animation")]
    public string IdAnimation;

    public bool IsRunning
    {
        get
        {
            return _isRunning;
        }
        set
        {
            _isRunning = value;
        }
    }

    void Start ()
    {
        _rect = GetComponent<RectTransform>();
        _isRunning = true;
        // Starts in the finished state with the overlay collapsed, so the button is ready at once.
        _rect.localScale = new Vector3(1,0,1);
    }

    public void Init()
    {
        _rect = GetComponent<RectTransform>();
        ResetSixMode();
        _isRunning = false;
        // ResetSixMode briefly sets full scale; with _isRunning false, the next tick restarts the
        // countdown from zero and redraws the overlay near full height.
        _rect.localScale = new Vector3(1, 0, 1);
    }
	void FixedUpdate ()
    {
        if (StaticDatagame.IsPause) return;
        if(_isRunning)
        {
            

            // Polled on every tick once finished; nothing changes here while energy is below
            // CurrentMana.
            if (Singleton<GuiLevelController>.Instance.EnergyBarController.EnergyValue >= CurrentMana)
            {
                if (!_isSpellMode)
                {
                    GetComponentInParent<EnemyButtonClickController>().EnemyIcon.gameObject.SetActive(false);
                    GetComponentInParent<EnemyButtonController>().GetComponent<DotweenController>().RestartAnimation(IdAnimation);        
                }
                else
                {
                    GetComponentInParent<EnemyButtonClickController>().EnemyIcon.gameObject.SetActive(true);
                }
            }
            return;
        }
        if(_count < CountDownTime)
        {
            _count += Time.deltaTime * StaticDatagame.ScaleTime;
            // Overlay height is 1 minus the elapsed fraction, e.g. CountDownTime 4 and _count 1
            // give y 0.75.
            _rect.localScale = new Vector3(1, 1, 1) - new Vector3(0, (_count/CountDownTime), 0);
            if (_rect.localScale.y <= 0)
            {
                _rect.localScale = new Vector3(1, 0, 1);
                if (Singleton<GuiLevelController>.Instance.EnergyBarController.EnergyValue >= CurrentMana)
                {
                    if (!GetComponentInParent<EnemyButtonController>().CheckSpellIsActive())
                    {
                        GetComponentInParent<EnemyButtonClickController>().EnemyIcon.gameObject.SetActive(false);
                        GetComponentInParent<EnemyButtonController>().GetComponent<DotweenController>().RestartAnimation(IdAnimation);
                    }
                }
                _isRunning = true;
                _count = 0;
                
            }
        }
        else
        {
            // Reached when _count already meets CountDownTime, e.g. CountDownTime 0; it finishes
            // without the energy check.
            _isRunning = true;
            _count = 0;
        }
    }
    public void Reset()
    {
        _isRunning = false;
    }

    public void ResetSixMode()
    {
        _count = 0;
        _rect.localScale = new Vector3(1,1,1);
    }
    public void SetUp(float _reloadTime)
    {
        
        CountDownTime = _reloadTime;
        ResetSixMode();
    }
}
