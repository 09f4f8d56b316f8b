/*
 * Drives SortScene through the same command lines Program reads, then checks the bars read off the
 * screen and the error caption. Each test builds a fresh scene through Run, and Player.Load clears
 * every object, coroutine and pending Invoke, but the frame counter is never reset, so times are
 * always measured from the current frame. A wait command advances the clock in 1/60 s frames, so
 * timing checks hold to the frame.
 */
using System.IO;
using System.Linq;
using Xunit;

// The scene and the simulated clock are shared by the whole player, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SortVisualizerTests
{
    /// <summary>
    /// A command the scene does not know fails the test, and the assertion message names that
    /// command.
    /// </summary>
    static SortScene Run(params string[] commands)
    {
        var scene = new SortScene();
        foreach (var command in commands) Assert.True(scene.Command(command), command);
        return scene;
    }

    /// <summary>
    /// Ascending(4) gives "1 2 3 4", which is what Bars() reads from four sorted white bars.
    /// </summary>
    static string Ascending(int count) => string.Join(" ", Enumerable.Range(1, count));

    // Descending input; Shaker Sort on an odd count and Odd Even Sort on 2 bars threw before their mends.
    [Theory]
    [InlineData("Simple Sort", 16)]
    [InlineData("Bubble Sort", 16)]
    [InlineData("Selection Sort", 16)]
    [InlineData("Insertion Sort", 16)]
    [InlineData("Shell Sort", 16)]
    [InlineData("Quick Sort", 16)]
    [InlineData("Heap Sort", 16)]
    [InlineData("Merge Sort", 16)]
    [InlineData("Bin Sort", 16)]
    [InlineData("Gnome Sort", 16)]
    [InlineData("Shaker Sort", 31)]
    [InlineData("Odd Even Sort", 2)]
    [InlineData("Pancake Sort", 16)]
    [InlineData("Bitonic Sort", 16)]
    [InlineData("Comb Sort", 16)]
    [InlineData("Bogo Sort", 4)]
    [InlineData("Bozo Sort", 4)]
    [InlineData("Stooge Sort", 16)]
    [InlineData("Sleep Sort", 16)]
    [InlineData("Slow Sort", 16)]
    [InlineData("Special", 16)]
    public void EachAlgorithmSortsAndEndsWhite(string name, int count)
    {
        // Mode 2 builds the descending pattern, as the SettingUpdate test shows. Waiting 3000 s is
        // 180000 frames, which gives even the slow and random algorithms time to finish.
        var scene = Run("count " + count, "sort " + name, "mode 2", "set", "start", "wait 3000");
        Assert.Equal(Ascending(count), scene.Bars());
        Assert.Equal("", scene.ErrorMessage.text);
    }

    [Theory]
    [InlineData("1", "1 2 3 4 5")]
    [InlineData("2", "5 4 3 2 1")]
    [InlineData("6", "2 2 2 2 2")]
    public void SettingUpdateBuildsThePattern(string mode, string bars)
    {
        Assert.Equal(bars, Run("count 5", "sort Quick Sort", "mode " + mode, "set").Bars());
    }

    [Fact]
    public void PatternNineReadsInputArrayFromTheCurrentDirectory()
    {
        var path = Path.Combine(Directory.GetCurrentDirectory(), "Input_Array.txt");
        // Each check loads a new scene, so one file's error cannot carry over into the next check.
        string[] commands = { "count 5", "sort Quick Sort", "mode 9", "set" };
        try
        {
            File.Delete(path);
            Assert.Equal("ファイルが読み取れませんでした！", Run(commands).ErrorMessage.text);
            File.WriteAllText(path, "3 x 1\n");
            Assert.Equal("数値を入力してください！", Run(commands).ErrorMessage.text);
            File.WriteAllText(path, "3 4 1\n");
            // With "3 1 2" the scene shows three bars although the count is 5, so the file's
            // length sets the bar count. The 4 in "3 4 1" is rejected because it is above that
            // length of 3.
            Assert.Equal("要素数より大きい値を入力しないで下さい！", Run(commands).ErrorMessage.text);
            File.WriteAllText(path, "3 1 2\n");
            Assert.Equal("3 1 2", Run(commands).Bars());
        }
        finally
        {
            // The file is deleted in finally so that no later test finds it.
            File.Delete(path);
        }
    }

    [Theory]
    [InlineData("入力形式が正しくありません！", "count abc", "sort Quick Sort", "mode 3", "set")]
    [InlineData("ソートアルゴリズムを選んで下さい！", "count 5", "mode 3", "set")]
    [InlineData("要素数が大きすぎます！", "count 513", "sort Quick Sort", "mode 3", "set")]
    [InlineData("要素数が小さすぎます！", "count 1", "sort Quick Sort", "mode 3", "set")]
    [InlineData("Bitonic Sortの要素数は2の累乗にしてください！", "count 12", "sort Bitonic Sort", "mode 3", "set")]
    [InlineData("生成パターンを選んでください！", "count 5", "sort Quick Sort", "set")]
    [InlineData("正しく設定できていません！", "start")]
    [InlineData("すでにソート中です！", "count 5", "sort Quick Sort", "mode 3", "set", "start", "start")]
    [InlineData("正しく設定できていません！", "stop")]
    [InlineData("正しく設定できていません！", "step")]
    [InlineData("正しく設定できていません！", "restart")]
    [InlineData("Sleep Sort中です！", "count 5", "sort Sleep Sort", "mode 3", "set", "stop")]
    [InlineData("Sleep Sort中です！", "count 5", "sort Sleep Sort", "mode 3", "set", "step")]
    [InlineData("Sleep Sort中です！", "count 5", "sort Sleep Sort", "mode 3", "set", "restart")]
    [InlineData("すでにソート中です！", "count 5", "sort Quick Sort", "mode 3", "set", "start", "restart")]
    public void ErrorMessageShowsThenClearsAfterTwoSeconds(string message, params string[] commands)
    {
        var scene = Run(commands);
        Assert.Equal(message, scene.ErrorMessage.text);
        // Due(1.9) is 114 frames and the next 0.1 s adds 6, so the message lasts exactly 120
        // frames. Rounding before Ceiling stops 0.1 × 60 = 6.0000002 from becoming 7 frames.
        scene.Command("wait 1.9");
        Assert.Equal(message, scene.ErrorMessage.text);
        scene.Command("wait 0.1");
        Assert.Equal("", scene.ErrorMessage.text);
    }

    [Fact]
    public void StopHoldsStepMovesOneStepRestartRunsToTheEnd()
    {
        // Simple Sort: starting compares bars 0 and 1 at once, each step compares bar 0 with the next.
        var scene = Run("count 5", "sort Simple Sort", "mode 2", "set", "start", "stop", "wait 1");
        // Start swapped 5 and 4 at once, and a further second after stop moved nothing.
        Assert.Equal("4r 5r 3 2 1", scene.Bars());
        scene.Command("step");
        // This step compared bar 0 with bar 2 and swapped 4 and 3.
        Assert.Equal("3r 5 4r 2 1", scene.Bars());
        scene.Command("wait 1");
        // A stopped scene stays stopped after a step.
        Assert.Equal("3r 5 4r 2 1", scene.Bars());
        scene.Command("restart");
        scene.Command("wait 10");
        Assert.Equal("1 2 3 4 5", scene.Bars());
    }

    [Fact]
    public void AfterTheEndStepRestartAndStartLeaveTheBarsSorted()
    {
        var scene = Run("count 16", "sort Quick Sort", "mode 3", "set", "start", "wait 60", "step", "restart", "wait 5", "start", "wait 5");
        Assert.Equal(Ascending(16), scene.Bars());
        // Any message raised by the late step, restart or start would have cleared within 2 s of
        // the final 5 s wait, so this check only shows that no message is still showing.
        Assert.Equal("", scene.ErrorMessage.text);
    }

    [Fact]
    public void SleepSortPlacesEachValueAtItsTime()
    {
        // A value v wakes after v/10 s and takes the next bar from the left.
        var scene = Run("count 5", "sort Sleep Sort", "mode 2", "set", "start", "wait 0.1");
        Assert.Equal("1r 4 3 2 1", scene.Bars());
        scene.Command("wait 0.1");
        // Each value's bar turns red in turn, and the bars not yet taken keep their descending
        // values.
        Assert.Equal("1 2r 3 2 1", scene.Bars());
        scene.Command("wait 1");
        Assert.Equal("1 2 3 4 5", scene.Bars());
    }
}
