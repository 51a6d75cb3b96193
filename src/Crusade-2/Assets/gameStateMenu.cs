/*
 * Drives the card-offer screen while manager is in Menu state. Four offers (attack, heal, defence,
 * weaken) are shown in turn, each for a two-second window counted down on a slider. Each window
 * picks the weaker or stronger variant from flags that manager.prep randomises, and addToDeck
 * appends whichever card is on offer to manager.cards. After the last window the state moves to
 * theupdateCards, where manager builds the decks and calls AddEnemyDeck to choose an enemy
 * loadout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gameStateMenu : MonoBehaviour
{
    public manager manager;
    /// <summary>
    /// Seconds left in the current offer window; it goes back to 2 each time the offer advances.
    /// </summary>
    public float timer = 2;
    public Slider timeleftslider;
    public CardSO selectedCard;
    /// <summary>
    /// A value of 1 selects the weaker variant and anything else the stronger; manager.prep sets
    /// each of these to 0 or 1.
    /// </summary>
    public int attack = 2;
    public int heal = 2;
    public int defence = 2;
    public int weaken = 2;
   
    /// <summary>
    /// Index of the current offer: 0 attack, 1 heal, 2 defence, 3 weaken, and anything higher ends
    /// the menu.
    /// </summary>
    public int cardtype = 0;

    public GameObject attack2;
    public GameObject heal2;
    public GameObject defence2;
    public GameObject weakencard;

    public GameObject attack6;
    public GameObject heal4;
    public GameObject defence4;
    public GameObject resist;
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown runs only in Menu state.
        if (manager.CurrentGameState == manager.GameState.Menu)
        {
            timeleftslider.value = timer;
            cardTimer();
            timer -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Called every frame, so the offer methods reassign selectedCard and activate its display on
    /// each frame of a window. Displays from earlier windows stay active here; manager.prep hides
    /// them.
    /// </summary>
    void cardTimer()
    {
        if (cardtype == 0)
        {
            AttackCard();
        }
        else if (cardtype == 1)
        {
            healCard();
        }
        else if (cardtype == 2)
        {
            defenceCard();
        }
        else if (cardtype == 3)
        {
            weakenCard();
        }
        else
        {
            // A player who took no card still gets one empty card, so the player's deck has at
            // least one card.
            if(manager.cards.Count == 0)
            {
                manager.cards.Add(manager.empty);
            }
            manager.CurrentGameState = manager.GameState.theupdateCards;
        }

        // When a window expires the next offer starts; once cardtype reaches 4, the next frame
        // ends the menu.
        if (timer <= 0)
        {
            cardtype++;
            timer = 2;
        }
    }
    void AttackCard()
    {
        // For example, attack == 1 offers attack2, while 0 offers attack6.
        if (attack == 1)
        {
            selectedCard = manager.attack2;
            attack2.SetActive(true);
        }
        else
        {
            selectedCard = manager.attack6;
            attack6.SetActive(true);
        }
    }
    void healCard()
    {
        if (heal == 1)
        {
            selectedCard = manager.heal2;
            heal2.SetActive(true);
        }
        else
        {
            selectedCard = manager.heal4;
            heal4.SetActive(true);
        }
    }
    void defenceCard()
    {
        if (defence == 1)
        {
            selectedCard = manager.defence2;
            defence2.SetActive(true);
        }
        else
        {
            selectedCard = manager.defence4;
            defence4.SetActive(true);
        }
    }
    void weakenCard()
    {
        if (weaken == 1)
        {
            selectedCard = manager.weaken;
            weakencard.SetActive(true);
        }
        else
        {
            selectedCard = manager.resist;
            resist.SetActive(true);
        }
    }
    /// <summary>
    /// Appends the current offer on every call, so repeated calls add duplicates.
    /// </summary>
    public void addToDeck()
    {
        manager.cards.Add(selectedCard);
    }

    public void AddEnemyDeck()
    {
        // Each list is one enemy loadout built from manager's card assets.
        List<CardSO> harmless = new List<CardSO>{ manager.empty, manager.empty };
        List<CardSO> attacker = new List<CardSO> { manager.attack2, manager.attack2, manager.attack2, manager.attack2, manager.attack6 };
        List<CardSO> stun = new List<CardSO> { manager.stun, manager.stun, manager.stun, manager.stun, manager.stun, manager.empty };
        List<CardSO> glasscannon = new List<CardSO> { manager.attack6, manager.attack2, manager.attack2, manager.defence2, manager.defence2};
        List<CardSO> tank = new List<CardSO> { manager.attack2, manager.attack2, manager.attack2, manager.attack2, manager.heal4, manager.defence2, manager.weaken};
        List<CardSO> balanced = new List<CardSO> { manager.attack6, manager.attack6, manager.heal4, manager.resist, manager.stun };
        List<CardSO> shinyenemy = new List<CardSO> { manager.attack6, manager.attack6, manager.attack6, manager.attack6, manager.heal4, manager.defence4, manager.weaken, manager.resist, manager.stun, manager.empty };
        // The list has nine entries, with attacker and glasscannon listed twice, so each of those
        // two is picked with chance 2/9 and each of the others with 1/9.
        List<List<CardSO>> enemy = new List<List<CardSO>> {harmless, attacker, attacker, stun, glasscannon, glasscannon, tank, balanced, shinyenemy};
        int enemyPicker = Random.Range(0, enemy.Count);

        // Appends to enemycards, which manager.prep clears before each round.
        foreach (CardSO s in enemy[enemyPicker])
        {
            manager.enemycards.Add(s);
        }
    }
  
}
