// Runs the game as the host joins it, on a data folder of its own, and reads what it shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    public const string Home = "Menu/Canvas/Content/Home/Rows/";
    public const string Play = "Menu/PlayView(Clone)/RectangleControl/";
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter output = new StringWriter();

    public Game(int versionCode = 43)
    {
        Player.output = output;
        Start(versionCode);
    }

    public void Start(int versionCode = 43)
    {
        Host.Boot(Data, versionCode, 1);
    }

    public string Printed
    {
        get { return output.ToString(); }
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
    }

    public GameObject Find(string path)
    {
        return Host.Find(path);
    }

    public bool Shown(string path)
    {
        GameObject go = Find(path);
        return go != null && go.activeInHierarchy;
    }

    public string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    public string Trigger(string path)
    {
        return Find(path).GetComponent<Animator>().lastTrigger;
    }

    /// <summary>Starts the song of a Home row with one of its play buttons, then waits for the play view.</summary>
    public void PlaySong(int row, string handler = "startPlayingSong", string button = "PlayButton")
    {
        Do("call " + Home + "Row" + row + "/ItemListPrefab/ButtonWrapper/" + button + " ButtonController." + handler, "wait 1.2");
    }

    /// <summary>Taps the middle of a world rectangle, kept on the screen.</summary>
    public void TapWorld(float x, float y)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, Math.Min(y, 4.9f), 0));
        Do(FormattableString.Invariant($"tap {p.x} {p.y}"));
    }

    public void TapStart()
    {
        Bounds b = Find(Play + "StartButton").GetComponent<SpriteRenderer>().bounds;
        TapWorld(b.center.x, b.center.y);
        Do("wait 0.3");
    }

    /// <summary>The lowest tile on the screen column that is still to be tapped.</summary>
    public Rectangle NextTile()
    {
        return Find(Play.TrimEnd('/')).GetComponentsInChildren<Rectangle>()
            .Where(r => !r.isHit && r.transform.position.x > -3 && r.transform.position.x < 3)
            .OrderBy(r => r.transform.position.y).FirstOrDefault();
    }

    /// <summary>Taps each tile as it comes on the screen, for the given time or until the round ends.</summary>
    public int Autoplay(float seconds)
    {
        int taps = 0;
        for (int frame = 0; frame < seconds * 60 && !RectangleParent.isGameOver; frame++)
        {
            Rectangle tile = NextTile();
            if (tile != null && tile.transform.position.y < 4.5f)
            {
                Bounds b = tile.GetComponent<SpriteRenderer>().bounds;
                TapWorld(b.center.x, b.center.y);
                taps++;
                frame++;
            }
            else
            {
                Player.Frame();
            }
        }
        return taps;
    }

    public void Dispose()
    {
        Player.Reset();
        Player.output = Console.Out;
        Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
        try
        {
            Directory.Delete(Data, true);
        }
        catch (IOException)
        {
        }
        Assert.Null(Printed.Split('\n').FirstOrDefault(line => line.StartsWith("Exception:")));
    }
}
