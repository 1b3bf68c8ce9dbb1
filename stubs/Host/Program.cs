// Stand-in for the game and its script host: creates every Script in the mod and ticks them about 60 times a
// second until standard input ends. Each input line names a control, pressed on the next tick.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GTA;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            var scripts = Assembly.Load("LowriderRhythm").GetTypes()
                .Where(t => t.IsSubclassOf(typeof(Script)) && !t.IsAbstract)
                .Select(t => (Script) Activator.CreateInstance(t))
                .ToList();
            var pressed = new ConcurrentQueue<Control>();
            var reading = Task.Run(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (Enum.TryParse(line.Trim(), true, out Control control) && Enum.IsDefined(control))
                        pressed.Enqueue(control);
                }
            });

            while (true)
            {
                var ended = reading.IsCompleted;
                while (pressed.TryDequeue(out var control))
                    Game.PressedControls.Add(control);
                foreach (var script in scripts)
                    script.RaiseTick();
                Game.PressedControls.Clear();
                if (ended)
                    break;
                Thread.Sleep(16);
            }
        }
    }
}
