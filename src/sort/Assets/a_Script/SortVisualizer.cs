/*
 * Draws an integer array as a row of UI bars and animates one of 21 sorting algorithms on it, one
 * comparison or write at a time. SettingUpdate checks the input field and dropdowns, then builds
 * numlist with MakeArray and the bars with MakePrefabs. SortStart seeds per-algorithm cursor
 * fields and starts SortCoroutine, which calls Sort every 0.025 s until sortend is set. Each
 * algorithm is a resumable state machine: the shared fields index1–index4 and check1–check3, plus
 * the explicit stacks and lists, carry the loop position between calls. Swap and Assignment keep
 * numlist and bar heights in step. Stop, Step and Restart pause, single-step and resume that same
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TMPro;

public class SortVisualizer : MonoBehaviour 
{
    /// <summary>
    /// Bar objects, index-aligned with numlist: lines[i] always shows numlist[i], so Swap and
    /// Assignment must resize the bar at the same index they write.
    /// </summary>
    List<GameObject> lines = new List<GameObject>();
    /// <summary>
    /// A name's position in this list becomes sorttype, and Sort's switch cases use those
    /// positions, so the order here must match the cases (13 is Bitonic, 18 is Sleep).
    /// </summary>
    List<string> sortnames = new List<string>();
    /// <summary>
    /// count is both the element count and the scale for bar height; SettingUpdate overwrites it
    /// from the input field, and file mode replaces it with the number of values read.
    /// </summary>
    int count = 30, sorttype;
    /// <summary>
    /// Generated patterns fill this with values from 1 to count; bar height is proportional to
    /// value/count.
    /// </summary>
    int[] numlist;
    [SerializeField] private TMP_InputField if_linecount;
    [SerializeField] private TextMeshProUGUI dd_sortname, dd_mode, ErrorMessage;
    [SerializeField] private GameObject Prefab;
    /// <summary>
    /// Generic cursors whose meaning depends on sorttype; SortStart resets only those the chosen
    /// algorithm reads.
    /// </summary>
    int index1=0, index2=0, index3=0, index4=0;
    /// <summary>
    /// Per-algorithm state such as a gap, pivot value, saved key, phase number or swapped flag,
    /// again reset in SortStart.
    /// </summary>
    int check1=0, check2=0, check3=0;
    /// <summary>
    /// settingsuccessed gates every control button; sortend is true both after setup and after a
    /// finished run, and false while a run is in progress or paused; the last three flags are
    /// outputs of file-mode MakeArray, read by SettingUpdate.
    /// </summary>
    bool settingsuccessed = false, sortend = false, fileExists, numOver, notInt;
    /// <summary>
    /// sorting is true while SortCoroutine is running; sortEndEffectRunning is true while the green
    /// sweep plays, and SortCoroutine waits on it.
    /// </summary>
    bool sorting = false, sortEndEffectRunning = false;
    /// <summary>
    /// Parent for the bar objects, found by name in Start.
    /// </summary>
    GameObject canvas;
    /// <summary>
    /// Handles kept so Stop and Step can halt the running sort coroutine without touching other
    /// coroutines.
    /// </summary>
    Coroutine SortingCoroutine, SortEndCoroutine;
    // quicksortのスタック
    LinkedList<string> QuickSortStack;
    // stoogesortのスタック
    Stack<string> StoogeSortStack;
    // slowsortのスタック
    Stack<string> SlowSortStack;
    // mergesortの途中挿入
    List<int> Merge1, Merge2, Merged;
    // binsortの途中挿入
    int[] bin;
    // sleepsortのコルーチン
    List<Coroutine> sleepSortCoroutines;
    /// <summary>
    /// Set when Sleep Sort is selected; it makes Stop, Step and Restart refuse, since that sort's
    /// progress lives in many independent coroutines.
    /// </summary>
    bool sleepSort=false;

    // 初期化
    void Start() 
    {
        // The scene must contain an object named "Canvas", or MakePrefabs has no parent to attach
        // bars to.
        canvas = GameObject.Find("Canvas");
        // coroutineのリストを初期化
        sleepSortCoroutines = new List<Coroutine>();
        // Entries 0–20 in this order are the sorttype values handled by SortStart and Sort.
        sortnames.Add("Simple Sort");
        sortnames.Add("Bubble Sort");
        sortnames.Add("Selection Sort");
        sortnames.Add("Insertion Sort");
        sortnames.Add("Shell Sort");
        sortnames.Add("Quick Sort");
        sortnames.Add("Heap Sort");
        sortnames.Add("Merge Sort");
        sortnames.Add("Bin Sort");
        sortnames.Add("Gnome Sort");
        sortnames.Add("Shaker Sort");
        sortnames.Add("Odd Even Sort");
        sortnames.Add("Pancake Sort");
        sortnames.Add("Bitonic Sort");
        sortnames.Add("Comb Sort");
        sortnames.Add("Bogo Sort");
        sortnames.Add("Bozo Sort");
        sortnames.Add("Stooge Sort");
        sortnames.Add("Sleep Sort");
        sortnames.Add("Slow Sort");
        sortnames.Add("Special");
    }
    // 設定を更新
    public void SettingUpdate()
    {
        // すべてのコルーチンとエフェクトを止める
        StopAllCoroutines();
        // StopAllCoroutines also kills SortEndEffect and SleepSort before they can clear these
        // flags themselves, so they are cleared by hand here.
        sortEndEffectRunning = false;
        sleepSort = false;
        sorting = false;
        // sleep_sortのコルーチンを削除
        sleepSortCoroutines.Clear();

        // Removes red or green highlights left by an interrupted step before the bars are rebuilt.
        ColorReset();
        // Cleared first so that any early return below leaves every control button locked until a
        // setup passes all checks.
        settingsuccessed = false;
        // 要素数を適正化
        if (!int.TryParse(if_linecount.text, out count))
        {
            // A failed TryParse also sets count to 0; each error text is cleared two seconds later
            // by ResetErrorMessage, invoked by name.
            ErrorMessage.text = "入力形式が正しくありません！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }

        // ソートアルゴリズムの選択
        string sortnametmp = dd_sortname.text;
        var sorttypetmp = -1;
        // The dropdown's shown text is matched against sortnames; a placeholder or unknown text
        // matches nothing and leaves -1.
        for (var i = 0; i <= sortnames.Count-1; i++)
        {
            if (sortnametmp == sortnames[i]) sorttypetmp = i;
        }
        if (sorttypetmp == -1)
        {
            ErrorMessage.text = "ソートアルゴリズムを選んで下さい！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        // 18 is Sleep Sort's position in sortnames.
        if (sorttypetmp == 18) sleepSort = true;
        else sleepSort = false;
        sorttype = sorttypetmp;

        // 要素数のエラーの判定
        if (count > 512)
        {
            // Accepted sizes are 2 to 512 from the input field; in file mode these limits check
            // the typed number, while the real count later comes from the file.
            ErrorMessage.text = "要素数が大きすぎます！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        if (count <= 1)
        {
            ErrorMessage.text = "要素数が小さすぎます！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }


        
        // Bitonic pairs index i with i XOR j, which stays in range only for power-of-two sizes;
        // with count 6, i = 4 and j = 2 give partner 6, past the end.
        if (sorttype == 13 && !PowerOfTwoCheck(count))
        {
            ErrorMessage.text = "Bitonic Sortの要素数は2の累乗にしてください！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }

        // 生成パターンの選択
        var mode = -1;
        string modetxt = dd_mode.text;
        // The placeholder is recognised by exact text comparison.
        if (modetxt == "生成パターンを選んでください...")
        {
            ErrorMessage.text = "生成パターンを選んでください！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        // The leading digit of the option text picks the pattern: "3…" gives mode 2 (random);
        // int.Parse throws if the first character is not a digit.
        mode = int.Parse(modetxt.Substring(0,1))-1;

        // Must run before the checks below, because mode 8 sets fileExists, notInt and numOver
        // here.
        MakeArray(mode);
        // The file checks run in this order because notInt and numOver are only updated once the
        // file has been read.
        if (mode==8 && !fileExists) 
        {
            ErrorMessage.text =  "ファイルが読み取れませんでした！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        if (mode==8 && notInt)
        {
            ErrorMessage.text = "数値を入力してください！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }

        if (mode==8 && numOver)
        {
            ErrorMessage.text = "要素数より大きい値を入力しないで下さい！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        
        // Bars are rebuilt only after every check passes; sortend true marks "ready", which
        // SortStart requires.
        MakePrefabs();
        sortend = true;
        sorting = false;
        settingsuccessed = true;
    }
    // 数列を作る
    void MakeArray(int mode)
    {
        // Sized by the current count; mode 8 replaces this array with one sized to the file.
        numlist = new int[count];
        switch (mode) 
        {
            // 昇順
            case 0:
                // Ascending 1..count, so bar heights grow left to right up to the full 80% height.
                for (int i = 0; i <= count-1; i++)
                {
                    numlist[i] = i + 1;
                }
                break;
            // 降順
            case 1:
                // Writes from the back: with count 3 the result is [3,2,1].
                for (int i = 0; i <= count-1; i++)
                {
                    numlist[count-1-i] = i + 1;
                }
                break;
            // random
            case 2:
                // Random permutation: each pick takes one remaining value and removes it, so each
                // of 1..count appears exactly once.
                var randomList = new List<int>();
                for (int i = 1; i <= count; i++)
                {
                    randomList.Add(i);
                }
                for (int i = 0; i <= count-1; i++)
                {
                    // Random.Range with int arguments excludes the maximum, so this is a valid
                    // index into the remaining values.
                    var randomIndex = UnityEngine.Random.Range(0, randomList.Count);
                    numlist[i] = randomList[randomIndex];
                    // Remove works by value, which is unique here, so it drops exactly the value
                    // just taken.
                    randomList.Remove(numlist[i]);
                }
                break;
            // ほぼ昇順
            case 3:
                for (int i = 0; i <= count-1; i++)
                {
                    numlist[i] = i + 1;
                }
                // count/10 + 1 random swaps on ascending data; count 30 gives 4 swaps, and j may
                // equal k, making a swap a no-op.
                for (int i = 0; i <= count/10; i++)
                {
                    var j = UnityEngine.Random.Range(0, count);
                    var k = UnityEngine.Random.Range(0, count);
                    var tmp = numlist[j];
                    numlist[j] = numlist[k];
                    numlist[k] = tmp;
                }
                break;
            // ほぼ降順
            case 4:
                for (int i = 0; i <= count-1; i++)
                {
                    numlist[count-1-i] = i + 1;
                }
                for (int i = 0; i <= count/10; i++)
                {
                    var j = UnityEngine.Random.Range(0, count);
                    var k = UnityEngine.Random.Range(0, count);
                    var tmp = numlist[j];
                    numlist[j] = numlist[k];
                    numlist[k] = tmp;
                }
                break;
            // 等値
            case 5:
                for (int i = 0; i <= count-1; i++)
                {
                    // Every element gets count/2 (15 for count 30), so all bars share one height.
                    numlist[i] = count/2;
                }
                break;
            // 2つの値
            case 6:
                for (int i = 0; i <= count-1; i++)
                {
                    // Each element is count/2 or count with equal chance.
                    if (UnityEngine.Random.Range(0, 2) == 0) numlist[i] = count/2;
                    else numlist[i] = count;
                }
                break;
            // 重複
            case 7:
                for (int i = 0; i <= count-1; i++)
                {
                    // Values 1..count with repeats allowed, since the int maximum of Random.Range
                    // is exclusive.
                    numlist[i] = UnityEngine.Random.Range(1, count + 1);
                }
                break;
            // ファイル読み込み
            case 8:
                var dir = Application.dataPath;
                // The file is looked for next to a trimmed form of Application.dataPath, under the
                // fixed name Input_Array.txt.
                string path = dir.Substring(0, dir.Length-19) + "Input_Array.txt";
                fileExists = File.Exists(path);
                // ファイルが存在するか
                if (fileExists)
                {
                    var contents = File.ReadAllText(path);
                    // Only the first line is used; later lines are ignored.
                    var lines = contents.Split("\n");
                    // ファイルが空でないか
                    if (lines.Length >= 1)
                    {
                        // Values are separated by single spaces; two spaces in a row produce an
                        // empty token, which fails to parse and sets notInt.
                        var nums = lines[0].Split(" ");
                        var numtmp = new int[nums.Length];
                        notInt = false;
                        // 要素が数値型か
                        for (int i = 0; i<= numtmp.Length-1; i++)
                        {
                            if (int.TryParse(nums[i], out var number))
                            {
                                numtmp[i] = number;
                            }
                            else
                            {
                                notInt = true;
                                // Returning here leaves numlist as the zero-filled array of the
                                // old count, but SettingUpdate rejects the setup on notInt.
                                return;
                            }
                        }
                        // The bar count follows the file, whatever was typed in the input field.
                        count = numtmp.Length;
                        numlist = numtmp;
                        // 要素数以上の値がないか
                        numOver = false;
                        // Values above count are flagged because bar height scales by value/count
                        // and BinSort's bin array has only count+1 slots.
                        for (int i = 0; i <= count-1; i++)
                        {
                            if (numlist[i] > count) numOver = true;
                        }
                    }
                    else fileExists = false;
                }
                else fileExists = false;
                break;
        }
    }
    // 棒オブジェクトを生成
    void MakePrefabs()
    {
        // 棒オブジェクトをdestroyするリストを作る
        for (int i = 0; i <= lines.Count-1; i++)
        {
            // destroyするのは棒
            Destroy(lines[i]);
        }
        // 棒のリストをクリアーする
        lines.Clear();
        // 棒オブジェクトを設置するときに使用する変数
        Vector2 offset = new Vector2();
        // Bars start 10% in from the left and bottom edges of the screen.
        offset.x = Screen.width * 0.1f;
        offset.y = Screen.height * 0.1f;
        //棒オブジェクトを設置
        for (int i = 0; i <= count-1; i++)
        {
            // The prefab is placed at the running offset and then parented to the canvas.
            GameObject prefabs = Instantiate(Prefab, offset, Quaternion.identity);
            RectTransform prefabsRect = prefabs.GetComponent<RectTransform>();
            prefabs.transform.SetParent(canvas.transform);
            // Width splits 40% of the screen width among count bars; height is 80% of the screen
            // height times value/count. On a 1920×1080 screen with count 30, a bar is 25.6 wide
            // and value 15 is 432 tall.
            prefabsRect.sizeDelta = new Vector2(Screen.width*0.4f/count, Screen.height*0.8f*numlist[i]/count);
            // Bars are laid edge to edge with no gap.
            offset.x += Screen.width*0.4f/count;
            lines.Add(prefabs);
        }
    }

    // ソート開始(0-20)
    public void SortStart()
    {
        // Checked first, so a failed or never-run setup reports a setup error rather than "already
        // sorting".
        if (!settingsuccessed)
        {
            ErrorMessage.text = "正しく設定できていません！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        // sortend is false after a run starts and stays false while paused by Stop, so a paused
        // run must go on through Restart or Step; a fresh run needs SettingUpdate, which sets
        // sortend back to true.
        if (sortend == false || sortEndEffectRunning == true || sorting == true)
        {
            ErrorMessage.text = "すでにソート中です！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        sortend = false;
        sorting = true;
        switch (sorttype)
        {
            // SimpleSort
            case 0:
                // Simple Sort compares index1 with every later index2.
                index1 = 0;
                index2 = 1;
                break;
            // BubbleSort
            case 1:
                // Bubble Sort walks index2 down from the end to index1+1, carrying the smallest
                // value down to index1.
                index1 = 0;
                index2 = count-1;
                break;
            // SelectionSort
            case 2:
                // Selection Sort: index1 is the slot being filled, index2 scans, index3 tracks the
                // smallest value seen.
                index1 = 0;
                index2 = 0;
                index3 = 0;
                break;
            // InsertionSort
            case 3:
                // Insertion Sort keeps the key being inserted in check1 and compares leftward from
                // index2 = index1-1.
                index1 = 1;
                index2 = 0;
                check1 = numlist[index1];
                break;
            // ShellSort
            case 4:
                // Shell Sort gap sequence 1, 4, 13, 40, …: the loop overshoots count and then
                // steps back once; count 30 gives 1→4→13→40, then 40/3 = 13 as the first gap.
                check1 = 1;
                while (check1 < count) {
                    check1 = check1 * 3 + 1;
                }
                check1 /= 3;
                index1 = check1;
                index2 = 0;
                // check2 is the key being inserted at distance check1.
                check2 = numlist[index1];
                break;
            // QuickSort
            case 5:
                // Quick Sort: index1 and index2 are the scanning ends, index3 the pivot position
                // and check1 the pivot value, read once per range.
                index1 = 0;
                index2 = count-1;
                index3 = (count-1)/2;
                check1 = numlist[index3];
                // Ranges are stored as "left right" strings; the list's head acts as the top of
                // the stack.
                QuickSortStack = new LinkedList<string>();
                QuickSortStack.AddFirst(index1.ToString() + " " + index2.ToString());
                break;
            // HeapSort
            case 6:
                // Heap Sort begins sifting at the last internal node, count/2-1 (14 for count 30);
                // check1 holds the value being sifted, check2 its current hole, and index3 the
                // last heap index.
                index1 = count/2-1;
                index2 = index1*2;
                index3 = count-1;
                check1 = numlist[index1];
                check2 = index1;
                // check3 = 1 makes the first extraction step swap the root to the end before
                // sifting.
                check3 = 1;
                break;
            // MergeSort
            case 7:
                // Merge Sort is bottom-up: check1 is the run width (1, 2, 4, …), check2 the phase
                // (0 gather and merge, 1 write back), and index2 the start of the current pair of
                // runs.
                check1 = 1;
                check2 = 0;
                index1 = 0;
                index2 = 0;
                index3 = 0;
                Merge1 = new List<int>();
                Merge2 = new List<int>();
                Merged = new List<int>();
                break;
            // BinSort
            case 8:
                index1 = 0;
                index2 = 0;
                index3 = 0;
                check1 = 0;
                // One counter per possible value 0..count, so values must not exceed count.
                bin = new int[count+1];
                break;
            // GnomeSort
            case 9:
                // Gnome Sort needs only its current position.
                index1 = 0;
                break;
            // ShakerSort
            case 10:
                // Shaker Sort: index3 and index4 are the right and left bounds still unsorted,
                // check2 the direction (0 rightward), check1 the swapped-this-pass flag.
                check1 = 0;
                check2 = 0;
                index1 = 0;
                index2 = 0;
                // Each rightward pass fixes the largest value at index3, which then shrinks.
                index3 = count-1;
                index4 = 0;
                break;
            // OddEvenSort
            case 11:
                // Odd-Even Sort: check1 is the pass parity, which is also the first index of the
                // pass, and check2 stays 1 only if the pass made no swap.
                index1 = 0;
                check1 = 0;
                check2 = 1;
                break;
            // PancakeSort
            case 12:
                // Pancake Sort: check2 is the length of the unsorted prefix, check1 the phase, and
                // index1 the position of the maximum found.
                index1 = 0;
                index2 = 0;
                index3 = 0;
                check1 = 0;
                check2 = count;
                break;
            // BitonicSort
            case 13:
                // Bitonic Sort: index1 is the block size k, index2 the compare distance j
                // (starting at k/2) and index3 the element i.
                index1 = 2;
                index2 = 1;
                index3 = 0;
                break;
            // CombSort
            case 14:
                index1 = 0;
                // Comb Sort's first gap is count*10/13 in integer math, so 30 gives 23; check2
                // records a swap in the current pass.
                check1 = count*10/13;
                check2 = 0;
                break;
            // BogoSort
            case 15:
                index1 = 0;
                // check1 = 1 makes the first Bogo step shuffle before any check.
                check1 = 1;
                break;
            // BozoSort
            case 16:
                index1 = 0;
                // check1 = 1 makes the first Bozo step do a random swap before any check.
                check1 = 1;
                break;
            // StoogeSort
            case 17:
                StoogeSortStack = new Stack<string>();
                // Stooge Sort ranges are "lo hi" strings, starting with the whole array.
                StoogeSortStack.Push("0 " + (count-1).ToString());
                break;
            // SleepSort
            case 18:
                // Sleep Sort's coroutines use index1 as the next free slot to write.
                index1 = 0;
                break;
            // SlowSort
            case 19:
                SlowSortStack = new Stack<string>();
                // Slow Sort entries are "left right phase"; phase 0 means the halves are not yet
                // queued, 1 means they have been sorted.
                SlowSortStack.Push("0 " + (count-1).ToString() + " 0");
                check1 = 0;
                break;
            // 特殊Sort
            case 20:
                index1 = 0;
                index2 = 0;
                break;
        }

        // The handle is kept so Stop and Step can halt exactly this coroutine.
        SortingCoroutine = StartCoroutine(SortCoroutine());
    }

    // ソートを実行・終了後にSortEndEffectを実行する
    IEnumerator SortCoroutine()
    {   
        // Each pass clears the previous step's red bars, runs one Sort step, then waits 0.025 s.
        while (!sortend)
        {
            ColorReset();
            Sort();
            yield return new WaitForSeconds(0.025f);
        }
        // sleep_sortはSortEndEffectを実行されない
        // 色を元に戻す
        ColorReset();
        // For Sleep Sort, Sort sets sortend on its first call, so the loop above exits at once;
        // the end effect is started by the last SleepSort coroutine instead.
        if (sleepSort == false)
        {
            sortEndEffectRunning = true;
            SortEndCoroutine = StartCoroutine(SortEndEffect());
            // Waiting here keeps sorting true until the sweep ends, so SortStart and Restart stay
            // refused meanwhile.
            while (sortEndEffectRunning)
            {
                yield return new WaitForSeconds(0.01f);
            }
            sorting = false;
            Debug.Log("End");
        }
        yield break;
    }

    // ソートストップ
    public void Stop()
    {
        if (sleepSort == true)
        {
            ErrorMessage.text = "Sleep Sort中です！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        if (!settingsuccessed)
        {
            ErrorMessage.text = "正しく設定できていません！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }

        // Only the coroutine stops; the cursor fields keep their values, so Restart or Step
        // continue from the same point.
        if (SortingCoroutine != null) StopCoroutine(SortingCoroutine);
        sorting = false;
    }
    
    // ワンステップ
    public void Step()
    {
        if (sleepSort == true)
        {
            ErrorMessage.text = "Sleep Sort中です！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        if (!settingsuccessed)
        {
            ErrorMessage.text = "正しく設定できていません！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }

        // A running coroutine is stopped first so its steps do not interleave with manual steps.
        if (sorting == true) StopCoroutine(SortingCoroutine);
        sorting = false;
        // Once the run has finished, further Step presses do nothing.
        if (!sortend)
        {
            ColorReset();
            Sort();
            // The green sweep plays only on the step that finishes the sort.
            if (sortend == true) SortEndCoroutine = StartCoroutine(SortEndEffect());
        }
    }
    
    // ソートリスタート
    public void Restart()
    {
        if (sleepSort == true)
        {
            ErrorMessage.text = "Sleep Sort中です！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        if (!settingsuccessed)
        {
            ErrorMessage.text = "正しく設定できていません！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }
        // Also accepted after a finished run; SortCoroutine then skips its loop and only replays
        // the end effect.
        if (sorting == true || sortEndEffectRunning == true)
        {
            ErrorMessage.text = "すでにソート中です！";
            Invoke("ResetErrorMessage", 2f);
            return;
        }

        // Resumes from the saved cursor fields, not from SortStart's initial values.
        SortingCoroutine = StartCoroutine(SortCoroutine());
        sorting = true;
    }

    // 棒を白色にする
    void ColorReset()
    {
        // 色を元に戻す
        for (int i = 0; i <= lines.Count-1; i++)
        {
            // White is the resting colour; ColorReset runs before each step so only that step's
            // bars show red.
            lines[i].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
    }
    // ソート(0-20)
    void Sort()
    {
        // Temporaries shared by several cases, declared once because each case is a block of the
        // same switch.
        int[] stack;
        int left,right;
        int delNum;
        int middle;
        switch (sorttype)
        {
            // SimpleSort
            case 0:
                // Every pair (index1, index2) with index2 > index1 is compared, so index1 receives
                // the minimum of the rest. For count 3 the steps are (0,1), (0,2), (1,2), after
                // which index1 = 2 = count-1 and the run ends.
                RedLines(index1, index2);
                if (numlist[index1] > numlist[index2])
                {
                    Swap(index1, index2);
                }
                index2 += 1;
                if (index2 == count) 
                {
                    index1 += 1;
                    index2 = index1+1;
                }
                if (index1 == count-1) 
                {
                    sortend = true;
                }
                break;
            // BubbleSort
            case 1:
                // Compares index2 with its left neighbour and moves the smaller one left.
                RedLines(index2, index2-1);
                if (numlist[index2] < numlist[index2-1])
                {
                    Swap(index2-1, index2);
                }
                index2 -= 1;
                // When index2 reaches index1 the pass is over and position index1 holds the
                // minimum, so the next pass starts at the end with index1 one higher.
                if (index2 == index1)
                {
                    index2 = count-1;
                    index1 += 1;
                }
                if (index1 == count-1) 
                {
                    sortend = true;
                }
                break;
            // SelectionSort
            case 2:
                // Scan phase: one candidate per step; index2 == count signals that the scan is
                // done and the swap is due.
                if (index2 != count)
                {
                    RedLines(index2, index3);
                    if (numlist[index2] < numlist[index3])
                    {
                        index3 = index2;
                    }
                    index2++;
                }
                else
                {
                    // Moves the smallest value into slot index1; when index3 equals index1 this is
                    // a swap with itself.
                    RedLines(index1, index3);
                    Swap(index1, index3);
                    index1 += 1;
                    index2 = index1;
                    index3 = index1;
                    if (index1 == count) sortend = true;
                }
                break;
            // InsertionSort
            case 3:
                // Strict < stops at equal keys, which keeps equal values in their original order.
                if (index2 >= 0 && check1 < numlist[index2])
                {
                    // Shifts the larger value one place right; its old bar keeps its height until
                    // overwritten, so a value briefly shows twice.
                    RedLines(index2, index2 + 1);
                    Assignment(index2 + 1, numlist[index2]);
                    index2 -= 1;
                }
                else 
                {
                    // Drops the key into the gap. For [3,1]: the key 1 first shifts 3 right, then
                    // lands at index 0, giving [1,3], and index1 = 2 = count ends the run.
                    RedLines(index2+1, index1);
                    Assignment(index2+1, check1);
                    index1++;
                    if (index1 == count) sortend = true;
                    else 
                    {
                        index2 = index1-1;
                        check1 = numlist[index1];
                    }
                }
                break;
            // ShellSort
            case 4:
                // Same insertion as case 3, but with neighbours check1 apart.
                if (index2 >= 0 && check2 < numlist[index2])
                {
                    RedLines(index2, index2 + check1);
                    Assignment(index2 + check1, numlist[index2]);
                    index2 -= check1;
                }
                else 
                {
                    RedLines(index2+check1, index1);
                    Assignment(index2+check1, check2);
                    index1++;
                    // After each full pass the gap shrinks by a third: 13 → 4 → 1 → 0, and 0 ends
                    // the sort.
                    if (index1 == count) 
                    {
                        check1 /= 3;
                        if (check1 < 1) 
                        {
                            sortend = true;
                            // Leaving here avoids reading numlist[index1] below while index1
                            // equals count.
                            break;
                        }
                        else index1 = check1;
                    }
                    // Loads the next key and starts comparing one gap to its left.
                    check2 = numlist[index1];
                    index2 = index1 - check1;
                }
                break;
            // QuickSort
            case 5:
                // 要素を取得
                stack = QuickSortStack.First.Value.Split(" ").Select(int.Parse).ToArray();
                // left and right are read every step but are needed only when the scans cross.
                left = stack[0];
                right = stack[1];
                // left, right判定
                if (numlist[index1] < check1)
                {
                    // One step moves index1 past one value smaller than the pivot value.
                    RedLines(index1, index3);
                    index1++;
                    break;
                }
                // One step moves index2 back past one value larger than the pivot value.
                if (numlist[index2] > check1)
                {
                    RedLines(index3, index2);
                    index2--;
                    break;
                }
                // index1, index2判定
                if (index1 <= index2)
                {
                    // Both ends stop at values on the wrong side, so they are exchanged and both
                    // move inward.
                    RedLines(index1, index2);
                    Swap(index1, index2);
                    index1++;
                    index2--;
                }
                // ソート範囲を変更判定
                if (index1 > index2)
                {
                    // スタックから削除
                    QuickSortStack.RemoveFirst();
                    // 左
                    if (index1 < right)
                    {
                        // [index1, right] is added first and [left, index2] after it, so the left
                        // part is at the head and gets partitioned next.
                        QuickSortStack.AddFirst(index1.ToString() + " " + right.ToString());
                    }
                    // 右
                    if (left < index2)
                    {
                        QuickSortStack.AddFirst(left.ToString() + " " + index2.ToString());
                    }
                    // スタックが空ならソート終了
                    if (QuickSortStack.Count == 0)
                    {
                        // With no range left, every part has been partitioned. For [2,1]: the swap
                        // gives [1,2], the scans cross, neither part has two elements, and the run
                        // ends.
                        sortend = true;
                        break;
                    }
                    // 要素を取得
                    stack = QuickSortStack.First.Value.Split(" ").Select(int.Parse).ToArray();
                    left = stack[0];
                    right = stack[1];
                    // index, checkを代入
                    index1 = left;
                    index2 = right;
                    // The new range's middle element becomes the pivot; its value is copied
                    // because swaps can move that element.
                    index3 = (index1+index2)/2;
                    check1 = numlist[index3];
                }
                break;
            // HeapSort
            case 6:
                // Build phase: index1 counts down to 0 over internal nodes, and each node's value
                // is sifted down through its hole check2.
                if (index1 >= 0)
                {
                    // Left child of the hole; the right child is index2+1.
                    index2 = 2*check2 + 1;
                    // 子ノードがない
                    if (index2 > count-1)
                    {
                        // The hole is a leaf, so the saved value goes there and the next node to
                        // the left is loaded.
                        RedLines(check2, index1);
                        Assignment(check2, check1);
                        index1 --;
                        if (index1 >= 0) 
                        {
                            check1 = numlist[index1];
                            check2 = index1;
                        }
                        break;
                    }
                    // 右ノードがある、またその値の方が大きい
                    if (index2 < count-1 && numlist[index2+1] > numlist[index2])
                    {
                        // Chooses the larger child, so the parent ends up at least as large as
                        // both.
                        index2 += 1;
                    }
                    // ヒープ条件を満たしている
                    if (check1 >= numlist[index2])
                    {
                        // The value is at least as large as the larger child, so it settles here.
                        RedLines(check2, index1);
                        Assignment(check2, check1);
                        index1 --;
                        if (index1 >= 0) 
                        {
                            check1 = numlist[index1];
                            check2 = index1;
                        }
                        break;
                    }
                    // ヒープ条件を満たすために交換
                    RedLines(check2, index2);
                    // The larger child moves up into the hole and the hole moves down to it.
                    Assignment(check2, numlist[index2]);
                    check2 = index2;
                    break;
                }
                // 降順に並び構成
                else
                {
                    // 最後の値を最初に持ってくる
                    if (check3 == 1)
                    {
                        // Extraction: the maximum at the root moves to index3, the end of the
                        // heap, and the value brought to the root is sifted.
                        RedLines(0, index3);
                        Swap(0, index3);
                        check3 = 0;
                        // The swapped-in value is held in check1 and the root becomes the hole.
                        check1 = numlist[0];
                        check2 = 0;
                        break;
                    }
                    // Same sift as the build phase, but the heap now covers only indices
                    // 0..index3-1.
                    index2 = 2*check2 + 1;
                    // 子ノードがない
                    if (index2 > index3-1)
                    {
                        // Placing the value ends this extraction; index3 shrinks and check3
                        // requests the next root swap.
                        RedLines(check2, 0);
                        Assignment(check2, check1);
                        check3 = 1;
                        index3 -= 1;
                        if (index3 == 0) 
                        {
                            sortend = true;
                        }
                        break;
                    }
                    // 右ノードがある、またその値の方が大きい
                    if (index2 < index3-1 && numlist[index2+1] > numlist[index2])
                    {
                        // The right child counts only if it lies inside the shrunken heap.
                        index2 += 1;
                    }
                    // ヒープ条件を満たしている
                    if (check1 >= numlist[index2])
                    {
                        // The value is at least as large as the larger child, so it settles and
                        // the heap shrinks.
                        RedLines(check2, 0);
                        Assignment(check2, check1);
                        check3 = 1;
                        index3 -= 1;
                        if (index3 == 0) 
                        {
                            sortend = true;
                        }
                        break;
                    }
                    // ヒープ条件を満たすために交換
                    RedLines(check2, index2);
                    // The larger child moves up into the hole and the hole moves down to it.
                    Assignment(check2, numlist[index2]);
                    check2 = index2;
                    break;
                }
            // MergeSort
            case 7:
                // 分類
                if (check2 == 0)
                {
                    // Gather phase: one element per step; the first check1 elements of the block
                    // from index2 go to Merge1, the rest to Merge2.
                    RedLines(index1, index1);
                    if (index1 - index2 < check1)
                        Merge1.Add(numlist[index1]);
                    else
                        Merge2.Add(numlist[index1]);
                    // The block is complete once 2*check1 elements are taken or the array ends;
                    // with count 5 and width 1 the blocks are [0,1], [2,3] and [4], and the last
                    // has only Merge1.
                    index1 += 1;
                    // 結合
                    if (index1 == count || index1-index2 == check1*2)
                    {
                        // The whole merge happens in this one step without drawing; strict < takes
                        // Merge2's element on ties.
                        var i1 = 0;
                        var i2 = 0;
                        while (i1 != Merge1.Count || i2 != Merge2.Count)
                        {
                            if (i1 == Merge1.Count)
                            {
                                Merged.Add(Merge2[i2]);
                                i2 += 1;
                            }
                            else if (i2 == Merge2.Count)
                            {
                                Merged.Add(Merge1[i1]);
                                i1 += 1;
                            }
                            else if (Merge1[i1] < Merge2[i2])
                            {
                                Merged.Add(Merge1[i1]);
                                i1 += 1;
                            }
                            else
                            {
                                Merged.Add(Merge2[i2]);
                                i2 += 1;
                            }
                        }
                        // Switches to the write-back phase, starting at the block's first index.
                        index3 = 0;
                        check2 = 1;
                    }
                    break;
                }
                // 格納
                else
                {
                    // Write-back phase: one merged value per step, at index2 + index3.
                    RedLines(index2 + index3, index2 + index3);
                    if (index3 <= Merged.Count-1)
                    {
                        Assignment(index2 + index3, Merged[index3]);
                        index3 += 1;
                    }
                    if (index3 == Merged.Count)
                    {
                        // Moves index2 to the next block and empties the buffers for it.
                        index2 += index3;
                        index3 = 0;
                        check2 = 0;
                        Merged.Clear();
                        Merge1.Clear();
                        Merge2.Clear();
                        if (index1 == count)
                        {
                            // After a full sweep of the array the run width doubles; once it
                            // covers count, one run spans everything.
                            check1 *= 2;
                            index1 = 0;
                            index2 = 0;
                            if (check1 >= count) sortend = true;
                        }
                    }
                    break;
                }
            // BinSort
            case 8:
                // Counting phase: one element per step is tallied by value.
                if (check1 == 0) 
                {
                    RedLines(index1, index1);
                    bin[numlist[index1]]+=1;
                    index1 += 1;
                    if (index1 == count) check1 = 1;
                    break;
                }
                // Skips empty values in one step without drawing; index2 only rises, so values
                // come out in ascending order.
                while (bin[index2] == 0)
                {
                    index2 += 1;
                }
                RedLines(index3, index3);
                // Writes value index2 at the next output slot; for [2,1,2] the counts give output
                // 1, 2, 2.
                Assignment(index3, index2);
                bin[index2] -= 1;
                index3 += 1;
                if (index3 == count) 
                {
                    sortend = true;
                }
                break;
            // GnomeSort
            case 9:
                // Position 0 has no left neighbour, so the walk starts at 1.
                if (index1 == 0)
                    index1 += 1;
                RedLines(index1, index1-1);
                // Equal neighbours count as ordered, so equal values are never swapped.
                if (numlist[index1] >= numlist[index1-1])
                    index1 += 1;
                else 
                {
                    // After a swap the walk steps back to recheck the moved value against its new
                    // left neighbour.
                    Swap(index1, index1-1);
                    index1 -=1;
                }
                // Reaching the end means every adjacent pair behind it is ordered.
                if (index1 == count)
                    sortend = true;
                break;
            // ShakerSort
            case 10:
                // left->right
                if (check2 == 0) 
                { 
                    // Rightward pass comparing adjacent pairs up to the index3 bound.
                    RedLines(index1, index1 + 1);
                    if (numlist[index1] > numlist[index1+1])
                    {
                        Swap(index1, index1+1);
                        check1 = 1;
                    }
                    index1 += 1;
                    // 右端に到達
                    if (index1 >= index3)
                    {
                        // A rightward pass fixes the largest value at index3, so the bound shrinks
                        // and the pass reverses; a pass with no swap ends the sort.
                        index3 -= 1;
                        index1 = index3;
                        // ソート完了
                        if (check1 == 0)
                            sortend = true;
                        // ソートが続く
                        check1 = 0;
                        check2 = 1;
                        break;
                    }
                    break;
                }
                // right->left
                else 
                {
                    // Leftward pass compares the same kind of pairs, moving down toward index4.
                    RedLines(index1, index1 + 1);
                    if (numlist[index1] > numlist[index1+1])
                    {
                        Swap(index1, index1+1);
                        check1 = 1;
                    }
                    index1 -= 1;
                    // 左端に到達
                    if (index1 == index4-1)
                    {
                        // A leftward pass fixes the smallest value at index4, so the left bound
                        // grows and the pass reverses.
                        index4 += 1;
                        index1 = index4;
                        // ソート完了
                        if (check1 == 0)
                            sortend = true;
                        // ソートが続く
                        check1 = 0;
                        check2 = 0;
                        break;
                    }
                    break;
                }
            // OddEvenSort
            case 11:
                // Guards the odd pass when count is 2: it starts at index1 = 1 and has no pair to
                // compare.
                if (index1 < count-1)
                {
                    RedLines(index1, index1 + 1);
                    if (numlist[index1] > numlist[index1+1])
                    {
                        Swap(index1, index1+1);
                        check2 = 0;
                    }
                }
                // Pairs do not overlap within a pass: (0,1), (2,3), … or (1,2), (3,4), ….
                index1 += 2;
                if (index1 >= count-1)
                {
                    // The sort ends only after an odd pass (check1 == 1) that made no swap.
                    if (check1 == 1 && check2 == 1) sortend = true;
                    // Flips the parity, starts the next pass at that index, and resets the no-swap
                    // flag.
                    check1 = 1-check1;
                    index1 = check1;
                    check2 = 1;
                }
                break;
            // PancakeSort
            case 12:
                // 最大値を先頭に
                if (check1 == 0)
                {
                    // Scan phase: finds the position of the maximum in the unsorted prefix
                    // 0..check2-1; strict > keeps the first maximum.
                    RedLines(index1, index2);
                    if (numlist[index2] > numlist[index1]) index1 = index2;
                    index2++;
                    // The scan is done; the flip phases follow.
                    if (index2 == check2) 
                    {
                        check1 = 1;
                        index2 = 0;
                        // 先頭が最大値の場合更に終端を小さくしてループ
                        if (index1 == check2)
                        {
                            check1 = 0;
                            check2--;
                        }
                        index3 = 0;
                    }
                    break;
                }
                // 最大値を最大位置までreverse
                if (check1 == 1)
                {
                    // First flip reverses 0..index1 one swap per step, which brings the maximum to
                    // the front.
                    RedLines(index3, index1);
                    Swap(index3, index1);
                    index3++;
                    index1--;
                    if (index3 >= index1)
                    {
                        check1 = 2;
                        index3 = 0;
                        // Second flip will reverse the whole unsorted prefix 0..check2-1.
                        index1 = check2-1;
                    }
                    break;
                }
                // 最大値を最後までreverse
                RedLines(index3, index1);
                // Second flip moves the front maximum to position check2-1.
                Swap(index3, index1);
                index3++;
                index1--;
                if (index3 >= index1)
                {
                    check1 = 0;
                    index3 = 0;
                    index1 = 0;
                    // That position is now final, so the unsorted prefix shrinks by one.
                    check2--;
                    if (check2 <= 0) sortend = true;
                }
                break;
            // BitonicSort
            case 13:
                // 演算
                var index = index3 ^ index2;
                // The partner is index3 XOR index2; each pair is handled once, from its lower
                // index.
                RedLines(index, index3);
                if (index > index3)
                {
                    // Blocks whose index3 & index1 is 0 are sorted ascending, the others
                    // descending, which builds the bitonic sequences the next block size merges.
                    if ((index3 & index1) == 0 && numlist[index3] > numlist[index] || (index3 & index1) != 0 && numlist[index3] < numlist[index])
                    {
                        Swap(index3, index);
                    }
                }
                index3 += 1;

                // After all i, the distance halves; once it reaches 0 the block size doubles and
                // the distance restarts at half of it. For count 4 the (k, j) passes are (2,1),
                // (4,2), (4,1), then k = 8 > 4 ends the run.
                if (index3 == count)
                {
                    index3 = 0;
                    index2 /= 2;
                    if (index2 <= 0)
                    {
                        index1 *= 2;
                        index2 = index1 / 2;
                        if (index1 > count)
                        {
                            sortend = true;
                        }
                    }
                }

                break;
            // CombSort
            case 14:
                // End of a pass at the current gap.
                if (index1 + check1 >= count)
                {
                    // Only a pass at gap 1 with no swap ends the sort; larger gaps shrink, as 30
                    // gives 23, 17, 13, 10, 7, 5, 3, 2, 1.
                    if (check1 == 1)
                    {
                        if (check2 == 0)
                            sortend = true;
                    }
                    else
                        check1 = check1*10/13;
                    // The swap flag is reset for every new pass, so only the final gap-1 pass
                    // decides.
                    check2 = 0;
                    index1 = 0;
                    break;
                }
                // Compares elements check1 apart and swaps them if out of order.
                RedLines(index1, index1+check1);
                if (numlist[index1] > numlist[index1+check1])
                {
                    Swap(index1, index1+check1);
                    check2 = 1;
                }
                index1++;
                break;
            // BogoSort
            case 15:
                // 変更があれば
                if (check1 == 1)
                {
                    // シャッフル
                    numlist = numlist.OrderBy(a => System.Guid.NewGuid()).ToArray();
                    // The shuffled values replace numlist, so every bar is redrawn from it.
                    for (var i = 0; i <= count-1; i++)
                    {
                        Assignment(i, numlist[i]);
                    }
                    check1 = 0;
                    index1 = 0;
                    break;
                }
                // 変更がなかったら
                RedLines(index1, index1+1);
                // One adjacent pair per step; any descent triggers a new shuffle on the next step.
                if (numlist[index1] > numlist[index1+1])
                {
                    check1 = 1;
                    break;
                }
                // Reaching the last pair without a descent means the array is sorted.
                index1 += 1;
                if (index1 == count-1)
                    sortend = true;
                break;
            // BozoSort
            case 16:
                // 入れ替えが発生したら
                if (check1 == 1)
                {
                    // Two random positions, possibly the same, are swapped instead of a full
                    // shuffle.
                    var a = UnityEngine.Random.Range(0, count);
                    var b = UnityEngine.Random.Range(0, count);
                    RedLines(a, b);
                    Swap(a, b);
                    check1 = 0;
                    index1 = 0;
                    break;
                }
                // The check pass is the same as Bogo Sort's.
                RedLines(index1, index1+1);
                if (numlist[index1] > numlist[index1+1])
                {
                    check1 = 1;
                    break;
                }
                index1 += 1;
                if (index1 == count-1)
                    sortend = true;
                break;
            // StoogeSort
            case 17:
                // 要素をスタックからpopして分割
                stack = StoogeSortStack.Pop().Split(" ").Select(int.Parse).ToArray();
                // Pops one range per step and puts the smaller end value first.
                RedLines(stack[0], stack[1]);
                // 小さい方を先頭に
                if (numlist[stack[1]] < numlist[stack[0]])
                {
                    Swap(stack[0], stack[1]);
                }
                // 3要素以上あったら更に分割
                if (stack[1]-stack[0]+1>=3)
                {
                    // 分割数
                    delNum = (stack[1]-stack[0]+1)/3;
                    // Pushed in reverse so they pop in order: first two thirds, last two thirds,
                    // first two thirds again. Range 0..5 gives delNum 2, so [0,3], then [2,5],
                    // then [0,3].
                    StoogeSortStack.Push(stack[0].ToString() + " " + (stack[1]-delNum).ToString());
                    StoogeSortStack.Push((stack[0]+delNum).ToString() + " " + stack[1].ToString());
                    StoogeSortStack.Push(stack[0].ToString() + " " + (stack[1]-delNum).ToString());
                }
                // The sort ends when the popped range left the stack empty.
                if (StoogeSortStack.Count == 0) 
                {
                    sortend = true;
                }
                break;
            // SleepSort
            case 18:
                // The whole sort is started in this single step.
                sleepSortCoroutines = new List<Coroutine>();
                // 最大値を得る
                var max=0;
                // Finds the maximum so the coroutine with the longest delay can be told to start
                // the end effect.
                for (var i = 0; i <= count-1; i++)
                {
                    max = System.Math.Max(max, numlist[i]);
                }
                var boolmax = false;
                for (var i = 0; i <= count-1; i++)
                {
                    var maxtmp = false;
                    // Only the first element equal to the maximum gets the flag, so the effect
                    // starts once.
                    if (numlist[i] == max && !boolmax)
                    {
                        maxtmp = true;
                        boolmax = true;
                    }
                    var coroutine = StartCoroutine(SleepSort(numlist[i], maxtmp));
                    sleepSortCoroutines.Add(coroutine);
                }
                // Ends SortCoroutine's loop at once; the bars change later as the coroutines wake.
                sortend = true;
                break;
            // SlowSort
            case 19:
                // Expands phase-0 ranges until it reaches one that needs a comparison now: a
                // phase-1 range, or one whose halves are both single elements.
                do
                {
                    // 要素をスタックからpopして分割
                    stack = SlowSortStack.Pop().Split(" ").Select(int.Parse).ToArray();
                    left = stack[0];
                    right = stack[1];
                    // middle splits the range into left..middle and middle+1..right.
                    middle = (left+right)/2;
                    // 前にしたことを見る(未実行:0, 後:1)
                    if (stack[2] == 0)
                    {
                        // The range is pushed back as phase 1 underneath its halves, so it returns
                        // after both halves are sorted.
                        SlowSortStack.Push(left.ToString() + " " + right.ToString() + " 1");
                        check1 = 0;
                        // 半分以上に分割
                        if (middle+1<right)
                        {
                            // The right half is pushed first, so the left half is processed first.
                            SlowSortStack.Push((middle+1).ToString() + " " + right.ToString() + " 0");
                            check1 = 1;
                        }
                        // 半分以下に分割
                        if (left<middle)
                        {
                            SlowSortStack.Push(left.ToString() + " " + middle.ToString() + " 0");
                            check1 = 1;
                        }
                    }
                    else
                    {
                        // A phase-1 range has sorted halves, so it goes straight to the
                        // comparison.
                        check1 = 0;
                    }
                } while (check1 != 0);
                // 戦略
                // 分割しなかった範囲は後処理の要素を取り除く
                if (stack[2] == 0)
                    SlowSortStack.Pop();
                // If no halves were pushed, the phase-1 copy is popped again first. The larger of
                // the two half-maxima, at right and middle, is then moved to right.
                RedLines(right, middle);
                if (numlist[right] < numlist[middle])
                {
                    Swap(right, middle);
                }
                // The rest, left..right-1, is sorted again from phase 0. For [0,1], one comparison
                // and at most one swap end the run, with nothing pushed.
                if (left<right-1)
                    SlowSortStack.Push(left.ToString() + " " + (right-1).ToString() + " 0");
                // An empty stack means every queued range has been handled.
                if (SlowSortStack.Count == 0) 
                {
                    sortend = true;
                }
                break;
            // Special
            case 20:
                // Compares every ordered pair, including index1 == index2, and swaps when
                // numlist[index1] < numlist[index2]; [2,1] takes 4 steps and ends as [1,2].
                RedLines(index1, index2);
                if (numlist[index1] < numlist[index2])
                {
                    Swap(index1, index2);
                }
                // Runs count × count steps in total.
                index2 += 1;
                if (index2 == count) 
                {
                    index2 = 0;
                    index1 += 1;
                    if (index1 == count) sortend = true;
                }
                break;
        }
    }

    // 色を赤色に変更
    void RedLines(int i1, int i2)
    {
        // Passing the same index twice highlights a single bar.
        lines[i1].GetComponent<Image>().color = new Color32(255, 0, 0, 255);
        lines[i2].GetComponent<Image>().color = new Color32(255, 0, 0, 255);
    }
    // 棒を交換
    void Swap(int i1, int i2)
    {
        // Swaps values only; the bar objects stay in place and just take each other's heights.
        var tmp = numlist[i1];
        numlist[i1] = numlist[i2];
        numlist[i2] = tmp;
        // Heights use the same formula as MakePrefabs, so the bars keep their width and scale.
        RectTransform r1 = lines[i1].GetComponent<RectTransform>();
        Vector2 v1 = new Vector2();
        v1.x = Screen.width*0.4f/count;
        v1.y = Screen.height*0.8f*numlist[i1]/count;
        r1.sizeDelta = v1;
        v1.y = Screen.height*0.8f*numlist[i2]/count;
        RectTransform r2 = lines[i2].GetComponent<RectTransform>();
        r2.sizeDelta = v1;
    }
    // 棒に代入
    void Assignment(int i1, int c1)
    {
        // Overwrites one value and resizes its bar; the algorithms that shift values use it.
        numlist[i1] = c1;
        RectTransform r1 = lines[i1].GetComponent<RectTransform>();
        Vector2 v1 = new Vector2();
        v1.x = Screen.width*0.4f/count;
        v1.y = Screen.height*0.8f*c1/count;
        r1.sizeDelta = v1;
    }
    /// <summary>
    /// Each element waits a time proportional to its value, then writes it into the next free slot,
    /// so smaller values are written further left.
    /// </summary>
    IEnumerator SleepSort(int time, bool last)
    {
        // Value 15 waits 1.5 s; equal values wake after the same delay.
        yield return new WaitForSeconds(time/10f);
        // index1 is a counter shared by all these coroutines, reset to 0 by SortStart.
        var target = index1;
        index1++;
        Assignment(target, time);
        RedLines(target, target);
        yield return new WaitForSeconds(0.025f);
        lines[target].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        // Only the coroutine flagged in Sort starts the green sweep.
        if (last)
        {
            sortEndEffectRunning = true;
            SortEndCoroutine = StartCoroutine(SortEndEffect());
        }
        yield break;
    }

    // ベキ乗チェック
    bool PowerOfTwoCheck(int n)
    {
        // Doubles val until it reaches n: 12 stops at 16 and returns false, 16 returns true.
        int val = 1;
        while (n > val)
        {
            val *= 2;
        }
        return n == val;
    }
    // エラーメッセージを消す
    void ResetErrorMessage()
    {
        // Runs two seconds after each error through Invoke.
        ErrorMessage.text = "";
    }

    // 色を緑色に変更
    void GreenLines(int i1, int i2)
    {
        // Used together with WhiteLines by SortEndEffect to move the sweep.
        lines[i1].GetComponent<Image>().color = new Color32(0, 255, 0, 255);
        lines[i2].GetComponent<Image>().color = new Color32(0, 255, 0, 255);
    }
    // 色を白色に変更
    void WhiteLines(int i1, int i2)
    {
        lines[i1].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        lines[i2].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }
    // ソート終了時のエフェクト
    IEnumerator SortEndEffect()
    {
        // green_switch
        for (var i = 0; i <= lines.Count-2; i++)
        {
            // Highlights each adjacent pair for 0.02 s from left to right; 30 bars take about 0.58
            // s.
            GreenLines(i,i+1);
            yield return new WaitForSeconds(0.02f);
            WhiteLines(i,i+1);
        }
        // Clearing these flags lets SortCoroutine finish, and lets SortStart and Restart be
        // accepted again.
        sortEndEffectRunning = false;
        sleepSort = false;
        sorting = false;
        yield break;
    }
}
