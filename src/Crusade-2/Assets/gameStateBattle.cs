/*
 * Runs one battle between the player and a randomly chosen enemy loadout, and mirrors health,
 * defence and deck counts onto the UI every frame. manager fills Deck and enemyDeck, then
 * ResetDeck and ResetEnemyDeck copy them into the draw piles that playCards draws from without
 * replacement, refilling each pile when it runs out. Each playCards call resolves one exchange:
 * each side draws a random card, attacks go through defence before health, and other cards heal,
 * add defence and set the damage multipliers. Update ends the battle by sending manager back to
 * prep on a win or a loss.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class gameStateBattle : MonoBehaviour
{
    public Slider healthBar;
    public Slider enemyHealthBar;
    public Slider defenceBar;
    public Slider EnemyDefenceBar;

    public manager manager;

    public float PlayerHealth = 20;
    public float PlayerMaxHealth = 20;
    public float PlayerDefence = 0;
    /// <summary>
    /// Multiplier on damage the player takes; 1 means full damage. manager.UpdateCards sets it back
    /// to 1 at the start of each battle.
    /// </summary>
    public float PlayerDamageresist = 1;
    /// <summary>
    /// Set from the enemy card just played and read on the next playCards call, so a stun skips the
    /// player's following turn.
    /// </summary>
    public bool playerstuned = false;
    public float enemyHealth = 5;
    public float enemyMaxHealth = 20;
    public float enemyDefence = 0;
    public float enemyDamageresist = 1;
    /// <summary>
    /// Draw piles for the current battle. Cards are removed as they are played, and the piles hold
    /// the same CARD objects as manager's decks.
    /// </summary>
    public List<CARD> tempDeck = new List<CARD>();
    public List<CARD> enemytempDeck = new List<CARD>();

    public GameObject attack2;
    public GameObject heal2;
    public GameObject defence2;
    public GameObject weakencard;

    public GameObject attack6;
    public GameObject heal4;
    public GameObject defence4;
    public GameObject resist;

    public GameObject enemyattack2;
    public GameObject enemyheal2;
    public GameObject enemydefence2;
    public GameObject enemyweakencard;

    public GameObject enemyattack6;
    public GameObject enemyheal4;
    public GameObject enemydefence4;
    public GameObject enemyresist;
    public GameObject nothing;
    public GameObject stun;
    public GameObject stuneffect1;
    public GameObject stuneffect2;

    public TextMeshProUGUI maxC;
    public TextMeshProUGUI CurrentC;

    void Start()
    {
        
    }

    /// <summary>
    /// Appends every card of manager.Deck without clearing first; callers invoke it when the pile
    /// is empty or has just been cleared by manager.prep.
    /// </summary>
    public void ResetDeck()
    {
        for (int i = 0; i < manager.Deck.Count; i++)
        {
            tempDeck.Add(manager.Deck[i]);
        }
    }

    public void ResetEnemyDeck()
    {
        for (int i = 0; i < manager.enemyDeck.Count; i++)
        {
            enemytempDeck.Add(manager.enemyDeck[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the deck size next to the number of cards left in the draw pile.
        maxC.text = manager.Deck.Count.ToString();
        CurrentC.text = tempDeck.Count.ToString();
        healthBar.value = PlayerHealth;
        healthBar.maxValue = PlayerMaxHealth;
        defenceBar.value = PlayerDefence;
        enemyHealthBar.value = enemyHealth;
        enemyHealthBar.maxValue = enemyMaxHealth;
        EnemyDefenceBar.value = enemyDefence;
        // A win only returns to prep. Player health carries over into the next battle, while prep
        // restores the enemy's health.
        if (enemyHealth <= 0)
        {
            manager.CurrentGameState = manager.GameState.prep;
        }
        // A loss refills player health and clears the streak. If both sides reach zero in the same
        // frame, both branches run and the loss still resets the streak.
        if (PlayerHealth <= 0)
        {
            PlayerHealth = PlayerMaxHealth;
            manager.streak = 0;
            manager.CurrentGameState = manager.GameState.prep;
        }
    }
    public void playCards()
    {
        // With int arguments Random.Range excludes the upper bound, so any index of the pile can
        // be picked.
        int cardNumber = Random.Range(0, tempDeck.Count);
        int enemycardNumber = Random.Range(0, enemytempDeck.Count);

        // While stunned, the player's card is not shown, not applied and not removed, so it stays
        // in the pile.
        if (playerstuned)
        {
            stuneffect1.SetActive(true);
            stuneffect2.SetActive(true);
        }
        else
        {
            stuneffect1.SetActive(false);
            stuneffect2.SetActive(false);
            showCard(cardNumber);
        }
       
        showEnemyCard(enemycardNumber);

        // The attack is scaled by the enemy's multiplier and hits defence first. For example, with
        // defence 2, damage 6 and multiplier 1, defence drops to -4, health loses 6 - 2 = 4, and
        // defence is set to 0. A hit smaller than the defence leaves health untouched.
        if (tempDeck[cardNumber].effectEnemy && !playerstuned)
        {
           if (enemyDefence > 0)
            {
                // Keeps the defence from before the hit so the overflow into health can be
                // computed.
                float enemydefence = enemyDefence;
                enemyDefence -= tempDeck[cardNumber].damage * enemyDamageresist;
                if (enemyDefence <= 0)
                {
                    enemyHealth -= tempDeck[cardNumber].damage * enemyDamageresist - enemydefence;
                    enemyDefence = 0;
                }
            }
            else
            {
                enemyHealth -= tempDeck[cardNumber].damage * enemyDamageresist;
            }
        }

        // The enemy's attack on the player follows the same defence-then-health rule, scaled by
        // the player's multiplier. The player's hit has already been applied by this point.
        if (enemytempDeck[enemycardNumber].effectEnemy)
        {
            if(PlayerDefence > 0)
            {
                float playerdefence = PlayerDefence;
                PlayerDefence -= enemytempDeck[enemycardNumber].damage * PlayerDamageresist;
                if (PlayerDefence <= 0)
                {
                    PlayerHealth -= enemytempDeck[enemycardNumber].damage * PlayerDamageresist - playerdefence;
                    PlayerDefence = 0;
                }
            }
            else
            {
                PlayerHealth -= enemytempDeck[enemycardNumber].damage * PlayerDamageresist;
            }
        }
        // A non-attack card heals, with health capped at the maximum, and adds defence. The
        // player's multiplier becomes the product of both cards' weak values, so values of 0.5 and
        // 1 give 0.5 and halve later enemy damage.
        if (!tempDeck[cardNumber].effectEnemy && !playerstuned)
        {
            PlayerHealth += tempDeck[cardNumber].heal;
            PlayerDefence += tempDeck[cardNumber].defence;
            if (PlayerHealth > PlayerMaxHealth)
            {
                PlayerHealth = PlayerMaxHealth;
            }
            PlayerDamageresist = tempDeck[cardNumber].weak * enemytempDeck[enemycardNumber].weak;
        }

        if (!enemytempDeck[enemycardNumber].effectEnemy)
        {
            enemyHealth += enemytempDeck[enemycardNumber].heal;
            enemyDefence += enemytempDeck[enemycardNumber].defence;
            if (enemyHealth > enemyMaxHealth)
            {
                enemyHealth = enemyMaxHealth;
            }
            // The enemy's multiplier is set the same way, but only when the enemy plays a
            // non-attack card.
            enemyDamageresist = enemytempDeck[enemycardNumber].weak * tempDeck[cardNumber].weak;
        }
        if (!playerstuned)
        {
            // The card is removed only after all effects, so cardNumber stays valid for the
            // lookups above.
            tempDeck.RemoveRange(cardNumber, 1);
        }
        // Stun is decided after this turn is resolved, so it applies on the next call, and any
        // non-stun enemy card clears it.
        if (enemytempDeck[enemycardNumber].stun)
        {
            playerstuned = true;
        }
        else
        {
            playerstuned = false;
        }
        
        // The enemy discards its card every call, whether or not the player is stunned.
        enemytempDeck.RemoveRange(enemycardNumber, 1);
        
        // Refills an emptied pile so the next draw has cards to pick from.
        if (tempDeck.Count <= 0)
        {
            ResetDeck();
        }
        if (enemytempDeck.Count <= 0)
        {
            ResetEnemyDeck();
        }
    }

    /// <summary>
    /// Hides all eight player card displays, then shows the one whose name matches; an unknown name
    /// leaves none visible.
    /// </summary>
    void showCard(int cardplayed)
    {
        attack2.SetActive(false);
        defence2.SetActive(false);
        heal2.SetActive(false);
        attack6.SetActive(false);
        heal4.SetActive(false);
        defence4.SetActive(false);
        weakencard.SetActive(false);
        resist.SetActive(false);
        if (tempDeck[cardplayed].names == "attack2")
        {
            attack2.SetActive(true);
        }
        else if (tempDeck[cardplayed].names == "attack6")
        {
            attack6.SetActive(true);
        }
        else if (tempDeck[cardplayed].names == "heal2")
        {
            heal2.SetActive(true);
        }
        else if (tempDeck[cardplayed].names == "heal4")
        {
            heal4.SetActive(true);
        }
        else if (tempDeck[cardplayed].names == "defence2")
        {
            defence2.SetActive(true);
        }
        else if (tempDeck[cardplayed].names == "defence4")
        {
            defence4.SetActive(true);
        }
        else if (tempDeck[cardplayed].names == "weaken")
        {
            weakencard.SetActive(true);
        }
        else if (tempDeck[cardplayed].names == "resist")
        {
            resist.SetActive(true);
        }
    }
    /// <summary>
    /// Enemy version with two more displays, one for stun cards and one for empty cards.
    /// </summary>
    void showEnemyCard(int cardplayed)
    {
        enemyattack2.SetActive(false);
        enemydefence2.SetActive(false);
        enemyheal2.SetActive(false);
        enemyattack6.SetActive(false);
        enemyheal4.SetActive(false);
        enemydefence4.SetActive(false);
        enemyweakencard.SetActive(false);
        enemyresist.SetActive(false);
        nothing.SetActive(false);
        stun.SetActive(false);
        if (enemytempDeck[cardplayed].names == "attack2")
        {
            enemyattack2.SetActive(true);
        }
        else if (enemytempDeck[cardplayed].names == "attack6")
        {
            enemyattack6.SetActive(true);
        }
        else if (enemytempDeck[cardplayed].names == "heal2")
        {
            enemyheal2.SetActive(true);
        }
        else if (enemytempDeck[cardplayed].names == "heal4")
        {
            enemyheal4.SetActive(true);
        }
        else if (enemytempDeck[cardplayed].names == "defence2")
        {
            enemydefence2.SetActive(true);
        }
        else if (enemytempDeck[cardplayed].names == "defence4")
        {
            enemydefence4.SetActive(true);
        }
        else if (enemytempDeck[cardplayed].names == "weaken")
        {
            enemyweakencard.SetActive(true);
        }
        else if (enemytempDeck[cardplayed].names == "resist")
        {
            enemyresist.SetActive(true);
        }
        else if (enemytempDeck[cardplayed].names == "stun")
        {
            stun.SetActive(true);
        }

        else if (enemytempDeck[cardplayed].names == "empty")
        {
            nothing.SetActive(true);
        }
    }
}
