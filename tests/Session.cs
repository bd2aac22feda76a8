using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A game started through the player, with its own save file and its printed lines.</summary>
public class Session
{
    public readonly Player Player;
    public readonly string Prefs;
    readonly StringWriter output = new StringWriter();

    /// <summary>Starts the game; a level or setting given is written to the save first, as an earlier run would have.</summary>
    public Session(int level = 0, string setting = null, string prefs = null)
    {
        Prefs = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        if (level > 0 || setting != null)
        {
            Engine.Reset(Prefs);
            PlayerPrefs.SetInt("Level", Math.Max(level, 1));
            if (setting != null) PlayerPrefs.SetString("Setting", setting);
            PlayerPrefs.Save();
        }
        Console.SetOut(output);
        Player = new Player(Prefs);
    }

    public Session Do(params string[] commands)
    {
        foreach (var c in commands) Player.Run(c);
        return this;
    }

    /// <summary>What was printed since the last call.</summary>
    public string Printed()
    {
        var s = output.ToString();
        output.GetStringBuilder().Clear();
        return s;
    }

    public Ball_st Ball => Player.Ball;
    public GameManager_st Gm => GameManager_st.Inst;
    public bool Shown(params int[] path)
    {
        var t = Ball.UI;
        foreach (var i in path) t = t.GetChild(i);
        return t.gameObject.activeSelf;
    }
    public string Text(params int[] path)
    {
        var t = Ball.UI;
        foreach (var i in path) t = t.GetChild(i);
        return t.GetComponent<UnityEngine.UI.Text>().text;
    }
    public Rigidbody Body => Ball.GetComponent<Rigidbody>();

    /// <summary>A level started with the tutorial closed.</summary>
    public Session Level() => Do("click StartButton", "click ClickButton", "click ClickButton");

    /// <summary>Aims from below the ball (level 1 puts it near the screen's middle), holds still until the lock.</summary>
    public Session Lock(float x = 540, float y = 300) => Do($"touch {x} {y}", "wait 0.7");
}
