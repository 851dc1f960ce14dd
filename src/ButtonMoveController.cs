/*
 * Lets a card button be dragged by touch or mouse onto a slot of the current battle deck. A press
 * inside the button's rect records the start point and claims the pointer through LastFingerId.
 * Once the pointer has moved far enough sideways, a floating copy (CardToMove) is filled with this
 * card's data and follows the pointer, and the card scroll is turned off. On release,
 * BattleDeckController is asked for a slot under the copy; a hit updates the deck view, the user
 * data and the collection highlights, and a miss plays the card's return sequence. The
 * StaticDatagame flags IsTouchInCard and IsInTouch are shared between buttons so that a press on
 * one card is ignored while another card's drag is under way.
 */
using System;
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Both the touch path and the mouse path run inside one Update, and LastFingerId tells them apart:
/// -1 means free, a finger id means a touch owns the drag, and 255 means the mouse owns it.
/// </summary>
public class ButtonMoveController : BaseInputHelper
{
    /// <summary>
    /// Set in Awake from this object's own RectTransform. Presses that start outside it are
    /// ignored.
    /// </summary>
    [HideInInspector]
    public RectTransform TouchZone;
    /// <summary>
    /// Shown when a drag starts and hidden again on every release that follows a drag.
    /// </summary>
    public Transform Shadow;
    /// <summary>
    /// Passed to the return sequence when a drop finds no deck slot.
    /// </summary>
    public AudioClip clip;
    /// <summary>
    /// Played at the target slot on a successful drop. The tutorial step check sits inside the same
    /// null test, so it runs only when this clip is assigned.
    /// </summary>
    public AudioClip clipDoneDrag;

    /// <summary>
    /// When true, Update returns at once, so no drag can start, move or end.
    /// </summary>
    private bool _isActive;
    /// <summary>
    /// World-space press point. Only its x is used, for the drag threshold.
    /// </summary>
    private Vector2 _lastPosition;
    /// <summary>
    /// World-space pointer position from the previous frame while dragging. Each frame's copy
    /// movement is measured from it.
    /// </summary>
    private Vector2 _nextPosition;
    /// <summary>
    /// The threshold is applied to the horizontal world distance. Example: a press at x=1.0 and a
    /// pointer at x=4.5 gives 3.5 &gt; 3, so the drag starts; at x=3.9 the distance is 2.9 and
    /// nothing happens yet.
    /// </summary>
    public float Ylength = 3f;
    /// <summary>
    /// True from the frame the threshold is crossed until release. A release while it is false
    /// counts as a plain tap.
    /// </summary>
    private bool _isMove;
    public bool IsMove 
    { 
        get { return _isMove; } 
        set { _isMove = value; }
    }
    /// <summary>
    /// True while this instance owns the press. It lets this button keep working after it has set
    /// the shared flags itself.
    /// </summary>
    private bool _touch = false;

    protected override void Awake()
    {
        TouchZone = GetComponent<RectTransform>();
        base.Awake();
    }

    /// <summary>
    /// Passing true switches input handling off for this button, not on.
    /// </summary>
    public void SetActive(bool isActive)
    {
        _isActive = isActive;
    }

    public void MyReset()
    {
        return;
    }

    public void Update()
    {
        // Another button has claimed a press (IsTouchInCard) and moved it (IsInTouch), and this
        // button is not the owner, so it stays out of that drag.
        if (StaticDatagame.IsTouchInCard && _touch == false && StaticDatagame.IsInTouch)
        {
            return;
        }
        if (_isActive)
        {
            return;
        }
        // Only the first touch is examined, and any other finger is ignored.
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            PointerEventDataCache.position = touch.position;

            // A drag can only begin inside the zone, on the Began phase, while no pointer owns it.
            if (RectTransformUtility.RectangleContainsScreenPoint(TouchZone, PointerEventDataCache.position, UiRootCamera)
                && touch.phase == TouchPhase.Began
                && LastFingerId == -1)
            {
                _lastPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                StaticDatagame.IsTouchInCard = true;
                LastFingerId = touch.fingerId;
                _touch = true;
                return;
            }
            else if (touch.phase == TouchPhase.Ended && touch.fingerId == LastFingerId)
            {
                // Turns back on the scroll that was switched off when the drag started.
                GuiMenuController.Instance.CardScroll.enabled = true;
                StaticDatagame.IsTouchInCard = false;
                StaticDatagame.IsInTouch = false;
                _touch = false;
                LastFingerId = -1;
                // A tap that never crossed the threshold ends here, with no deck change.
                if (!IsMove)
                {
                    return;
                }
                IsMove = false;
                int enemyID = GetComponent<CardButtonController>().Infomation.EnemyId;
                // The slot is looked up from the copy's local position. Only the first returned id
                // is used.
                List<int> viTriId = GuiMenuController.Instance.Card.BattleDeckController.GetButtonIdInBattleDeck(Gamemanager.Instance.UserData.CurrentBattleDeck, enemyID, GuiMenuController.Instance.CardToMove.GetComponent<RectTransform>().localPosition);
                if (viTriId.Count > 0)
                {
                    GetComponent<DotweenController>().PlaySequenceCard1(this.gameObject);
                    Shadow.gameObject.SetActive(false);
                    // The card that sits in the slot now is read before it is overwritten, so its
                    // collection highlight can be cleared below.
                    int enemyOldID = Gamemanager.Instance.UserData.GetEnemyId(viTriId[0]);
                    // The deck view is updated first, then the saved user data at the same slot
                    // index.
                    GuiMenuController.Instance.Card.BattleDeckController.SetData(Gamemanager.Instance.UserData.CurrentBattleDeck, enemyID, viTriId[0]);
                    Gamemanager.Instance.UserData.UpdateCardBattleDeck(viTriId[0], enemyID);
                    if (clipDoneDrag != null)
                    {
                        SoundManager.Instance.PlaySound(clipDoneDrag, GuiMenuController.Instance.Card.BattleDeckController.CardControllerArray[Gamemanager.Instance.UserData.CurrentBattleDeck]._cardButtonControllerArray[viTriId[0]].transform.position);
                        // In the tutorial scene, a successful drop during step Card2 completes the
                        // card guide.
                        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MenuTutorial")
                        {
                            if (TutorialController.Instance.StateTutorial == EStateTutorials.INPROGRESS)
                            {
                                if (TutorialController.Instance.Step == TutorialController.StepProgress.Card2)
                                {
                                    GameObject.Find("MenuTutorialController").GetComponent<MenuTutorialController>().DoneGuideCard();
                                }
                            }
                        }
                    }
                    GuiMenuController.Instance.CardToMove.gameObject.SetActive(false);
                    // Clears the black background of the card that was replaced and sets it on the
                    // card just placed.
                    GuiMenuController.Instance.Card.CardCollectionController.UpdateBlackBg(enemyOldID, false);
                    GuiMenuController.Instance.Card.CardCollectionController.UpdateBlackBg(enemyID, true);
                }
                else
                {
                    // No slot was found, so the card plays its sequence with the return clip and
                    // the copy is hidden.
                    GetComponent<DotweenController>().PlaySequenceCard1(this.gameObject, true, clip);
                    Shadow.gameObject.SetActive(false);
                    GuiMenuController.Instance.CardToMove.gameObject.SetActive(false);
                }
                // Returning here keeps the mouse checks below from also running in the release
                // frame.
                return;
            }
            else if (touch.phase == TouchPhase.Moved && touch.fingerId == LastFingerId)
            {
                //nhan moi vao
                if (!IsMove)
                {
                    // Setting IsInTouch together with IsTouchInCard makes every other button
                    // ignore touches until release.
                    StaticDatagame.IsInTouch = true;
                    _nextPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                    if (Mathf.Abs(_nextPosition.x - _lastPosition.x) > Ylength)
                    {
                        IsMove = true;
                        GetComponent<DotweenController>().PlaySequenceCard1(this.gameObject);
                        GuiMenuController.Instance.CardToMove.gameObject.SetActive(true);
                        Shadow.gameObject.SetActive(true);
                        // The copy starts exactly over this button, and later frames move it only
                        // by pointer deltas.
                        GuiMenuController.Instance.CardToMove.position = transform.position;
                        int enemyId = GetComponent<CardButtonController>().Infomation.EnemyId;
                        // Card data is indexed by enemy id. The level table and the enemy table
                        // then give the upgrade value and the mana shown on the copy.
                        EnemyUserData data = Gamemanager.Instance.UserData.EnemyUserData[enemyId];
                        GuiMenuController.Instance.CardToMove.GetComponent<CardButtonController>().SetUpDataCardInfomation(data.EnemyLevel, data.EnemyId, data.EnemyCard, (int)Gamemanager.Instance.DatalevelEnemy[data.EnemyId][data.EnemyLevel].cardUpgrade, (int)Gamemanager.Instance.Enemydata[data.EnemyId].Mana, data.Type, isGameplan: true);
                        // Stops the collection list from scrolling with the same drag.
                        GuiMenuController.Instance.CardScroll.enabled = false;
                    }
                }
                else
                {
                    // Moving by the delta keeps the offset between pointer and copy that existed
                    // when the threshold was crossed. Example: a previous point of (2,0) and a
                    // pointer now at (2.5,0.3) move the copy by (0.5,0.3).
                    Vector2 dt = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position) - (Vector3)_nextPosition;
                    GuiMenuController.Instance.CardToMove.position += (Vector3)dt;
                    _nextPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                }
            }
        }

        // The Moved and Began-outside-zone touch cases do not return, so this mouse handling still
        // runs in those frames.
        PointerEventDataCache.position = Input.mousePosition;
        if (RectTransformUtility.RectangleContainsScreenPoint(TouchZone, PointerEventDataCache.position, UiRootCamera) && Input.GetMouseButtonDown(0))
        {
            _lastPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
            // 255 marks the mouse as owner, so the release and hold checks below only react to a
            // press that began inside the zone.
            LastFingerId = 255;
            StaticDatagame.IsTouchInCard = true;
            _touch = true;
        }
        else if (Input.GetMouseButtonUp(0) && LastFingerId == 255)
        {
            GuiMenuController.Instance.CardScroll.enabled = true;
            StaticDatagame.IsTouchInCard = false;
            _touch = false;
            LastFingerId = -1;
            if (!IsMove)
            {
                return;
            }
            IsMove = false;
            int enemyID = GetComponent<CardButtonController>().Infomation.EnemyId;
            // This path looks up the slot from the copy's anchoredPosition.
            List<int> viTriId = GuiMenuController.Instance.Card.BattleDeckController.GetButtonIdInBattleDeck(Gamemanager.Instance.UserData.CurrentBattleDeck, enemyID, GuiMenuController.Instance.CardToMove.GetComponent<RectTransform>().anchoredPosition);
            if (viTriId.Count > 0)
            {
                int enemyOldID = Gamemanager.Instance.UserData.GetEnemyId(viTriId[0]);
                GuiMenuController.Instance.Card.BattleDeckController.SetData(Gamemanager.Instance.UserData.CurrentBattleDeck, enemyID, viTriId[0]);
                Gamemanager.Instance.UserData.UpdateCardBattleDeck(viTriId[0], enemyID);
                GuiMenuController.Instance.CardToMove.gameObject.SetActive(false);
                if (clipDoneDrag != null)
                {
                    SoundManager.Instance.PlaySound(clipDoneDrag, GuiMenuController.Instance.Card.BattleDeckController.CardControllerArray[Gamemanager.Instance.UserData.CurrentBattleDeck]._cardButtonControllerArray[viTriId[0]].transform.position);
                    if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MenuTutorial")
                    {
                        if (TutorialController.Instance.StateTutorial == EStateTutorials.INPROGRESS)
                        {
                            if (TutorialController.Instance.Step == TutorialController.StepProgress.Card2)
                            {
                                GameObject.Find("MenuTutorialController").GetComponent<MenuTutorialController>().DoneGuideCard();
                            }
                        }
                    }
                }
                GetComponent<DotweenController>().PlaySequenceCard1(this.gameObject);
                Shadow.gameObject.SetActive(false);
                GuiMenuController.Instance.Card.CardCollectionController.UpdateBlackBg(enemyOldID, false);
                GuiMenuController.Instance.Card.CardCollectionController.UpdateBlackBg(enemyID, true);
            }
            else
            {
                GetComponent<DotweenController>().PlaySequenceCard1(this.gameObject, true, clip);
                Shadow.gameObject.SetActive(false);
                GuiMenuController.Instance.CardToMove.gameObject.SetActive(false);
            }
        }
        else if (Input.GetMouseButton(0) && LastFingerId == 255)
        {
            //nhan moi vao
            if (!IsMove)
            {
                _nextPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
                if (Mathf.Abs(_nextPosition.x - _lastPosition.x) > Ylength)
                {
                    IsMove = true;
                    GetComponent<DotweenController>().PlaySequenceCard1(this.gameObject);
                    Shadow.gameObject.SetActive(true);
                    GuiMenuController.Instance.CardToMove.gameObject.SetActive(true);
                    GuiMenuController.Instance.CardToMove.position = transform.position;
                    int enemyId = GetComponent<CardButtonController>().Infomation.EnemyId;
                    EnemyUserData data = Gamemanager.Instance.UserData.EnemyUserData[enemyId];
                    GuiMenuController.Instance.CardToMove.GetComponent<CardButtonController>().SetUpDataCardInfomation(data.EnemyLevel, data.EnemyId, data.EnemyCard, (int)Gamemanager.Instance.DatalevelEnemy[data.EnemyId][data.EnemyLevel].cardUpgrade, (int)Gamemanager.Instance.Enemydata[data.EnemyId].Mana, data.Type, isGameplan: true);
                    GuiMenuController.Instance.CardScroll.enabled = false;
                }
            }
            else
            {
                // The copy moves by the change since the last frame, and then the base point is
                // advanced.
                Vector2 dt = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position) - (Vector3)_nextPosition;
                GuiMenuController.Instance.CardToMove.position += (Vector3)dt;
                _nextPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position);
            }
        }
    }
}
