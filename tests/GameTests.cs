/*
 * xUnit tests that drive a loaded Scene only through Frame, its public fields and the two button
 * methods, then check the scripts' fields. The draft tests run whole drafts by counting frames.
 * The battle tests build a ten-card battle with Battle, set health, defence or resist fields by
 * hand, then play one named card per side with Play, so each round's numbers trace by hand. The
 * expected values take 20 as each side's starting and top health.
 */
using System.Linq;
using Xunit;

public class GameTests
{
    // Runs frames of half a second; a draft of four offers ends within twenty.
    static void Frames(Scene scene, int count)
    {
        for (int i = 0; i < count; i++) scene.Frame(0.5f);
    }

    [Fact]
    public void DraftPickStartsTheBattle()
    {
        Scene scene = Scene.Load();
        Frames(scene, 1);
        // The first frame runs every Start and one Update, so the first offer is already chosen
        // here; the test expects an attack card.
        CardSO offered = scene.menu.selectedCard;
        Assert.StartsWith("attack", offered.names);
        scene.menu.addToDeck();
        Frames(scene, 20);

        manager manager = scene.manager;
        Assert.True(manager.playingcanvas.enabled);
        Assert.False(manager.menucanvas.enabled);
        Assert.Equal("1", manager.text.text);
        // The deck card must be a CARD whose names and damage match the offered asset.
        CARD card = Assert.Single(manager.Deck);
        Assert.Equal(offered.names, card.names);
        Assert.Equal(offered.damage, card.damage);
        // The test allows only these enemy deck sizes and expects enemyDeck to list the same
        // names, in the same order, as enemycards.
        Assert.Contains(manager.enemyDeck.Count, new[] { 2, 5, 6, 7, 10 });
        Assert.Equal(manager.enemycards.Select(c => c.names), manager.enemyDeck.Select(c => c.names));
    }

    [Fact]
    public void DraftWithNoPickGivesTheEmptyCard()
    {
        Scene scene = Scene.Load();
        // One frame plus the twenty that a draft needs, with no addToDeck call, should leave the
        // empty card as the only pick.
        Frames(scene, 21);

        Assert.True(scene.manager.playingcanvas.enabled);
        Assert.Equal("empty", Assert.Single(scene.manager.Deck).names);
    }

    // A battle begun by manager.UpdateCards with a deck holding a CARD of each of the ten assets.
    static Scene Battle()
    {
        Scene scene = Scene.Load();
        Frames(scene, 1);
        manager m = scene.manager;
        // All ten assets go into cards, the list that the next two frames turn into Deck.
        m.cards.AddRange(new[] { m.attack2, m.attack6, m.heal2, m.heal4, m.defence2, m.defence4, m.weaken, m.resist, m.stun, m.empty });
        m.CurrentGameState = manager.GameState.theupdateCards;
        Frames(scene, 2);
        return scene;
    }

    // One round, each side's temp deck left holding only the CARD of that name.
    static void Play(Scene scene, string player, string enemy)
    {
        // A name with no match in Deck leaves that side's temp deck empty.
        scene.playing.tempDeck = scene.manager.Deck.Where(c => c.names == player).ToList();
        scene.playing.enemytempDeck = scene.manager.Deck.Where(c => c.names == enemy).ToList();
        scene.playing.playCards();
    }

    [Fact]
    public void AttackGoesThroughDefenceFirstScaledByDamageResist()
    {
        Scene scene = Battle();
        gameStateBattle playing = scene.playing;
        playing.enemyDefence = 2;
        playing.PlayerDefence = 4;
        // Worked example: attack6 first clears the enemy's 2 defence, so 4 goes through and 20
        // becomes 16; attack2 only cuts the player's defence from 4 to 2.
        Play(scene, "attack6", "attack2");
        Assert.Equal(0, playing.enemyDefence);
        Assert.Equal(16, playing.enemyHealth);
        Assert.Equal(2, playing.PlayerDefence);
        Assert.Equal(20, playing.PlayerHealth);

        playing.enemyDamageresist = 0.5f;
        // At a resist of 0.5, 6 damage becomes 3, so 16 becomes 13.
        Play(scene, "attack6", "empty");
        Assert.Equal(13, playing.enemyHealth);
    }

    [Fact]
    public void HealsAreCappedAt20AndDefenceAddsUp()
    {
        Scene scene = Battle();
        gameStateBattle playing = scene.playing;
        playing.PlayerHealth = 18;
        // 18 + 4 stops at 20, and the enemy's heal at 20 changes nothing.
        Play(scene, "heal4", "heal4");
        Assert.Equal(20, playing.PlayerHealth);
        Assert.Equal(20, playing.enemyHealth);

        playing.enemyHealth = 10;
        // The enemy heals 10 to 14 while the player's defence cards add 2 and then 4, for 6.
        Play(scene, "defence2", "heal4");
        Play(scene, "defence4", "empty");
        Assert.Equal(14, playing.enemyHealth);
        Assert.Equal(6, playing.PlayerDefence);
    }

    [Fact]
    public void ResistHalvesAndWeakenDoublesTheNextAttack()
    {
        Scene scene = Battle();
        gameStateBattle playing = scene.playing;
        Play(scene, "resist", "empty");
        // The earlier resist halves this attack: 20 - 3 = 17.
        Play(scene, "empty", "attack6");
        Assert.Equal(17, playing.PlayerHealth);

        Play(scene, "weaken", "empty");
        // Weaken doubles the next attack: 2 × 2 = 4, so 20 becomes 16.
        Play(scene, "attack2", "empty");
        Assert.Equal(16, playing.enemyHealth);
    }

    [Fact]
    public void StunSkipsThePlayersNextCard()
    {
        Scene scene = Battle();
        gameStateBattle playing = scene.playing;
        Play(scene, "empty", "stun");
        // The stunned player's attack6 should not be played, so the enemy stays at 20 and the card
        // stays in tempDeck.
        Play(scene, "attack6", "empty");

        Assert.Equal(20, playing.enemyHealth);
        Assert.Equal("attack6", Assert.Single(playing.tempDeck).names);
        Assert.True(playing.stuneffect1.activeSelf);
        Assert.True(playing.stuneffect2.activeSelf);
    }

    [Fact]
    public void PlayedCardsShowAndEmptiedDecksRefill()
    {
        Scene scene = Battle();
        gameStateBattle playing = scene.playing;
        Play(scene, "attack6", "heal4");

        // Only the card objects for this round's two plays should be active, and they are listed
        // by field name.
        Assert.Equal("attack6 enemyheal4", Scene.ActiveCards(playing));
        // Each one-card temp deck was used up, so both should now match their full decks again.
        Assert.Equal(scene.manager.Deck.Count, playing.tempDeck.Count);
        Assert.Equal(scene.manager.enemyDeck.Count, playing.enemytempDeck.Count);
    }

    [Fact]
    public void BattleEndsBackAtTheDraft()
    {
        Scene scene = Battle();
        manager manager = scene.manager;
        gameStateBattle playing = scene.playing;
        playing.enemyHealth = 2;
        Play(scene, "attack6", "empty");
        // Three frames after the killing blow, the scene should be back at the draft, with the
        // decks cleared and the enemy at 20 again.
        Frames(scene, 3);
        Assert.True(manager.menucanvas.enabled);
        Assert.False(manager.playingcanvas.enabled);
        Assert.Empty(manager.Deck);
        Assert.Empty(manager.enemyDeck);
        Assert.Empty(playing.tempDeck);
        Assert.Equal(20, playing.enemyHealth);
        Assert.Equal(1, manager.streak);
        Frames(scene, 20);
        // After the next draft runs out with no pick, the streak should go from 1 to 2.
        Assert.Equal(2, manager.streak);

        scene = Battle();
        scene.playing.PlayerHealth = 2;
        // Losing should reset the player's health to 20 and the streak to 0 within one frame.
        Play(scene, "empty", "attack6");
        Frames(scene, 1);
        Assert.Equal(20, scene.playing.PlayerHealth);
        Assert.Equal(0, scene.manager.streak);
    }
}
