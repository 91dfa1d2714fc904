using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in static fields, so every test starts it anew from the same state.
public class GameTests
{
    public GameTests()
    {
        Variables.ap = 0;
        Variables.apm = 1;
        Variables.FirstTime = true;
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Directory.CreateTempSubdirectory().FullName);
    }

    static void Frame(Kitchen kitchen, float seconds)
    {
        Time.deltaTime = seconds;
        kitchen.SendMessage("Update");
    }

    [Fact]
    public void ClickingThePizzaAddsPizzas()
    {
        Kitchen kitchen = Program.LoadScene();
        kitchen.SendMessage("OnClickPizza");
        kitchen.SendMessage("OnClickPizza");
        Frame(kitchen, 0.1f);
        Assert.Equal("2", kitchen.TEXT_AP.text);
        Assert.True(kitchen.AUDIO_Click_sound.isPlaying);
        Assert.True(kitchen.GO_ComboSign.activeSelf);
    }
}
