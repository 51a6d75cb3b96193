// The host's part of Unity: loads the scene and runs its frames in real time, about 30 a second.
// Typed lines are the scene's two buttons, add (the draft's) and play (the battle's); quit ends it.
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Load();
        // The read runs on its own task so that frames keep running while no line has been typed.
        Task<string> typed = Task.Run(Console.ReadLine);
        Stopwatch clock = Stopwatch.StartNew();
        string shown = null;
        while (true)
        {
            if (typed.IsCompleted)
            {
                string line = typed.Result?.Trim();
                // ReadLine gives null once input ends, so closed input stops the loop just as quit
                // does.
                if (line == null || line == "quit") break;
                // A button works only while its canvas is enabled, so add counts only in the draft
                // and play only in the battle.
                if (line == "add" && scene.manager.menucanvas.enabled) scene.menu.addToDeck();
                if (line == "play" && scene.manager.playingcanvas.enabled) scene.playing.playCards();
                // A new read starts only after this line is handled, so at most one read is
                // pending at a time.
                typed = Task.Run(Console.ReadLine);
            }
            Thread.Sleep(33);
            scene.Frame((float)clock.Elapsed.TotalSeconds);
            // Restarting after the frame makes the next delta cover the sleep, the input and the
            // printing as well.
            clock.Restart();
            string screen = Screen(scene);
            // Printing only on change keeps unchanged frames from flooding the console.
            if (screen != shown) Console.WriteLine(shown = screen);
        }
    }

    // What the enabled canvas shows, in one line.
    static string Screen(Scene scene)
    {
        string streak = scene.manager.text.text;
        if (scene.manager.menucanvas.enabled)
        {
            return $"draft  streak {streak}  time {(int)Math.Ceiling(scene.menu.timeleftslider.value)}  cards: {Scene.ActiveCards(scene.menu)}";
        }
        gameStateBattle playing = scene.playing;
        return $"battle  streak {streak}  cards: {Scene.ActiveCards(playing)}  health {playing.healthBar.value}/{playing.healthBar.maxValue}"
            + $"  enemy {playing.enemyHealthBar.value}/{playing.enemyHealthBar.maxValue}  defence {playing.defenceBar.value}"
            + $"  enemy defence {playing.EnemyDefenceBar.value}  deck {playing.CurrentC.text}/{playing.maxC.text}";
    }
}
