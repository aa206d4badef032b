using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the player with its own commands, on settings kept in memory, never in the player's file.</summary>
static class Play
{
    static Player player;
    static StringWriter log;

    public static void Start(string prefsFile = null)
    {
        PlayerPrefs.Open(prefsFile);
        Random.InitState(7);
        log = new StringWriter();
        player = new Player(log);
    }

    /// <summary>Runs the commands and returns what the player printed for them.</summary>
    public static string Do(params string[] commands)
    {
        int from = log.GetStringBuilder().Length;
        foreach (var command in commands) player.Run(command);
        return log.ToString().Substring(from);
    }

    public static PlayerCtrl Ctrl => PlayerCtrl.UIAttr;
    public static CreateFish Fishes => GameObject.Find("ScriptHolder").GetComponent<CreateFish>();
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static GameObject[] Named(string name) => Engine.objects.Where(g => g.name == name && g.activeInHierarchy).ToArray();
}
