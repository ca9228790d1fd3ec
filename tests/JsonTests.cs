/*
 * Tests that scenes fed a temporary JSON file log or build what that file holds. Run writes the
 * JSON to a temp file, captures Console.Out, loads the scene with the file's path and steps one
 * frame. It then restores the console and deletes the file before returning the captured text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JsonTests
{
    // Builds the scene on a file holding the JSON, runs one frame and gives what was logged.
    static string Run(Action<string> scene, string json)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, json);
        var log = new StringWriter();
        TextWriter console = Console.Out;
        // Redirecting before the load also captures output written while loading; the finally
        // block restores the console even if loading throws.
        Console.SetOut(log);
        try
        {
            GameTests.Load(() => scene(file));
            GameTests.Frames(1);
        }
        finally
        {
            Console.SetOut(console);
            File.Delete(file);
        }
        return log.ToString();
    }

    [Fact]
    public void JsonTestLogsEachEmployee()
    {
        string log = Run(Scenes.Employees, "{\"employees\":[{\"firstName\":\"Ada\",\"lastName\":\"Lovelace\"},{\"firstName\":\"Alan\",\"lastName\":\"Turing\"}]}");
        // RemoveEmptyEntries drops the empty entry after the trailing newline, so exactly these
        // two lines must remain.
        Assert.Equal(new[] { "Found employee: Ada Lovelace", "Found employee: Alan Turing" }, log.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void JsonNetworkTestBuildsOneChildMeshPerEntryAndJsonReaderReadsTheSameFile()
    {
        string log = Run(Scenes.Meshes, "{\"meshes\":["
            + "{\"meta_material\":\"mat_mount_beetle_face\",\"positions\":[[0,0,0],[1,0,0],[0,1,0,9]],\"uv_sets\":[[[0,0.25],[1,0],[0,1]]],\"normal_sets\":[[[0,0,-1],[0,0,-1],[0,0,-1]]],\"triangles\":[0,2,1]},"
            + "{\"meta_material\":\"mat_mount_beetle\",\"positions\":[[0,0,0],[1,0,0],[1,1,0],[0,1,0]],\"uv_sets\":[[[0,0],[1,0],[1,1],[0,1]]],\"normal_sets\":[[[0,0,1],[0,0,1],[0,0,1],[0,0,1]]],\"triangles\":[0,2,1,0,3,2]}]}");
        GameObject beetle = Engine.Objects.First(o => o.name == "beetle");
        var parts = Engine.Objects.Where(o => o.transform.parent == beetle.transform).ToList();
        // The children must appear in the same order as the JSON entries.
        Assert.Equal(new[] { "mat_mount_beetle_face", "mat_mount_beetle" }, parts.Select(p => p.name));
        UnityEngine.Mesh face = parts[0].GetComponent<MeshFilter>().mesh, body = parts[1].GetComponent<MeshFilter>().mesh;
        // The fourth number in [0,1,0,9] is expected to be ignored.
        Assert.Equal(new[] { Vector3.zero, Vector3.right, Vector3.up }, face.vertices);
        // Each expected v is 1 - v from the JSON: (0,0.25) becomes (0,0.75), and (1,0) becomes
        // (1,1).
        Assert.Equal(new[] { new Vector2(0, 0.75f), new Vector2(1, 1), new Vector2(0, 0) }, face.uv);
        Assert.Equal(new[] { 0, 2, 1 }, face.triangles);
        Assert.Equal(Enumerable.Repeat(Vector3.back, 3), face.normals);
        Assert.Equal(4, body.vertices.Length);
        Assert.Equal(new[] { 0, 2, 1, 0, 3, 2 }, body.triangles);
        // Both parts must use the material named beetle_m, not their meta_material names.
        Assert.All(parts, p => Assert.Equal("beetle_m", p.GetComponent<Renderer>().material.name));

        Assert.NotNull(Engine.Objects.First(o => o.name == "reader").GetComponent<MeshFilter>().mesh);
        // Exception text anywhere in the log fails the test, including text from the reader.
        Assert.DoesNotContain("Exception", log);
    }
}
