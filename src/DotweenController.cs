/*
 * Holds tween and UI helpers that animation events and other scripts call. PlaySequence and
 * PlaySequenceCard1 build one-shot DOTween sequences that kill themselves on completion. The
 * id-based methods pause, play or restart every tween that shares an id. Most reward methods
 * expect a RewardChest on this object's parent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DotweenController : MonoBehaviour
{
    public Sequence PlaySequence(GameObject go, AnimationCurve easeCurve, GameObject effect = null)
    {
        Sequence mySequence = DOTween.Sequence();
        // The position is punched up 50 units over 0.5 s with vibrato 1 and elasticity 0, so it
        // makes one rise and return, shaped by easeCurve.
        mySequence.Append(
            go.transform.DOPunchPosition(new Vector3(0, 50, 0), 0.5f, 1, 0f)
                .SetEase(easeCurve)
        );
        mySequence.SetLoops(1)
            .SetRelative(false);
        mySequence.OnComplete(() =>
        {
            if (effect != null)
            {
                EnableObject(effect);
            }

            mySequence.Kill(false);
        });
        mySequence.Play();
        return mySequence;
    }
    public Sequence PlaySequenceCard1(GameObject go, bool HaveSfx = false, AudioClip sfx = null)
    {
        Sequence mySequence = DOTween.Sequence();
        // SetEase is applied to the returned sequence, not to the punch tween. The punch scales by
        // 0.1 over 0.25 s with vibrato 4.
        mySequence.Append(
            go.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 1), 0.25f, 4, 1)
        ).SetEase(Ease.InOutQuad);
        mySequence.SetLoops(1)
            .SetRelative(false);
        mySequence.OnComplete(() =>
        {
            if (HaveSfx && sfx != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(sfx, go.transform.position, false);
            }

            // The scale is snapped back to one, so any leftover punch offset is cleared.
            go.transform.localScale = Vector3.one;
            mySequence.Kill(false);
        });
        mySequence.Play();
        return mySequence;
    }
    public void StopSequence(Sequence seq)
    {
        seq.Kill(false);    
    }
    public void PauseAniamtion(string IdAnimation)
    {
        DOTween.Pause(IdAnimation);
    }
    public void PauseAllAnimmation(Transform t)
    {
        DOTween.Pause(t);
    }
    public void RestartAnimation(string IdAnimation)
    {
        DOTween.Restart(IdAnimation);
    }
    public void PlayAnimation(string IdAnimation)
    {
        DOTween.Play(IdAnimation);
    }

    public void EnableObject(GameObject _object)
    {
        // EnableObject checks activeInHierarchy, so a child under an inactive parent still gets
        // SetActive(true).
        if (_object.activeInHierarchy)
        {
            return;
        }
        _object.SetActive(true);
    }
    public void DisableObject(GameObject _object)
    {
        if (!_object.activeInHierarchy)
        {
            return;
        }
        _object.SetActive(false);
    }
    public void DestroyObject(GameObject _object)
    {
        // Until the chest reports it is fully opened, the next reveal is played. After that, the
        // last shown card is destroyed and its reference cleared. This object is destroyed either
        // way.
        if (!_object.transform.parent.GetComponent<RewardChest>().CheckDoneOpenChest())
        {
            _object.transform.parent.GetComponent<RewardChest>().NextPlay();
        }
        else
        {
            Destroy(_object.transform.parent.GetComponent<RewardChest>().PreviousCardShow.gameObject);
            _object.transform.parent.GetComponent<RewardChest>().PreviousCardShow = null;
        }
        Destroy(_object);
    }
    public void DestroyDamageText(GameObject  _object)
    {
        Destroy(_object);
    }
    public void Next()
    {
        // The chest is found by the object name "Win".
        GameObject.Find("Win").GetComponent<RewardChest>().NextPlay2();
    }
    public void NextForShop()
    {
       Singleton<GuiMenuController>.Instance.ShopBuyChestObject.GetComponentInChildren<RewardChestInShop>().NextPlay2();
    }
    public void SetInteracable()
    {
        var interactable = this.transform.parent.GetComponent<RewardChest>().ChestAnimation.interactable;
        // Both the chest animation and the chest's Button are set to the inverse of the
        // animation's current state, which keeps them in step.
        this.transform.parent.GetComponent<RewardChest>().ChestAnimation.interactable = !interactable;
        this.transform.parent.GetComponent<RewardChest>().gameObject.GetComponent<Button>().interactable = !interactable;
    }
    public void _Reset(GameObject g)
    {
        g.transform.localPosition = Vector3.zero;
        g.GetComponent<Text>().text = string.Empty;
    }
    public void ResetDotween(GameObject obj)
    {
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        obj.transform.localScale = Vector3.one;
    }
    public void DoneShow()
    {
        // Unlike the other methods, GetComponentInParent also searches this object itself.
        transform.GetComponentInParent<RewardChest>().IsDoneShow = true;
        transform.GetComponentInParent<RewardChest>().IsShowing = false;
    }
    public void CheckWhenDoneOpen()
    {
        transform.parent.GetComponent<RewardChest>().CheckDoneOpenChest();
    }
    public void ResetScale(GameObject go)
    {
        go.transform.localScale   = Vector3.one;
    }
    public void PlaySoundDot(AudioClip _clip)
    {
        // The clip plays at the local position, not the world position.
        Singleton<SoundManager>.Instance.PlaySound(_clip, transform.localPosition, false);
    }
    public void Test()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("FirstMenu");
    }
    public void SetActiveArrowTutorial(GameObject arrow)
    {
        EnemySixModeButtonClickController co = this.GetComponent<EnemySixModeButtonClickController>();
        // The tutorial arrow shows only while the enemy icon is inactive.
        if (co.EnemyIcon.gameObject.activeSelf)
        {
            arrow.SetActive(false);
        }
        else
        {
            arrow.SetActive(true);
        }
    }
}
