/*
 * Central state machine for the game loop. prep resets everything, Menu lets gameStateMenu offer
 * cards, theupdateCards builds both decks and starts a battle, and Playing leaves control to
 * gameStateBattle until it sets the state back to prep. Update dispatches on the current state
 * every frame and shows the streak. Chosen cards are kept as CardSO assets in cards and enemycards
 * and turned into CARD instances of CardPrefab in Deck and enemyDeck. prep and UpdateCards each
 * run for a single frame because each changes the state at its end.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class manager : MonoBehaviour
{
    /// <summary>
    /// Must carry a CARD component, because UpdateCards reads it from every instance.
    /// </summary>
    public GameObject CardPrefab;
   
    /// <summary>
    /// Live CARD objects for the current round; prep destroys their GameObjects before clearing the
    /// lists.
    /// </summary>
    public List<CARD> Deck = new List<CARD>();
    public List<CARD> enemyDeck = new List<CARD>();
    /// <summary>
    /// Card assets chosen in the menu; enemycards is filled by gameStateMenu.AddEnemyDeck.
    /// </summary>
    public List<CardSO> cards = new List<CardSO>();
    public List<CardSO> enemycards = new List<CardSO>();

    public CardSO attack2;
    public CardSO attack6;
    public CardSO defence2;
    public CardSO defence4;
    public CardSO heal2;
    public CardSO heal4;
    public CardSO empty;
    public CardSO resist;
    public CardSO weaken;
    public CardSO stun;

    public Canvas playingcanvas;
    public Canvas menucanvas;

    public gameStateBattle playing;
    public gameStateMenu menu;

    public TextMeshProUGUI text;

    public int streak = 0;

    public enum GameState
    {
        prep,
        Playing,
        theupdateCards,
        Menu
    }
    /// <summary>
    /// Backing field, serialized so the current state shows in the Inspector.
    /// </summary>
    [SerializeField] private GameState gameState;
    public GameState CurrentGameState
    {
        get {return gameState;}
        set {gameState = value;}
    }
    void Start()
    {
        // Starting in prep runs a full reset on the first frame.
        CurrentGameState = GameState.prep;
      
    }
    /// <summary>
    /// Copies each asset's fields into a new prefab instance, so the battle works on per-round
    /// objects. The enemy loadout is picked first, before the enemy loop reads enemycards.
    /// </summary>
    public void UpdateCards()
    {
        foreach (CardSO card in cards)
        {
            CARD instance = Instantiate(CardPrefab).GetComponent<CARD>();
            instance.damage = card.damage;
            instance.heal = card.heal;
            instance.defence = card.defence;
            instance.weak = card.weak;
            instance.stun = card.stun;
            instance.effectEnemy = card.effectEnemy;
            instance.names = card.names;
            Deck.Add(instance);
        }
        menu.AddEnemyDeck();
        foreach (CardSO card in enemycards)
        {
            CARD instance = Instantiate(CardPrefab).GetComponent<CARD>();
            instance.damage = card.damage;
            instance.heal = card.heal;
            instance.defence = card.defence;
            instance.weak = card.weak;
            instance.stun = card.stun;
            instance.effectEnemy = card.effectEnemy;
            instance.names = card.names;
            enemyDeck.Add(instance);
        }
      
        //all card gameobjects are disabled
        playing.attack2.SetActive(false);
        playing.defence2.SetActive(false);
        playing.heal2.SetActive(false);
        playing.attack6.SetActive(false);
        playing.heal4.SetActive(false);
        playing.defence4.SetActive(false);
        playing.weakencard.SetActive(false);
        playing.resist.SetActive(false);

        // Enemy displays and stun indicators are hidden too, so nothing from the previous battle
        // stays on screen.
        playing.enemyattack2.SetActive(false);
        playing.enemydefence2.SetActive(false);
        playing.enemyheal2.SetActive(false);
        playing.enemyattack6.SetActive(false);
        playing.enemyheal4.SetActive(false);
        playing.enemydefence4.SetActive(false);
        playing.enemyweakencard.SetActive(false);
        playing.enemyresist.SetActive(false);
        playing.nothing.SetActive(false);
        playing.stun.SetActive(false);
        playing.stuneffect1.SetActive(false);
        playing.stuneffect2.SetActive(false);

        // Fills the draw piles and clears defence, multipliers and stun carried over from the last
        // battle. Health is not reset here: enemy health is restored in prep, and player health
        // only after a loss.
        playing.ResetDeck();
        playing.ResetEnemyDeck();
            playing.enemyDefence = 0;
            playing.enemyDamageresist = 1;
        playing.playerstuned = false;
            playing.PlayerDefence = 0;
            playing.PlayerDamageresist = 1;
        // The streak counts battles started; a loss in gameStateBattle sets it back to 0.
        streak++;
        CurrentGameState = GameState.Playing;
    }
    // Update is called once per frame
    void Update()
    {
        text.text = streak.ToString();
        // Menu and Playing only switch canvases here; their logic runs in gameStateMenu and
        // gameStateBattle.
        switch (CurrentGameState)
        {
            case GameState.prep:
                prep();
                break;
            case GameState.Playing:
                GameStatePlaying();
                break;
            case GameState.Menu:
                GameStateMenu();
                break;
            case GameState.theupdateCards:
                UpdateCards();
                break;
        }
    }

    /// <summary>
    /// Destroys the previous round's card objects before the lists that reference them are cleared.
    /// </summary>
    void prep()
    {
        foreach (CARD child in Deck)
        {
            Destroy(child.gameObject);
        }
        foreach (CARD child in enemyDeck)
        {
            Destroy(child.gameObject);
        }
        cards.Clear();
        enemycards.Clear();
        Deck.Clear();
        enemyDeck.Clear();
        playing.tempDeck.Clear();
        playing.enemytempDeck.Clear();
        // Only enemy health is restored; player health carries over between wins.
        playing.enemyHealth = playing.enemyMaxHealth;
        menu.timer = 2;
        menu.cardtype = 0;
        // With int arguments, Random.Range(0, 2) gives 0 or 1, so each offer is the weaker or
        // stronger variant with equal odds.
        menu.attack = Random.Range(0, 2);
        menu.defence = Random.Range(0, 2);
        menu.heal = Random.Range(0, 2);
        menu.weaken = Random.Range(0, 2);
        // Hides offer displays left active by the previous menu.
        menu.attack2.SetActive(false);
        menu.defence2.SetActive(false);
        menu.heal2.SetActive(false);
        menu.attack6.SetActive(false);
        menu.heal4.SetActive(false);
        menu.defence4.SetActive(false);
        menu.weakencard.SetActive(false);
        menu.resist.SetActive(false);
        CurrentGameState = GameState.Menu;
    }
    /// <summary>
    /// Shows the battle canvas and hides the menu canvas; GameStateMenu does the reverse.
    /// </summary>
    void GameStatePlaying()
    {
        playingcanvas.enabled = true;
        menucanvas.enabled = false;
    }
    void GameStateMenu()
    {
        playingcanvas.enabled = false;
        menucanvas.enabled = true;
    }
   
}
