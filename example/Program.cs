/*
 * Runs the game as a console program. LoadScene builds the Kitchen scene by reflection and calls
 * its start-up messages. Main then loops about thirty times a second and takes at most one typed
 * line per frame, either as the Escape key or as the name of a Kitchen method to call, before
 * running Update. A background thread copies standard input into a blocking queue, so the frame
 * loop polls it and never waits on the console. The loop and the game share the static Input, Time
 * and Application state.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

// Does the engine's part: loads the scene, runs the frames, passes on the presses typed on standard input.
public class Program
{
    public static Kitchen LoadScene()
    {
        Kitchen kitchen = new Kitchen();
        // Class-typed public fields get a new instance from their parameterless constructor, so
        // the Awake and Start calls below find them non-null.
        foreach (var field in typeof(Kitchen).GetFields())
        {
            if (field.FieldType.IsClass)
            {
                field.SetValue(kitchen, Activator.CreateInstance(field.FieldType));
            }
        }
        // Awake runs before any Start, and the Start of a new Variables object runs before the
        // kitchen's own Start.
        kitchen.SendMessage("Awake");
        new Variables().SendMessage("Start");
        kitchen.SendMessage("Start");
        return kitchen;
    }

    public static void Main()
    {
        Kitchen kitchen = LoadScene();
        BlockingCollection<string> presses = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                presses.Add(line);
            }
            // CompleteAdding at the end of input makes IsCompleted true once the queue drains,
            // which ends the loop below.
            presses.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        bool shown = false;
        while (!Application.quitRequested && !presses.IsCompleted)
        {
            // At most one press is taken each frame, so lines typed quickly wait in the queue.
            Thread.Sleep(33);
            presses.TryTake(out string press);
            if (press == "Escape")
            {
                Input.keyDown = KeyCode.Escape;
            }
            else if (press != null)
            {
                // Any other line is taken as a Kitchen method name, and true is passed if that
                // method takes an argument.
                kitchen.SendMessage(press, true);
            }
            // Real time since the previous frame, sleep included; the first frame counts from just
            // after LoadScene.
            Time.deltaTime = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            kitchen.SendMessage("Update");
            // Cleared after Update, so Escape reads as down for exactly one frame.
            Input.keyDown = KeyCode.None;
            // Prints on the first frame and after a press, not on every frame.
            if (press != null || !shown)
            {
                PrintScreen(kitchen);
                shown = true;
            }
        }
        kitchen.SendMessage("OnApplicationQuit");
    }

    static void PrintScreen(Kitchen k)
    {
        // Invariant culture keeps the angle's decimal point the same whatever the machine's
        // culture.
        string screen = "pizzas: " + k.TEXT_AP.text + " | combo " + k.TEXT_ComboSign.text + (k.ANIM_Rays.GetBool("IsIt5?") ? " rays" : "")
            + " | pizza at " + k.IMG_Pizza.GetComponent<RectTransform>().eulerAngles.z.ToString("0.0", CultureInfo.InvariantCulture) + " deg";
        if (k.ANIM_WelcomeMessege.GetBool("Show?"))
        {
            screen += " | welcome: " + k.TEXT_WM_HEADER.text + " " + k.TEXT_WM.text + " " + k.TEXT_WM_MUSIC.text + " [" + k.TEXT_WM_BUTTON.text + "]";
        }
        if (k.ANIM_Exit.GetBool("show"))
        {
            screen += " | exit: " + k.TEXT_EXIT_MSG.text + " [" + k.TEXT_EXIT_BUTTON_YES.text + "] [" + k.TEXT_EXIT_BUTTON_NO.text + "]";
        }
        if (k.ANIM_Error.GetBool("show"))
        {
            screen += " | error: " + k.TEXT_ERROR_MSG.text + " [" + k.TEXT_ERROR_BUTTON.text + "]";
        }
        Console.WriteLine(screen);
    }
}
