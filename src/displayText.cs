using UnityEngine;
using TMPro;

public class displayText : MonoBehaviour
{
    public TMP_Text triesDisplay;
    public TMP_Text timeDisplay;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        int minutes = Mathf.FloorToInt(lockScript.totalTime / 60f);
        // Seconds are what remains after whole minutes, e.g. 125.7 s gives 2 and 5, shown as
        // "2:05".
        int seconds = Mathf.FloorToInt(lockScript.totalTime - minutes * 60);

        string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);

        timeDisplay.text = "Total time: " + niceTime;
        triesDisplay.text = "Total tries: " + lockScript.totalTries.ToString();
    }
}
