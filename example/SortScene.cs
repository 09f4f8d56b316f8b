using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The scene as Unity would load it: the canvas, the controls, the bar prefab and the SortVisualizer,
// with the user's commands turned into the controls' text and button presses, and the bars read off the screen.
public class SortScene
{
    public readonly TMP_InputField LineCount;
    public readonly TextMeshProUGUI SortName, Mode, ErrorMessage;
    public readonly SortVisualizer Visualizer;
    readonly Transform canvas;

    public SortScene()
    {
        Player.Load();
        // Created before Start is called, because Start finds the canvas by the name "Canvas" and
        // every bar is parented to it.
        canvas = new GameObject("Canvas").transform;
        LineCount = new GameObject("InputField", typeof(TMP_InputField)).GetComponent<TMP_InputField>();
        SortName = Caption("SortDropdownLabel");
        Mode = Caption("ModeDropdownLabel");
        // Starts as the exact placeholder that SettingUpdate rejects, so "set" before any "mode"
        // command reports the missing pattern.
        Mode.text = "生成パターンを選んでください...";
        ErrorMessage = Caption("ErrorMessage");
        var prefab = new GameObject("Line", typeof(RectTransform), typeof(Image));
        Visualizer = new GameObject("SortVisualizer", typeof(SortVisualizer)).GetComponent<SortVisualizer>();
        // The fields are private and found by name, so renaming one in SortVisualizer makes
        // GetField return null and this line throw.
        Serialize("if_linecount", LineCount);
        Serialize("dd_sortname", SortName);
        Serialize("dd_mode", Mode);
        Serialize("ErrorMessage", ErrorMessage);
        Serialize("Prefab", prefab);
        // Start runs only after every field is filled, as Unity would run it before any input
        // reaches the controls.
        Call("Start");
    }

    static TextMeshProUGUI Caption(string name) => new GameObject(name, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

    void Serialize(string field, object value) =>
        typeof(SortVisualizer).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Visualizer, value);

    void Call(string method) =>
        typeof(SortVisualizer).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Visualizer, null);

    // Carries out one command line; returns false for one it does not know.
    public bool Command(string line)
    {
        // At most two parts: everything after the first space stays whole, so "sort Bubble Sort"
        // sets the label to "Bubble Sort".
        var parts = line.Trim().Split(' ', 2);
        var text = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "count": LineCount.text = text; break;
            case "sort": SortName.text = text; break;
            case "mode": Mode.text = text; break;
            case "set": Visualizer.SettingUpdate(); break;
            case "start": Visualizer.SortStart(); break;
            case "stop": Visualizer.Stop(); break;
            case "step": Visualizer.Step(); break;
            case "restart": Visualizer.Restart(); break;
            // Invariant culture, so the dot is the decimal mark whatever the machine's locale.
            case "wait": Player.Run(float.Parse(text, CultureInfo.InvariantCulture)); break;
            default: return false;
        }
        return true;
    }

    // The bars from left to right, each bar's value worked out from its height; r marks a red bar, g a green one.
    public string Bars()
    {
        var bars = Player.Objects.Where(o => o.transform.parent == canvas).OrderBy(o => o.transform.position.x).ToList();
        return string.Join(" ", bars.Select(bar =>
        {
            // Bars are drawn Screen.height * 0.8 * value / count high, and this reverses that:
            // with height 1000, 4 bars and a bar 600 high, 600 * 4 / 800 = 3. Rounding removes
            // float error.
            var value = Math.Round(bar.GetComponent<RectTransform>().sizeDelta.y * bars.Count / (Screen.height * 0.8f));
            var color = bar.GetComponent<Image>().color;
            // Red is (255,0,0) and green (0,255,0), so a zero green or red channel tells them
            // apart; white gives no letter.
            return value + (color.r == 0 ? "g" : color.g == 0 ? "r" : "");
        }));
    }
}
