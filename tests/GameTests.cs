/*
 * Each test but the last starts the built host as a separate dotnet process, writes a command
 * script to its standard input, and checks the lines it prints: scene loads, sounds, particles,
 * ads, URLs, prefs and the lines from show. Shown picks the nth show line of one object, and
 * Scenes keeps the "scene n loaded" lines in order. Any text on standard error fails the test;
 * this includes exceptions that game methods or coroutines throw, which the engine logs there and
 * then carries on past. The last test builds objects in the test process itself, without a host.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

// Each test plays the game through the host, as a player types commands; ';' ends a command.
public class GameTests
{
    static string[] Play(string commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        using var host = Process.Start(start);
        // Standard error is drained in the background before input is written, so a host that
        // fills that pipe cannot stall while standard output is read to its end.
        var errors = host.StandardError.ReadToEndAsync();
        host.StandardInput.Write(commands.Replace(';', '\n'));
        // Closing input makes Console.ReadLine return null in the host, which ends its loop, so
        // ReadToEnd below can finish.
        host.StandardInput.Close();
        var output = host.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        host.WaitForExit();
        // Errors caught inside MonoBehaviour.Call or a coroutine step do not stop the host but
        // still appear here, so this turns them into failures.
        Assert.Equal("", errors.Result);
        return output;
    }

    /// <summary>
    /// This matches Show's format "name pos=...": nth 0 is the first show of that object, nth 1 the
    /// second. ElementAt throws if there were fewer.
    /// </summary>
    static string Shown(string[] output, string name, int nth = 0) => output.Where(l => l.StartsWith(name + " pos=")).ElementAt(nth);
    static string[] Scenes(string[] output) => output.Where(l => l.StartsWith("scene ")).ToArray();

    /// <summary>
    /// From the menu, Play leads to scene 1; Scene1.Select_One then stores the product and loads
    /// scene 3 after its 0.5 s click delay. Each "wait 1" covers one such delay.
    /// </summary>
    const string Choose = "tap Play; wait 1; call Scene1 Select_One {0}; wait 1;";

    [Fact]
    public void MainMenuStartsTheMusicOnceAndLeads()
    {
        var o = Play("wait 3; show Title; show Play; tap Policy; wait 1; tap Play; wait 1; load 0; wait 1; key Escape; show Title");
        // Scene 0 loads twice in this script, yet exactly one music play line is expected.
        Assert.Single(o, "sound Bg_Sound play");
        Assert.StartsWith("Title pos=(0.09, 0.67, 0.00)", Shown(o, "Title"));
        Assert.StartsWith("Play pos=(0.19, -0.82, 0.00)", Shown(o, "Play"));
        Assert.Contains("particles Particle_2 play", o);
        Assert.Contains("url http://www.studio.example/privacy-policy", o);
        Assert.Equal(new[] { "scene 0 loaded", "scene 1 loaded", "scene 0 loaded" }, Scenes(o));
        // Escape quits, and quitting ends the host's command loop, so the final "show Title" never
        // runs and "quit" is the last line.
        Assert.Equal("quit", o.Last());
    }

    [Fact]
    public void ChooserLoadsTheKitchenOrTheMakeUp()
    {
        // After Choose reaches scene 3, "load 1" returns to the chooser, and Make_Up loads scene 6
        // after its 0.5 s delay.
        var o = Play(string.Format(Choose, 1) + "load 1; call Scene1 Make_Up; wait 1");
        Assert.Equal(new[] { "scene 0 loaded", "scene 1 loaded", "scene 3 loaded", "scene 1 loaded", "scene 6 loaded" }, Scenes(o));
    }

    [Theory]
    [InlineData(3, "LipStick2", 5)]
    [InlineData(1, "Crown2", 4)]
    public void KitchenMakesTheChosenProduct(int product, string crown, int next)
    {
        // Drags are press, move and release; each move takes 10 frames to the world point. The
        // long waits let the timed steps of each stage finish before the next drag.
        var o = Play(string.Format(Choose, product) +
            "wait 1; press Jug; move 0 1; release; wait 5; press Oil; move 0 1; release; wait 5; tap On; wait 2;" +
            "call Scene3 Select_Candy 2; tap On1; wait 3; tap On1; wait 7; press Jug1; move 0 1; release; wait 7;" +
            "press Cbox; move 0 1; release; wait 8; show FLayer; show Crow1; tap Next; wait 1");
        // The first tap on On1 came before the candies were in.
        Assert.Single(o, "sound Blender_S play");
        // Product 3 leads from the kitchen to scene 5 and product 1 to scene 4, as the InlineData
        // rows give.
        Assert.Contains("sprite=FinalLayer2 alpha=1.00", Shown(o, "FLayer"));
        Assert.Contains("sprite=" + crown, Shown(o, "Crow1"));
        Assert.Equal($"scene {next} loaded", Scenes(o).Last());
    }

    [Fact]
    public void KitchenSendsAMisplacedJugBackAndEscapeLeaves()
    {
        // The last load, scene 2, happens at the end of the frame that "key Escape" runs.
        var o = Play("load 3; wait 1; press Jug; move 3 -3; release; show Jug; key Escape");
        Assert.StartsWith("Jug pos=(1.91, 2.06, 0.00)", Shown(o, "Jug"));
        Assert.Equal("scene 2 loaded", Scenes(o).Last());
    }

    [Theory]
    [InlineData(1, "Blushon8", "Scene1")]
    [InlineData(2, "EyeMake_Up8", "Scene2")]
    public void ResultShowsTheProductAndLeads(int product, string sprite, string key)
    {
        var o = Play(string.Format(Choose, product) + "load 4; wait 2; show Color1; tap Rate; wait 1; tap Home; wait 1; load 4; wait 0.1; tap Replay; wait 1");
        Assert.Contains("sprite=" + sprite, Shown(o, "Color1"));
        Assert.Contains($"prefs {key} = 1", o);
        Assert.Contains("sound Clapping_S play", o);
        Assert.Contains(o, l => l.StartsWith("url https://play.google.com/store/apps/details?id="));
        // The first three loads (0, 1 and 3) come from Choose and are skipped.
        Assert.Equal(new[] { "scene 4 loaded", "scene 0 loaded", "scene 4 loaded", "scene 1 loaded" }, Scenes(o).Skip(3));
    }

    [Fact]
    public void MouldFillsAndTheStickGoesIntoTheFridgeOnceTheDoorIsOpen()
    {
        // "wait 5" while Bowl2 is pressed sends OnMouseDrag on each of its 300 frames. The second
        // drag of LipC, after the door opens, is expected to put it under Fridge.
        var o = Play("load 5; press Bowl2; wait 5; release; show Fill_Obj; show Container; wait 1; press LipC; move 0 2.5; release; show LipC;" +
            "tap Door; wait 1; press LipC; move 0 2.5; release; wait 3; show Fridge; show Replay; tap Replay; wait 1");
        Assert.Contains("fill=1.00", Shown(o, "Fill_Obj"));
        Assert.Contains("active=False", Shown(o, "Container"));
        Assert.StartsWith("LipC pos=(2.50, -2.00, 0.00) rot=0.00 scale=(1.00, 1.00, 1.00) active=True components=SpriteRenderer,Drag", Shown(o, "LipC"));
        Assert.EndsWith("children=Door,LipC", Shown(o, "Fridge"));
        Assert.Contains("particles Particle_2 play", o);
        Assert.StartsWith("Replay pos=(0.00, 3.49, 0.00)", Shown(o, "Replay"));
        Assert.Equal("scene 1 loaded", Scenes(o).Last());
    }

    [Fact]
    public void LipstickColoursTheLipsOnceMostPiecesAreCovered()
    {
        // The stroke from (1.2, 0.9) to (2.5, 0.9) runs at y 0.9, across mask rows 2 and 3 (y 0.87
        // and 0.97). Lips2 is shown once mid-stroke and once after release.
        var o = Play("load 6; call Scene6 Click_Lipstick 2; wait 1; press Lipstick; move 1.2 0.9; show Lips2; move 2.5 0.9; release; wait 1; show Lips2; show Lipstick");
        Assert.Contains("sprite=Lips2 ", Shown(o, "Lips2"));
        Assert.Contains("sprite=Lipsclor2 ", Shown(o, "Lips2", 1));
        Assert.StartsWith("Lipstick pos=(7.00,", Shown(o, "Lipstick"));
    }

    [Fact]
    public void BlushOnBothCheeksParksTheStick()
    {
        var o = Play("load 6; call Scene6 Click_Blushon 1; wait 1; press Blushon_Stick; move -0.5 0; wait 1; show Blu2; move 2.3 2; wait 1; release; wait 1; show Blu1; show Blu2; show Blushon_Stick");
        Assert.Contains("alpha=0.00", Shown(o, "Blu2"));
        Assert.Contains("alpha=1.0", Shown(o, "Blu1"));
        Assert.Contains("alpha=1.0", Shown(o, "Blu2", 1));
        Assert.StartsWith("Blushon_Stick pos=(6.55, 1.02, -1.00)", Shown(o, "Blushon_Stick"));
    }

    [Fact]
    public void SpawnsKeepOnlyTheNewestAndResetRemovesThem()
    {
        // EyeLashes is shown three times: after two spawns, after a third, and after Reset.
        var o = Play("load 6; call Scene6 Click_Eye_Lashes 1; call Scene6 Click_Eye_Lashes 2; wait 1; show EyeLashes; call Scene6 Click_Eye_Lashes 3; wait 1; show EyeLashes;" +
            "call Scene6 Click_Lipstick 5; tap Reset; wait 0.1; show EyeLashes; show Lip");
        Assert.EndsWith("children=EyeLashes1(Clone)", Shown(o, "EyeLashes"));
        Assert.EndsWith("children=EyeLashes3(Clone)", Shown(o, "EyeLashes", 1));
        Assert.DoesNotContain("children=", Shown(o, "EyeLashes", 2));
        Assert.Contains("sprite=Lipsclor2 ", Shown(o, "Lip"));
    }

    [Fact]
    public void ItemChoiceOpensItsCategoryPanels()
    {
        var o = Play("load 6; call Scene6 Select_One 2; call Scene6 Click_Textures; show Panel5; call Scene6 Click_Toppings; show Panel5; show Panel6; show Item2; show Item1; call Scene6 Select_One 4; show Panel10");
        Assert.Contains("active=True", Shown(o, "Panel5"));
        Assert.Contains("active=False", Shown(o, "Panel5", 1));
        Assert.Contains("active=True", Shown(o, "Panel6"));
        Assert.Contains("order=7", Shown(o, "Item2"));
        Assert.Contains("order=0", Shown(o, "Item1"));
        Assert.Contains("active=True", Shown(o, "Panel10"));
    }

    [Fact]
    public void AdsAreAskedForInTheirScenes()
    {
        // Each "wait 0.1" runs 6 frames, so every scene's Start runs before the next load.
        var o = Play("load 3; wait 0.1; load 4; wait 0.1; load 5; wait 0.1; load 6; wait 0.1; tap Home; wait 1");
        Assert.Equal(new[] { "ad ShowChartbost", "ad ShowUnityAd", "ad ShowUnityAd", "ad RemoveBanner", "ad ShowBanner" }, o.Where(l => l.StartsWith("ad ")));
        Assert.Equal("scene 0 loaded", Scenes(o).Last());
    }

    [Fact]
    public void IsSameOrSubclassOf()
    {
        // Creating a GameObject here adds it to this process's Engine.objects; no host or frame is
        // involved.
        var drag = new GameObject("Drag").AddComponent<Drag>();
        Assert.True(drag.IsSameOrSubclassOf<Drag>());
        Assert.True(drag.IsSameOrSubclassOf<MonoBehaviour>());
        Assert.False(drag.IsSameOrSubclassOf<Scene3>());
        Assert.False(((Component)null).IsSameOrSubclassOf<Drag>());
    }
}
