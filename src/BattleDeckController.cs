/*
 * Drives the battle-deck screen, which shows three saved decks of enemy cards. Awake collects one
 * CardController per deck from its children, slides the deck strip to the deck saved in the user
 * data and, when selector buttons exist, calls SetUp to show or hide and lock them. The other
 * methods take a deck index and a slot and pass the work to that deck's CardController. Card ids
 * come from Gamemanager's user data. SetData also saves a slot to PlayerPrefs for guest players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class BattleDeckController : MonoBehaviour
{
    public CardController[] _cardControllerArray;
    public BattleSelectButton[] _battleSelectButtonArray;

    public RectTransform RectBattleDeck;

    public float Length = 720f;

    public CardController[] CardControllerArray
    {
        get => _cardControllerArray;
        set => _cardControllerArray = value;
    }

    private void Awake()
    {
        // Child order sets deck order: element 0 is the first deck.
        CardControllerArray = GetComponentsInChildren<CardController>();
        if (RectBattleDeck != null)
        {
            // Puts the strip one Length to the left for each deck. With Length 720, deck 0 sits at
            // 720, deck 1 at 0 and deck 2 at -720.
            RectBattleDeck.localPosition = new Vector3(Length - Singleton<Gamemanager>.Instance.UserData.CurrentBattleDeck * Length, RectBattleDeck.localPosition.y, 0);
        }

        // When selector buttons exist, SetUp runs afterwards and moves the strip again through
        // SetUpButton, using 400-unit steps.
        if (_battleSelectButtonArray.Length > 0)
        {
            SetUp(Singleton<Gamemanager>.Instance.UserData.CurrentBattleDeck);
        }
    }

    public float Width = 70f;
    public float Height = 90f;

    /// <summary>
    /// A selector button is shown only when the user's level is above a threshold: above 0 for the
    /// first, above 10 for the second and above 20 for the third. The array needs at least three
    /// elements.
    /// </summary>
    public void SetUp(int buttonId)
    {
        _battleSelectButtonArray[0].gameObject.SetActive(Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation > 0);
        _battleSelectButtonArray[1].gameObject.SetActive(Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation > 10);
        _battleSelectButtonArray[2].gameObject.SetActive(Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation > 20);

        SetUpButton(buttonId);
    }

    public void SetUpButton(int buttonId)
    {
        // Locks every button before the chosen one. The next loop then locks all three, so only
        // the chosen button ends up unlocked.
        for (int i = 0; i < buttonId; i++)
        {
            _battleSelectButtonArray[i].Lock.SetActive(true);
        }

        for (int i = 0; i < 3; i++)
        {
            _battleSelectButtonArray[i].Lock.SetActive(true);
        }


        _battleSelectButtonArray[buttonId].Lock.SetActive(false);
        // With a 400-unit step, button 0 gives 400, 1 gives 0 and 2 gives -400.
        RectBattleDeck.localPosition = new Vector3(400 - buttonId * 400, RectBattleDeck.localPosition.y, 0);
    }

    public void SetUpCard()
    {
        // Fills the slots of all three decks, up to the current slot count.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < StaticDatagame.CurrentSlotBattleDeck; j++)
            {
                // An id of 0 marks an empty slot. It is hidden, and no enemy data is looked up for
                // it.
                if (Singleton<Gamemanager>.Instance.UserData.BattleDeck[i][j] != 0)
                {
                    CardControllerArray[i].SetUp(j, Singleton<Gamemanager>.Instance.UserData.BattleDeck[i][j]);
                }
                else
                {
                    CardControllerArray[i].SetUp(j, Singleton<Gamemanager>.Instance.UserData.BattleDeck[i][j],false);
                }
            }
        }
    }

    public void SetUpEnemyFormGamePlan(List<GamePlan> gameplanData)
    {
        // Shows an enemy plan in the first deck's buttons. Slots past the end of the list are
        // hidden. Zero card counts and isGameplan false leave the count text as it was.
        for (int i = 0; i < StaticDatagame.MaxSlotBattleDeck; i++)
        {
            if (i >= gameplanData.Count)
            {
                CardControllerArray[0]._cardButtonControllerArray[i].gameObject.SetActive(false);
            }
            else
            {
                CardControllerArray[0]._cardButtonControllerArray[i].gameObject.SetActive(true);
                CardControllerArray[0]._cardButtonControllerArray[i].SetUpDataCardInfomation(
                    gameplanData[i].LevelEnemy, gameplanData[i].IdEnemy, 0, 0,
                    (int) Singleton<Gamemanager>.Instance.Enemydata[gameplanData[i].IdEnemy].Mana,
                    Singleton<Gamemanager>.Instance.Enemydata[gameplanData[i].IdEnemy].Type,
                    false);
            }
        }
    }

    public void UpdateCardEnemy(int index, int enemyId, int currentCard, int enemyLevel, int targetCard)
    {
        for (int k = 0; k < StaticDatagame.MaxSlotBattleDeck; k++)
        {
            // Refreshes every slot in the deck that holds enemyId, so a duplicated id updates each
            // copy.
            if (Singleton<Gamemanager>.Instance.UserData.BattleDeck[index][k] == enemyId)
            {
                CardControllerArray[index].UpdateData(k, enemyId, currentCard, enemyLevel,
                    targetCard);
            }
        }
    }

    public List<int> GetButtonIdInBattleDeck(int currentDeck, int enemyId, Vector2 position)
    {
        return CardControllerArray[currentDeck].GetButtonIdInBattleDeck(enemyId, Width, Height, position.x, position.y);
    }

    public void SetData(int currentDeck,int enemyId, int index)
    {
        CardControllerArray[currentDeck].SetData(enemyId, index);
        // Guests store each slot under the BattleDeck key followed by the deck and the 1-based
        // slot number. Deck 1 at index 2 appends "13".
        if(StaticDatagame.IsGuest)
            PlayerPrefs.SetInt(StaticDatagame.BattleDeck + currentDeck + "" + (index + 1), enemyId);
    }
}
