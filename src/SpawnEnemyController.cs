/*
 * Turns presses on one card slot into spawns. A tap or drag on a unit card creates a player unit
 * at the player's start point. A spell card is cast either by tapping it and then tapping the
 * ChooseArea, or by dragging a copy of it (CardToMove) and releasing it. MyUpdate, started from
 * Awake, reads the first touch and then the mouse in the same frame, and both paths share the
 * press state fields. LastFingerId records who owns the press: -1 for nobody, a finger id, or 255
 * for the mouse. Tutorial checks along the way show or hide the thunder guide arrow and call
 * SetUpSpellTutorial once the obligatory spell step is cast.
 */
using CnControls;
using DG.Tweening;
using MEC;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpawnEnemyController : BaseInputHelper
{
    /// <summary>
    /// The card's own screen rectangle; a press that begins inside it selects this card.
    /// </summary>
    public RectTransform TouchZone;

    private float _lastXPosition;

    private bool _done;

    /// <summary>
    /// Last unit created by releasing a unit card; it is null when CreatGameObject returned null.
    /// </summary>
    public Transform _target;
    private EnemyButtonClickController _click;

    /// <summary>
    /// True once the current press has moved more than LengthToMove vertically, which turns it from
    /// a tap into a drag of CardToMove.
    /// </summary>
    private bool _isMove;
    /// <summary>
    /// World point where the current press began; the drag threshold is measured from it.
    /// </summary>
    private Vector2 _lastPosition;

    /// <summary>
    /// Vertical distance in world units a press must travel before it counts as a drag; with 1.0, a
    /// press that began at y 2.0 becomes a drag once it passes above 3.0 or below 1.0.
    /// </summary>
    public float LengthToMove = 1.0f;

    /// <summary>
    /// World point of the previous drag frame; each frame moves CardToMove by the difference to the
    /// new point.
    /// </summary>
    private Vector2 _nextPosition;
    /// <summary>
    /// True after a spell card was released without dragging; the next press in ChooseArea casts
    /// there, and a new press on the card cancels the choice.
    /// </summary>
    private bool _isChoose;

    private bool _isDialog;

    protected override void Awake()
    {
        // Base setup runs before the coroutine starts reading input.
        base.Awake();
        _click = GetComponent<EnemyButtonClickController>();
        // MyUpdate runs through UltiGenerics._EmulateUpdate on a MEC coroutine, and CancelWith
        // ends it together with this GameObject, so a destroyed or deactivated card stops polling
        // input.
        Timing.RunCoroutine(UltiGenerics._EmulateUpdate(MyUpdate, this).CancelWith(gameObject));
    }

    void MyUpdate()
    {
        // While paused, no input is read at all, neither touch nor mouse.
        if (StaticDatagame.IsPause)
            return;

        if (Input.touchCount > 0)
        {
            // Only the first touch is examined; other fingers are ignored.
            Touch touch = Input.GetTouch(0);
            // PointerEventDataCache.position carries the screen point for the world conversions
            // below.
            PointerEventDataCache.position = touch.position;
            // A new press on this card claims it only when no other press already owns it
            // (LastFingerId is -1).
            if (RectTransformUtility.RectangleContainsScreenPoint(TouchZone, touch.position, UiRootCamera) &&
                touch.phase == TouchPhase.Began && LastFingerId == -1)
            {
                _lastPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                // While EnemyIcon is shown the press is dropped without being claimed. Its later
                // Moved and Ended phases then never match LastFingerId and are ignored.
                if (_click.EnemyIcon.gameObject.activeSelf)
                    return;
                // A second press on a spell card that is already chosen cancels the choice instead
                // of starting a new press.
                if (_isChoose)
                {
                    if (_click.IsSpell)
                    {
                        _click.Spell();
                        // In the ranking tutorial's obligatory Battle2 step, cancelling also hides
                        // the thunder arrow and locks the first three battle cards.
                        if (TutorialController.Instance.StateTutorial == EStateTutorials.INPROGRESS &&
                            TutorialController.Instance.Step == TutorialController.StepProgress.Battle2 &&
                            TutorialController.Instance.ExistObligatory)
                        {
                            GuiLevelController.Instance.tutorial.ArrowGuideThunder.SetActive(false);
                            for (var i = 0; i < 3; i++)
                                GuiLevelController.Instance.tutorial.ListCardBattle[i].Lock();
                        }
                    }
                    _isChoose = false;
                }
                else
                {
                    // Pressing a spell card calls Spell and plays its sound at press time; the
                    // cast itself waits for the release or a ChooseArea press.
                    if (_click.IsSpell)
                    {
                        if (SceneManager.GetActiveScene().name == "GameplayTutorial" &&
                            TutorialController.Instance.Step == TutorialController.StepProgress.Battle2)
                            GuiLevelController.Instance.tutorial.ArrowGuideThunder.SetActive(true);
                        _click.PlaySound();
                        _click.Spell();
                        _isDialog = true;
                    }
                    // Claims the press for this finger, so only that finger's Moved and Ended
                    // phases are handled below.
                    LastFingerId = touch.fingerId;
                }
                // Returning here skips the mouse section for this frame.
                return;
            }
            else if (RectTransformUtility.RectangleContainsScreenPoint(GuiLevelController.Instance.ChooseArea,
                touch.position, UiRootCamera) && touch.phase == TouchPhase.Began)
            {
                // A press in ChooseArea does nothing unless a spell was chosen first.
                if (_isChoose)
                {
                    // Casting during the obligatory tutorial spell step ends that step before the
                    // spell is created.
                    if (SceneManager.GetActiveScene().name == "GameplayTutorial" &&
                        TutorialController.Instance.Step == TutorialController.StepProgress.Battle2 &&
                        TutorialController.Instance.ExistObligatory)
                        SetUpSpellTutorial();
                    // _isChoose is true here, so TaskOnClick always receives false.
                    _click.TaskOnClick(!_isChoose);
                    _click.Spell();
                    // The spell lands at the tapped x but always at the player start point's y,
                    // with z 0.
                    var TargetPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                    var position = new Vector3(TargetPosition.x, Gamemanager.Instance.StartPointPlayer.y, 0);
                    var target = Gamemanager.Instance.CreatGameObject(position, _click.IdEnemy,
                        CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);
                    // The created object must carry both BaseSpell and Character, because both are
                    // fetched without checks.
                    if (target != null)
                        target.GetComponent<BaseSpell>()
                            .Active(new Vector2(0, 0), target.GetComponent<Character>().Data.KindofEnemy);
                    _isChoose = false;
                    // Doplay acts only during the tutorial intro step.
                    Doplay();
                }
                return;
            }
            else if (touch.phase == TouchPhase.Ended && touch.fingerId == LastFingerId)
            {
                if (_click.IsSpell)
                {
                    // A dragged spell is cast only if it is released while the copy's border lies
                    // within one border width horizontally and one border height vertically of
                    // this card's border (see IsTrigger). Otherwise nothing is created, and the
                    // press still ends below.
                    if (_isMove)
                    {
                        if (IsTrigger(
                            GuiLevelController.Instance.CardToMove.GetComponent<EnemyButtonClickController>().Boder
                                .GetComponent<RectTransform>().localPosition,
                            _click.Boder.GetComponent<RectTransform>().localPosition,
                            _click.Boder.GetComponent<RectTransform>().rect.width,
                            _click.Boder.GetComponent<RectTransform>().rect.height))
                        {
                            if (SceneManager.GetActiveScene().name == "GameplayTutorial" &&
                                TutorialController.Instance.Step == TutorialController.StepProgress.Battle2 &&
                                TutorialController.Instance.ExistObligatory)
                                SetUpSpellTutorial();
                            // _isMove is true here, so TaskOnClick receives false, as in the
                            // ChooseArea cast.
                            _click.TaskOnClick(!_isMove);
                            _click.Spell();
                            // The drop x comes from CardToMove's world position; y is again the
                            // player start point.
                            var position = new Vector3(GuiLevelController.Instance.CardToMove.position.x,
                                Gamemanager.Instance.StartPointPlayer.y, 0);
                            var target = Gamemanager.Instance.CreatGameObject(position, _click.IdEnemy,
                                CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);
                            if (target != null)
                                target.GetComponent<BaseSpell>()
                                    .Active(new Vector2(0, 0), target.GetComponent<Character>().Data.KindofEnemy);
                        }
                        else
                        {
                            print("tt");
                        }
                    }
                    else
                    {
                        // A release without a drag selects the spell; the cast then waits for a
                        // ChooseArea press.
                        _isChoose = true;
                    }
                }
                else
                {
                    // Unit cards spawn on release at the fixed player start point, whether the
                    // press was a tap or a drag; the drop position is not used.
                    _target = Gamemanager.Instance.CreatGameObject(Gamemanager.Instance.StartPointPlayer, _click.IdEnemy,
                        CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);
                    if (_target != null)
                        _target.GetComponent<Character>().Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                    _click.TaskOnClick(true);
                    Doplay();
                }

                // Every release ends the press: CardToMove is parked at local x -1000, the drag
                // flag is cleared and the card is free for a new press.
                GuiLevelController.Instance.CardToMove.localPosition = new Vector3(-1000, 0, 0);
                _isMove = false;
                LastFingerId = -1;
                return;
            }
            else if (touch.phase == TouchPhase.Moved && touch.fingerId == LastFingerId)
            {
                if (!_isMove)
                {
                    _nextPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                    // Only vertical distance counts toward the threshold; horizontal movement
                    // never starts a drag.
                    if (Mathf.Abs(_nextPosition.y - _lastPosition.y) > LengthToMove)
                    {
                        _isMove = true;
                        // The dragged copy starts exactly over this card and takes its icon,
                        // colour icon, type and level text.
                        GuiLevelController.Instance.CardToMove.localPosition = _click.transform.localPosition;
                        GuiLevelController.Instance.CardToMove.GetComponent<EnemyButtonClickController>().Intial(
                            _click.EnemyIcon.sprite, _click.EnemyIconColor.sprite, _click.Type, _click.Level.text);
                    }
                }
                else
                {
                    // Moves the copy by this frame's world-space delta instead of snapping it to
                    // the finger, so the original grab offset is kept.
                    Vector2 position = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position) -
                                       (Vector3) _nextPosition;
                    GuiLevelController.Instance.CardToMove.position += (Vector3) position;
                    _nextPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                }
            }
        }

        // Not every touch case returns above: Moved frames and unmatched touches fall through. In
        // those frames the mouse section below also runs, with the cached position overwritten by
        // the mouse position.
        PointerEventDataCache.position = Input.mousePosition;

        // The mouse section repeats the touch logic, with button states in place of touch phases,
        // but tests ChooseArea before the card's TouchZone.
        if (RectTransformUtility.RectangleContainsScreenPoint(GuiLevelController.Instance.ChooseArea,
                PointerEventDataCache.position, UiRootCamera) && Input.GetMouseButtonDown(0))
        {
            if (_isChoose)
            {
                if (SceneManager.GetActiveScene().name == "GameplayTutorial" &&
                    TutorialController.Instance.Step == TutorialController.StepProgress.Battle2 &&
                    TutorialController.Instance.ExistObligatory)
                    SetUpSpellTutorial();
                _click.TaskOnClick(!_isChoose);
                _click.Spell();
                var TargetPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                var position = new Vector3(TargetPosition.x, Gamemanager.Instance.StartPointPlayer.y, 0);
                var target = Gamemanager.Instance.CreatGameObject(position, _click.IdEnemy,
                    CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);

                if (target != null)
                    target.GetComponent<BaseSpell>()
                        .Active(new Vector2(0, 0), target.GetComponent<Character>().Data.KindofEnemy);
                _isChoose = false;
                Doplay();
            }
        }
        else if (RectTransformUtility.RectangleContainsScreenPoint(TouchZone, PointerEventDataCache.position,
                     UiRootCamera) && Input.GetMouseButtonDown(0))
        {
            _lastPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
            if (_click.EnemyIcon.gameObject.activeSelf)
                return;
            if (_isChoose)
            {
                if (_click.IsSpell)
                {
                    _click.Spell();
                    if (TutorialController.Instance.StateTutorial == EStateTutorials.INPROGRESS &&
                        TutorialController.Instance.Step == TutorialController.StepProgress.Battle2 &&
                        TutorialController.Instance.ExistObligatory)
                    {
                        GuiLevelController.Instance.tutorial.ArrowGuideThunder.SetActive(false);
                        for (var i = 0; i < 3; i++)
                            GuiLevelController.Instance.tutorial.ListCardBattle[i].Lock();
                    }
                }
                _isChoose = false;
            }
            else
            {
                if (_click.IsSpell)
                {
                    if (SceneManager.GetActiveScene().name == "GameplayTutorial" &&
                        TutorialController.Instance.Step == TutorialController.StepProgress.Battle2)
                        GuiLevelController.Instance.tutorial.ArrowGuideThunder.SetActive(true);
                    _click.PlaySound();
                    _click.Spell();
                }
                // 255 marks the mouse as the owner of the press, and the release and hold branches
                // below act only while it is set. Unlike the touch path, this branch does not
                // first require LastFingerId to be -1.
                LastFingerId = 255;
            }
        }
        else if (Input.GetMouseButtonUp(0) && LastFingerId == 255)
        {
            if (_click.IsSpell)
            {
                if (_isMove)
                {
                    if (IsTrigger(
                        GuiLevelController.Instance.CardToMove.GetComponent<EnemyButtonClickController>().Boder
                            .GetComponent<RectTransform>().localPosition,
                        _click.Boder.GetComponent<RectTransform>().localPosition,
                        _click.Boder.GetComponent<RectTransform>().rect.width,
                        _click.Boder.GetComponent<RectTransform>().rect.height))
                    {
                        if (SceneManager.GetActiveScene().name == "GameplayTutorial" &&
                            TutorialController.Instance.Step == TutorialController.StepProgress.Battle2 &&
                            TutorialController.Instance.ExistObligatory)
                            SetUpSpellTutorial();
                        _click.TaskOnClick(!_isMove);
                        _click.Spell();
                        var position = new Vector3(GuiLevelController.Instance.CardToMove.position.x,
                            Gamemanager.Instance.StartPointPlayer.y, 0);
                        var target = Gamemanager.Instance.CreatGameObject(position, _click.IdEnemy,
                            CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);
                        if (target != null)
                            target.GetComponent<BaseSpell>()
                                .Active(new Vector2(0, 0), target.GetComponent<Character>().Data.KindofEnemy);
                    }
                    else
                    {
                        print("tt");
                    }
                }
                else
                {
                    _isChoose = true;
                }
            }
            else
            {
                _target = Gamemanager.Instance.CreatGameObject(Gamemanager.Instance.StartPointPlayer, _click.IdEnemy,
                    CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);
                if (_target != null)
                    _target.GetComponent<Character>().Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                _click.TaskOnClick(true);
                Doplay();
            }

            // Same reset as the touch release: park the copy, clear the drag and free the card.
            GuiLevelController.Instance.CardToMove.localPosition = new Vector3(-1000, 0, 0);
            _isMove = false;
            LastFingerId = -1;
        }
        else if (Input.GetMouseButton(0) && LastFingerId == 255)
        {
            if (!_isMove)
            {
                _nextPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                if (Mathf.Abs(_nextPosition.y - _lastPosition.y) > LengthToMove)
                {
                    _isMove = true;
                    GuiLevelController.Instance.CardToMove.localPosition = _click.transform.localPosition;
                    GuiLevelController.Instance.CardToMove.GetComponent<EnemyButtonClickController>().Intial(
                        _click.EnemyIcon.sprite, _click.EnemyIconColor.sprite, _click.Type, _click.Level.text);
                }
            }
            else
            {
                Vector2 position = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position) -
                                   (Vector3) _nextPosition;
                GuiLevelController.Instance.CardToMove.position += (Vector3) position;
                _nextPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
            }
        }
    }

    /// <summary>
    /// Ends the obligatory Battle2 spell step. Clearing ExistObligatory makes every later check for
    /// that step fail, so this runs once per step. It then returns slot 3 to Normal, hides the
    /// arrow and BackScene, and calls the tutorial's ResetAllCard, ResetFrozenAllMap and
    /// RestoreCooldownCard before ContinuteCoroutineGp resumes its flow.
    /// </summary>
    private static void SetUpSpellTutorial()
    {
        TutorialController.Instance.ExistObligatory = false;
        GuiLevelController.Instance.tutorial.ArrowGuideThunder.SetActive(false);
        GuiLevelController.Instance.tutorial.StateListCardBattle2[3] =
            BattleTutorialController.StateSlotCard.Normal;
        GuiLevelController.Instance.tutorial.ResetAllCard(3);
        GuiLevelController.Instance.tutorial.ResetFrozenAllMap();
        GuiLevelController.Instance.tutorial.RestoreCooldownCard(3);
        GuiLevelController.Instance.tutorial.BackScene.SetActive(false);
        GuiLevelController.Instance.tutorial.ContinuteCoroutineGp();
    }

    /// <summary>
    /// Plays this card's DOTweenAnimation only in the GameplayTutorial scene during the Battle1 step,
    /// and only when that component exists.
    /// </summary>
    private void Doplay()
    {
        if (SceneManager.GetActiveScene().name == "GameplayTutorial" &&
            TutorialController.Instance.Step == TutorialController.StepProgress.Battle1 &&
            GetComponent<DOTweenAnimation>())
            GetComponent<DOTweenAnimation>().DOPlay();
    }

    private void DoSpellCrazy(string _idAnim, bool isPause = false)
    {
    }

    /// <summary>
    /// Overlap test on centre distances: returns true when both axes are strictly closer than width
    /// and height. For vec (30, 10), target (0, 0), width 40 and height 60, we get 30 &lt; 40 and
    /// 10 &lt; 60, so the result is true; at an x distance of exactly 40 it is false.
    /// </summary>
    public bool IsTrigger(Vector2 vec, Vector2 targetPosition, float width, float height)
    {
        if (Mathf.Abs(vec.x - targetPosition.x) < width && Mathf.Abs(vec.y - targetPosition.y) < height)
            return true;
        return false;
    }
}
