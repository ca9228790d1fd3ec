// The start: runs the game scene from standard input, one line a second of play, or one of the
// JSON scenes for a file.
using System;
using System.Collections.Generic;
using UnityEngine;

const float frame = 1f / 60;
// A path after "employees" builds that one-object scene and runs a single frame, in which the
// engine calls each behaviour's Start.
if (args.Length == 2 && args[0] == "employees")
{
    Scenes.Employees(args[1]);
    Engine.Step(frame);
    return;
}
if (args.Length == 2 && args[0] == "mesh")
{
    Scenes.Meshes(args[1]);
    Engine.Step(frame);
    foreach (GameObject go in Engine.Objects)
    {
        UnityEngine.Mesh mesh = go.GetComponent<MeshFilter>()?.mesh;
        // Triangles hold three vertex indices each, so the index count over three gives the
        // triangle count; a missing array counts as zero.
        if (mesh != null) Console.WriteLine($"{go.name}: {mesh.vertices?.Length ?? 0} vertices, {(mesh.triangles?.Length ?? 0) / 3} triangles");
    }
    return;
}

Engine.Scenes.Add(Scenes.Game);
Engine.Load(0);
Engine.Step(frame);
string line;
for (int second = 1; (line = Console.ReadLine()) != null; second++)
{
    var words = new HashSet<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    if (words.Contains("start")) Scenes.game.GameStart();
    if (words.Contains("reload")) Scenes.game.Reload();
    if (words.Contains("quit")) Scenes.game.QuitGame();
    // Once Engine.Quitting is set, as Application.Quit does, no further second is played.
    if (Engine.Quitting) break;
    if (words.Contains("space")) Engine.Keys.Add(KeyCode.Space);
    // A click is pressed only in the first of the second's 60 frames, while space stays held
    // through all of them until Keys is cleared.
    Engine.Mouse = Engine.MouseDown = words.Contains("click");
    for (int i = 0; i < 60; i++)
    {
        Engine.Step(frame);
        Engine.Mouse = Engine.MouseDown = false;
    }
    Engine.Keys.Clear();
    Player player = Scenes.game.player;
    Console.WriteLine($"{second}s: player {player.transform.position} {player.characterState} {player.playState}, boulder x {Scenes.game.stoneRail.transform.position.x:F2}, finish panel {(Scenes.game.stoneRail.finishPanel.activeSelf ? "shown" : "hidden")}");
}
