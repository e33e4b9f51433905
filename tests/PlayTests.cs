using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void SurvivingTheSongLoopsFasterWithThreeStarsThenACrown()
    {
        using (var game = new Game())
        {
            game.PlaySong(0);
            game.TapStart();
            var sw = System.Diagnostics.Stopwatch.StartNew();
            int taps = game.Autoplay(115);
            System.IO.File.AppendAllText("/tmp/out.txt", "taps " + taps + " in " + sw.ElapsedMilliseconds + " over " + RectangleParent.isGameOver + " pitch " + game.Find("Menu").GetComponent<AudioSource>().pitch + "\n");
            System.IO.File.AppendAllText("/tmp/out.txt", game.Printed.Substring(System.Math.Max(0, game.Printed.Length - 3000)));
        }
    }
}
