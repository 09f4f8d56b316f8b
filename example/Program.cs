using System;

// The Unity player's part: loads the scene, then reads one command a line until the input ends
// and prints the error message, when there is one, and the bars as the screen shows them.
var scene = new SortScene();
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        if (!scene.Command(line)) Console.WriteLine("unknown command: " + line);
    }
    catch (Exception e)
    {
        // As Unity's console, the exception is shown and the player goes on.
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
    // The message stays set until ResetErrorMessage clears it, so it is printed again after each
    // later command until then.
    if (scene.ErrorMessage.text != "") Console.WriteLine(scene.ErrorMessage.text);
    Console.WriteLine(scene.Bars());
}
