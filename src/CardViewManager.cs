/*
 * Holds the three card panels and refreshes them together, in a fixed order: the collection, the
 * not-found cards, then the battle deck cards.
 */
using UnityEngine;

public class CardViewManager : MonoBehaviour
{
    public BattleDeckController BattleDeckController;
    public CardController CardCollectionController;
    public CardNotFoundController CardNotFoundController;
    public void UpdateCard()
    {
        CardCollectionController.Initialization();
        CardNotFoundController.Initialization();
        BattleDeckController.SetUpCard();
    }
}
