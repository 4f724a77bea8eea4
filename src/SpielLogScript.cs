/*
 * Shows the latest game log lines in a UI Text on the same object. Each new line is appended to
 * both lists, and the visible text is rebuilt as a window of up to eight lines starting at
 * currentLogPosition. The text is cleared three seconds after the most recent line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpielLogScript : MonoBehaviour
{
    public List<string> SpielLogTextGanz = new List<string>();
    public List<string> SpielLogTextTemp = new List<string>();
    public int currentLogPosition = 0;

    private int MaxLinesInTextTemp = 8;
    private int AnzahlAngezeigteZeilen = 8;
    int istAmAusblenden = 0;

    void Start()
    {
        setSpielLogText("Zeile 1");
        setSpielLogText("Zeile 2");
        setSpielLogText("Zeile 3");
        setSpielLogText("Zeile 4");
        setSpielLogText("Zeile 5");
        setSpielLogText("Zeile 6");
        setSpielLogText("Zeile 7");
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setSpielLogText(string spielLog)
    {
        gameObject.GetComponent<Text>().text = "";
        SpielLogTextGanz.Add(spielLog);
        SpielLogTextTemp.Add(spielLog);
        for (int i = 0; i < MaxLinesInTextTemp; i++)
        {
            // Skips window slots past the end of the list, so fewer than eight lines show early
            // on.
            if (SpielLogTextTemp.Count >= currentLogPosition + i + 1)
            {
                gameObject.GetComponent<Text>().text += SpielLogTextTemp[currentLogPosition + i] + "\n";
            }
        }
        if (SpielLogTextTemp.Count > AnzahlAngezeigteZeilen -1)
        {
            currentLogPosition++;
        }
        // Counts pending hides so only the last one scheduled clears the text; an earlier pending
        // hide just decrements the count.
        istAmAusblenden++;
        Invoke("ausblendeSpielLogText", 3);
    }


    void ausblendeSpielLogText()
    {
        istAmAusblenden--;
        if (istAmAusblenden == 0)
        {
            gameObject.GetComponent<Text>().text = "";
        }
    }
}
