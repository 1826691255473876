/*
 * Each GUI pass draws the seconds since start, to two decimals, in the top-left corner, with the
 * font scaled from the screen width read in Awake.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    int width, height;
    Rect rect;
    GUIStyle labelStyle;
    private string currentTime;

    void Awake()
    {
        width = Screen.width;
        height = Screen.height;
        rect = new Rect(10, 10, width - 20, height - 20);
    }

    void OnGUI()
    {
        labelStyle = new GUIStyle(GUI.skin.GetStyle("label"));

        labelStyle.alignment = TextAnchor.UpperLeft;
        // Integer division scales the font in steps; e.g. width 1920 gives 1920 / 200 = 9, so size
        // 108.
        labelStyle.fontSize = 12 * (width / 200);

        currentTime = Time.time.ToString("f2");
        currentTime = "Time is: " + currentTime + " sec."; 
        GUI.Label(rect, currentTime, labelStyle); 
    }  
 }
