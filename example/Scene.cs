// The stand-in for the game's Unity scene: the scripts on their GameObjects with every field the editor
// sets, the ten card assets, and the engine's frame: each script's Start once, then Update every frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Holds the three scripts and wires them to each other and to their UI components, then runs them
/// frame by frame through Frame.
/// </summary>
public class Scene
{
    public manager manager;
    public gameStateMenu menu;
    public gameStateBattle playing;
    /// <summary>
    /// Set after the first Frame, so each script's Start runs exactly once, before its first
    /// Update.
    /// </summary>
    bool started;

    public static Scene Load()
    {
        Scene scene = new Scene();
        // Each Add call makes its own GameObject, so every script and UI component sits on a
        // separate object.
        manager manager = scene.manager = Add<manager>();
        gameStateMenu menu = scene.menu = Add<gameStateMenu>();
        gameStateBattle playing = scene.playing = Add<gameStateBattle>();
        // Both sides of each reference are set before any frame runs, so Start can already reach
        // the other scripts.
        manager.menu = menu;
        manager.playing = playing;
        menu.manager = manager;
        playing.manager = manager;

        // The prefab is the GameObject of a fresh CARD, so any copy made with Instantiate carries
        // its own CARD component.
        manager.CardPrefab = Add<CARD>().gameObject;
        manager.playingcanvas = Add<Canvas>();
        manager.menucanvas = Add<Canvas>();
        manager.text = Add<TextMeshProUGUI>();
        menu.timeleftslider = Add<Slider>();
        playing.healthBar = Add<Slider>();
        playing.enemyHealthBar = Add<Slider>();
        playing.defenceBar = Add<Slider>();
        playing.EnemyDefenceBar = Add<Slider>();
        playing.maxC = Add<TextMeshProUGUI>();
        playing.CurrentC = Add<TextMeshProUGUI>();
        // Every public GameObject field on menu and playing gets a new, active object, so
        // ActiveCards can read activeSelf on it without a null check.
        foreach (MonoBehaviour script in new MonoBehaviour[] { menu, playing })
        {
            foreach (FieldInfo field in CardFields(script)) field.SetValue(script, new GameObject());
        }

        // weak defaults to 1, so only weaken (2) and resist (0.5) change it; effectEnemy is set
        // only on attack2, attack6, weaken and stun.
        manager.attack2 = Card("attack2", damage: 2, effectEnemy: true);
        manager.attack6 = Card("attack6", damage: 6, effectEnemy: true);
        manager.heal2 = Card("heal2", heal: 2);
        manager.heal4 = Card("heal4", heal: 4);
        manager.defence2 = Card("defence2", defence: 2);
        manager.defence4 = Card("defence4", defence: 4);
        manager.weaken = Card("weaken", weak: 2, effectEnemy: true);
        manager.resist = Card("resist", weak: 0.5f);
        manager.stun = Card("stun", stun: true, effectEnemy: true);
        manager.empty = Card("empty");
        return scene;
    }

    public void Frame(float deltaTime)
    {
        // Set before any script runs, so every Start and Update in this frame reads the same
        // elapsed time.
        Time.deltaTime = deltaTime;
        MonoBehaviour[] scripts = { manager, menu, playing };
        // On the first call all three Starts run, in this order, before any Update.
        foreach (MonoBehaviour script in scripts)
        {
            if (!started) Call(script, "Start");
        }
        started = true;
        foreach (MonoBehaviour script in scripts)
        {
            Call(script, "Update");
        }
    }

    // The names of the card GameObjects that a script shows now, as its fields name them.
    public static string ActiveCards(MonoBehaviour script)
    {
        // Gives the names of the active fields joined by spaces, or an empty string when none is
        // active.
        return string.Join(" ", CardFields(script).Where(f => ((GameObject)f.GetValue(script)).activeSelf).Select(f => f.Name));
    }

    static IEnumerable<FieldInfo> CardFields(MonoBehaviour script)
    {
        // GetFields with no flags returns only public fields, and the type must be exactly
        // GameObject.
        return script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject));
    }

    static T Add<T>() where T : Component, new()
    {
        return new GameObject().AddComponent<T>();
    }

    static void Call(MonoBehaviour script, string method)
    {
        // Looks only for non-public instance methods, so each script has to declare Start and
        // Update that way for the lookup to find them.
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
    }

    static CardSO Card(string names, float damage = 0, float heal = 0, float defence = 0, float weak = 1, bool stun = false, bool effectEnemy = false)
    {
        CardSO card = ScriptableObject.CreateInstance<CardSO>();
        card.names = names;
        card.damage = damage;
        card.heal = heal;
        card.defence = defence;
        card.weak = weak;
        card.stun = stun;
        card.effectEnemy = effectEnemy;
        return card;
    }
}
