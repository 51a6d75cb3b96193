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
        CardSO offered = scene.menu.selectedCard;
        Assert.StartsWith("attack", offered.names);
        scene.menu.addToDeck();
        Frames(scene, 20);

        manager manager = scene.manager;
        Assert.True(manager.playingcanvas.enabled);
        Assert.False(manager.menucanvas.enabled);
        Assert.Equal("1", manager.text.text);
        CARD card = Assert.Single(manager.Deck);
        Assert.Equal(offered.names, card.names);
        Assert.Equal(offered.damage, card.damage);
        Assert.Contains(manager.enemyDeck.Count, new[] { 2, 5, 6, 7, 10 });
        Assert.Equal(manager.enemycards.Select(c => c.names), manager.enemyDeck.Select(c => c.names));
    }
}
