/*
 * Checks the on-screen game log. It keeps only the last eight lines, newest at the bottom, and
 * clears three seconds after the latest message.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpielLogTests : Welt
{
    [Fact]
    public void ShowsTheLastEightMessagesAndClearsThreeSecondsAfterTheLast()
    {
        var log = new GameObject("SpielLog", typeof(Text), typeof(SpielLogScript));
        Engine.RunFrame();
        Text text = log.GetComponent<Text>();
        Assert.StartsWith("Zeile 1\n", text.text);
        log.GetComponent<SpielLogScript>().setSpielLogText("acht");
        log.GetComponent<SpielLogScript>().setSpielLogText("neun");
        Assert.Equal("Zeile 2\nZeile 3\nZeile 4\nZeile 5\nZeile 6\nZeile 7\nacht\nneun\n", text.text);
        // A new message restarts the three-second timer, so the log still shows text 3.5 s after
        // neun and is empty 3.5 s after zehn.
        Sekunden(2);
        log.GetComponent<SpielLogScript>().setSpielLogText("zehn");
        Sekunden(1.5f);
        Assert.EndsWith("neun\nzehn\n", text.text);
        Sekunden(2);
        Assert.Equal("", text.text);
    }
}
