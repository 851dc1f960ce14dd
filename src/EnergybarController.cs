/*
 * Runs the player's energy bar and the enemy's energy counter on scaled time. Each FixedUpdate
 * fills one accumulator per side. A full player period lights the next EnergyArray slot, bumps
 * EnergyValue and plays a sound, while the bar slides right continuously in between; a full enemy
 * period raises Gamemanager.EnergyEnemy. Both sides stop at MaxEnergy, where the player side can
 * start the FloatingImage after a delay. Other code spends energy through DecreaseEnergy, which
 * needs Start to have set _rect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MEC;
using DG.Tweening;

public class EnergybarController : MonoBehaviour
{

    public RectTransform EnergyBackground;
    public int MaxEnergy = 10;
    public Text NumberEnergy;
    [Header ("")]
    public float TimeToHaveOneEnergy = 1;

    public float TimeToHaveOneEnergyEnemy = 1;



    public int Times;

    public GameObject[] EnergyArray;

    [Header ("Sound")]
    public AudioClip _audio;
    public float _volume = 0.6f;

    private int _time;
    private float _count;

    private Vector3 _increase;
    private float _maxValue;
    private float _minvalue;
    private int _energyValue;
    public int Current = 8;
    public int CurrentEnergyEnemy = 8;

    public int EnergyValue
    {
        get
        {
            return _energyValue;
        }

        private set
        {
            _energyValue = value;
        }
    }


    public FloatingImage Floating;

    public float TimeDelayFloating = 1;
    float _countOfEnemy;
    CoroutineHandle CoHandle;
    private bool IsFloating;
    public bool AllowFloating;
    void Start ()
    {
        _energyValue = Current;
        Singleton<Gamemanager>.Instance.EnergyEnemy = CurrentEnergyEnemy;
        NumberEnergy.text = Current +"";
        _rect = GetComponent<RectTransform>();
        _maxValue = EnergyBackground.transform.localPosition.x;
        _minvalue = EnergyBackground.transform.localPosition.x - EnergyBackground.rect.width;
        // Bar travel per energy unit, e.g. a 300-wide background with MaxEnergy 10 gives 30.
        _increase = new Vector3(EnergyBackground.rect.width / MaxEnergy, 0,0);
    }
	
	void FixedUpdate ()
    {
        if (StaticDatagame.IsPause) return;
        if (_count < TimeToHaveOneEnergy)
        {
            // At full energy _count stops growing, so the bar holds still and IsFloating lets the
            // floating coroutine start only once.
            if (_energyValue == MaxEnergy)
            {
                if (!IsFloating && AllowFloating)
                {
                    IsFloating = true;
                    CoHandle = Timing.RunCoroutine(WaitForStartFloating().CancelWith(gameObject), "FT");
                }
            }
            else
            {
                _count += StaticDatagame.ScaleTime * Time.deltaTime;
                _rect.localPosition += _increase * StaticDatagame.ScaleTime * Time.deltaTime / TimeToHaveOneEnergy;
            }
        }
        else
        {
            if (_energyValue == MaxEnergy)
            {
                if (!IsFloating && AllowFloating)
                {
                    IsFloating = true;
                    CoHandle = Timing.RunCoroutine(WaitForStartFloating().CancelWith(gameObject), "FT");
                }
            }
            else
            {
                // The slot index is the value before the increment, so going from 3 to 4 activates
                // slot 3; EnergyArray needs MaxEnergy entries.
                EnergyArray[_energyValue].SetActive(true);
                _energyValue++;
                UpdateNumberDisplay(EnergyValue, EnergyValue - 1);
                Singleton<Gamemanager>.Instance.PlayAudio(_audio, _volume, this.transform.position);



            }
            // Subtracting instead of zeroing keeps the overshoot, e.g. 1.02 with a period of 1
            // leaves 0.02.
            _count -= TimeToHaveOneEnergy;
        }

        if (_countOfEnemy < TimeToHaveOneEnergyEnemy)
        {
            if (Singleton<Gamemanager>.Instance.EnergyEnemy == MaxEnergy)
            {
                return;
            }
            _countOfEnemy += StaticDatagame.ScaleTime * Time.deltaTime;
        }
        else
        {
            if (Singleton<Gamemanager>.Instance.EnergyEnemy != MaxEnergy)
            {
                Singleton<Gamemanager>.Instance.EnergyEnemy += 1;
            }
            _countOfEnemy -= TimeToHaveOneEnergyEnemy;
        }
    }

    public IEnumerator<float> WaitForStartFloating()
    {
       yield return Timing.WaitForSeconds(TimeDelayFloating);
        // Rechecked after the delay since AllowFloating may change meanwhile.
        if (AllowFloating)
        {
            Floating.Play();
        }
    }




    Vector3 DistanceDecrease(float point)
    {
        // Moves the bar left by the spent share of its width, e.g. 3 of 10 on a 300-wide bar is
        // 90; the value drops by the truncated integer.
        Vector3 temp = new Vector3(point/MaxEnergy * EnergyBackground.rect.width, 0, 0);
        _rect.localPosition -= temp;
        _energyValue -= (int)point;
        return temp;
    }

    void Disable(int point)
    {
        // Hides the top point slots, e.g. value 7 and point 3 hide slots 4 to 6; it reads
        // _energyValue, so it must run before DistanceDecrease lowers it.
        for (int i = _energyValue - point; i < _energyValue; i++)
        {
            EnergyArray[i].SetActive(false);
        }
    }

    private RectTransform _rect;
    public void DecreaseEnergy(float point)
    {
        // Spending energy cancels a pending or playing floating effect so it can start again at
        // the next full bar.
        if (AllowFloating)
        {
            Floating.Stop();
            Timing.KillCoroutines(CoHandle);
            IsFloating = false;
        }
        else if (TutorialController.Instance.StateTutorial == EStateTutorials.PLAYING && !Singleton<Gamemanager>.Instance.InitialData.IsSkipTutorial)
        {
            // Only with floating disabled during an unskipped tutorial: each six-mode button whose
            // enemy icon is hidden gets its arrow guide shown.
            for (int i = 0; i < Singleton<GuiLevelController>.Instance.tutorial.SixModeController._enemySixModeButtonClickControllerArray.Length; i++)
            {
                if (Singleton<GuiLevelController>.Instance.tutorial.SixModeController._enemySixModeButtonClickControllerArray[i].EnemyIcon.gameObject.activeSelf)
                {
                    Singleton<GuiLevelController>.Instance.tutorial.ListArrowGuide[i].SetActive(false);
                }
                else
                {
                    Singleton<GuiLevelController>.Instance.tutorial.ListArrowGuide[i].SetActive(true);
                }

            }
        }
        Disable((int)point);
        DistanceDecrease(point);
        // The old value is passed as the start so SlidingNumber animates downward from what was
        // shown.
        UpdateNumberDisplay(EnergyValue, EnergyValue + (int)point);
    }

    public void UpdateNumberDisplay(int des, int init)
    {
        NumberEnergy.GetComponent<SlidingNumber>().SetNum(des, init);
    }
}
