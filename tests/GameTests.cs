using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds its scene with play's own builders and runs it frame by frame.</summary>
public class GameTests
{
    const float frame = 1f / 60;

    /// <summary>
    /// Clears the builders, held keys and quit flag an earlier test may have left in the static
    /// Engine, then builds index 0; the builder sets Scenes.game, which is returned.
    /// </summary>
    internal static GameManager Load(System.Action scene)
    {
        Engine.Scenes.Clear();
        Engine.Scenes.Add(scene);
        Engine.Keys.Clear();
        Engine.Quitting = false;
        Engine.Load(0);
        return Scenes.game;
    }

    internal static void Frames(int n)
    {
        // Each step is 1/60 s, so 60 frames make one second of play.
        for (int i = 0; i < n; i++) Engine.Step(frame);
    }

    // Builds the game scene, runs its first frame and presses the start button.
    static GameManager Started()
    {
        GameManager gm = Load(Scenes.Game);
        Frames(1);
        gm.GameStart();
        return gm;
    }

    // Starts the game with the boulder held back and sets the shown player down on a flat stretch
    // of the middle chunk, which is where it stands.
    static Vector3 OnGround(out GameManager gm)
    {
        gm = Started();
        // Zero speed and acceleration keep the boulder from reaching the player; the 120 frames
        // let the player appear, two seconds after the start button.
        gm.stoneRail.speed = 0;
        gm.stoneRail.speedAccele = 0;
        Frames(120);
        MapManager map = gm.stoneRail.mapManager;
        CubeRender cr = map.currentCubes[map.chunkCount / 2];
        // The first column whose right neighbour has the same height; First throws if the chunk
        // has no flat pair.
        int i = Enumerable.Range(0, cr.blocksHighs.Count - 1).First(j => cr.blocksHighs[j] == cr.blocksHighs[j + 1]);
        // The body's lowest point is 0.5 below its position and the outline's top lies at height
        // plus 1, so height plus 1.5 rests it on the top: a column at -3 gives y -1.5 and a lowest
        // point at -2.
        Vector3 spot = cr.transform.position + new Vector3(i + 0.2f, cr.blocksHighs[i] + 1.5f, 0);
        Put(gm.player, spot, 0, 1);
        return spot;
    }

    // Places the player moving at speed in x, runs frames and gives its speed in x.
    static float Put(Player player, Vector3 at, float speed, int frames)
    {
        player.transform.position = at;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(speed, 0);
        Frames(frames);
        return body.velocity.x;
    }

    [Fact]
    public void TerrainIsChunkCountChunksEachStartingWhereTheLastEndedAndFallingByTheSlopeRule()
    {
        MapManager map = Load(Scenes.Game).stoneRail.mapManager;
        Frames(1);
        Assert.Equal(map.chunkCount, map.currentCubes.Length);
        for (int k = 0; k < map.chunkCount; k++)
        {
            CubeRender cr = map.currentCubes[k], before = k > 0 ? map.currentCubes[k - 1] : null;
            // Each chunk starts chunkLenth further in x than the last, and as high as the last
            // one's final column.
            if (before != null)
                Assert.Equal(before.transform.position + new Vector3(map.chunkLenth, before.blocksHighs[map.chunkLenth - 1], 0), cr.transform.position);
            // Each chunk traces its own outline, one step at each change of height.
            Assert.Same(cr.gameObject, cr.polygonCollider.gameObject);
            var h = cr.blocksHighs;
            Assert.Equal(map.chunkLenth, h.Count);
            Assert.InRange(h[0], -1, 0);
            int steps = 0;
            for (int i = 1; i < h.Count; i++)
            {
                // Each column falls 0 to 2 below the last, or further where the slope lags behind 0.3.
                Assert.InRange(h[i - 1] - h[i], 0, 2 - System.Math.Min(2, -h[i - 1] - (int)(i * 0.3f)));
                if (h[i - 1] == h[i]) continue;
                steps++;
                // A step at column i adds two outline points at x = i, one above the old and one
                // above the new height, so the count is four plus two per step.
                Assert.Contains(new Vector2(i, h[i - 1] + 1), cr.polygonCollider.points);
                Assert.Contains(new Vector2(i, h[i] + 1), cr.polygonCollider.points);
            }
            Assert.Equal(4 + 2 * steps, cr.polygonCollider.points.Length);
        }
    }

    [Fact]
    public void OnceTheTargetPassesTheMiddleChunkOneIsAddedAndTheOldestDestroyed()
    {
        MapManager map = Load(Scenes.Game).stoneRail.mapManager;
        Frames(1);
        CubeRender oldest = map.currentCubes[0], last = map.currentCubes[map.chunkCount - 1];
        map.target.position = map.currentCubes[map.chunkCount / 2].transform.position + Vector3.right;
        Frames(13);
        // The list has shifted down by one, and the new last chunk sits chunkLenth past the old
        // one.
        Assert.Same(last, map.currentCubes[map.chunkCount - 2]);
        Assert.Equal(last.transform.position.x + map.chunkLenth, map.currentCubes[map.chunkCount - 1].transform.position.x);
        // The destroyed chunk leaves Engine.Objects at the end of a frame.
        Assert.DoesNotContain(oldest.gameObject, Engine.Objects);
    }

    [Fact]
    public void TheStartButtonStartsTheBoulderThenShowsThePlayerThenTheCamera()
    {
        GameManager gm = Started();
        MapManager map = gm.stoneRail.mapManager;
        Assert.False(gm.ui.activeSelf);
        Assert.Equal("bgm", gm.mmm.bgm.played);
        Assert.Equal("stone", gm.mmm.stone.played);
        // The boulder starts three units above the chunk before the middle one.
        Assert.Equal(map.currentCubes[map.chunkCount / 2 - 1].transform.position + Vector3.up * 3, gm.stoneRail.transform.position);
        Frames(119);
        Assert.False(gm.player.gameObject.activeSelf);
        // The player shows on the 120th frame after the start button.
        Frames(1);
        Assert.True(gm.player.gameObject.activeSelf);
        Assert.Equal(CharacterState.Cart, gm.player.characterState);
        Assert.Equal(new[] { true, false, false, false }, new[] { gm.player.stateCart, gm.player.stateHorse, gm.player.stateBeetle, gm.player.stateTiger }.Select(m => m.activeSelf));
        // It is launched at 8 in both x and y.
        Assert.Equal(new Vector2(8, 8), gm.player.GetComponent<Rigidbody2D>().velocity);
        Frames(59);
        Assert.Null(gm.cameraManager.cameraA.state);
        // The camera's "active" animation plays one second after the player shows.
        Frames(1);
        Assert.Equal("active", gm.cameraManager.cameraA.state);
    }

    [Fact]
    public void LandingAndLeavingTheGroundSwitchThePlayStateAndTheTurnDecidesTheLanding()
    {
        Vector3 spot = OnGround(out GameManager gm);
        Player player = gm.player;
        Vector3 up = spot + Vector3.up * 3;
        Assert.Equal(PlayState.Ground, player.playState);
        Put(player, up, 5, 1);
        Assert.Equal(PlayState.Air, player.playState);

        player.currentR = 100;
        // A landing with a turn of 100 stops the x speed and resets the turn.
        Assert.Equal(0, Put(player, spot, 5, 1));
        Assert.Equal(PlayState.Ground, player.playState);
        Assert.Equal(0, player.currentR);

        // Past 300 the landing adds a push of 10, felt in the next frame.
        Put(player, up, 5, 1);
        player.currentR = 310;
        Assert.Equal(5, Put(player, spot, 5, 1));
        Frames(1);
        // 5 + 10/60 is about 5.1667, compared to four places.
        Assert.Equal(5 + 10 * frame, player.GetComponent<Rigidbody2D>().velocity.x, 4);
    }

    [Fact]
    public void OnTheGroundTheMountKeepsItsFloorSpeedAndIsPushedUnderItsCap()
    {
        Vector3 spot = OnGround(out GameManager gm);
        Player player = gm.player;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // The cart lifts a slower speed to its floor of 4, then a push of 20 a second adds 20/60
        // in the next frame, about 4.3333.
        Assert.Equal(4, Put(player, spot, 1, 1));
        Frames(1);
        Assert.Equal(4 + 20 * frame, body.velocity.x, 4);
        float fast = Put(player, spot, 16, 1);
        Frames(1);
        // Started at 16, the speed gets no further push.
        Assert.Equal(fast, body.velocity.x);

        player.SetState(CharacterState.Horse);
        // The horse has a floor of 6 and a push of 30 a second, and at 21 it is not pushed.
        Assert.Equal(6, Put(player, spot, 1, 1));
        Frames(1);
        Assert.Equal(6 + 30 * frame, body.velocity.x, 4);
        fast = Put(player, spot, 21, 1);
        Frames(1);
        Assert.Equal(fast, body.velocity.x);
    }

    [Fact]
    public void SpaceTurnsThePlayerOnTheGroundAndLiftsItInTheAir()
    {
        Vector3 spot = OnGround(out GameManager gm);
        Player player = gm.player;
        Put(player, spot, 5, 0);
        Engine.Keys.Add(KeyCode.Space);
        Frames(1);
        // Space turns the player 180 degrees a second on the ground, 3 degrees in one frame.
        Assert.Equal(180 * frame, player.currentR, 4);
        Assert.Equal(player.currentR, player.transform.localEulerAngles.z);

        Engine.Keys.Clear();
        Put(player, spot + Vector3.up * 3, 5, 1);
        Engine.Keys.Add(KeyCode.Space);
        Frames(1);
        Assert.Equal(12, player.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void TouchingARiderOfAnotherKindMountsIt()
    {
        OnGround(out GameManager gm);
        Player player = gm.player;
        gm.mmm.PlayVoice(CharacterState.Cart);
        Assert.Null(gm.mmm.rider.played);

        GameObject horse = gm.stoneRail.mapManager.riderManagrt.riders[0];
        GameObject met = Object.Instantiate(horse, player.transform.position + Vector3.right * 0.5f, Quaternion.identity);
        Frames(1);
        Assert.Equal(CharacterState.Horse, player.characterState);
        Assert.Equal(new[] { false, true, false, false }, new[] { player.stateCart, player.stateHorse, player.stateBeetle, player.stateTiger }.Select(m => m.activeSelf));
        Assert.Equal("horse", gm.mmm.rider.played);
        // The met rider is hidden and loses its Rider2.
        Assert.False(met.activeSelf);
        Assert.Null(met.GetComponent<Rider2>());

        gm.mmm.rider.played = null;
        GameObject same = Object.Instantiate(horse, player.transform.position + Vector3.right * 0.5f, Quaternion.identity);
        Frames(1);
        // A rider of the kind already ridden is left as it was, and no voice plays.
        Assert.True(same.activeSelf);
        Assert.NotNull(same.GetComponent<Rider2>());
        Assert.Null(gm.mmm.rider.played);
    }

    [Fact]
    public void ARiderOnTheGroundKeepsItsSpeedAndLetsGoFarFromThePlayer()
    {
        OnGround(out GameManager gm);
        MapManager map = gm.stoneRail.mapManager;
        CubeRender ahead = map.currentCubes[map.chunkCount - 1];
        GameObject horse = map.riderManagrt.riders[0];
        // On the last chunk's first column, at height plus 1.5, so it rests on the top.
        GameObject near = Object.Instantiate(horse, ahead.transform.position + new Vector3(0.5f, ahead.blocksHighs[0] + 1.5f, 0), Quaternion.identity);
        Frames(2);
        Assert.Equal(near.GetComponent<Rider2>().minispeed, near.GetComponent<Rigidbody2D>().velocity.x);

        // Sixty units ahead of the player the rider drops its Rider2, but the object stays in the
        // scene.
        GameObject far = Object.Instantiate(horse, gm.player.transform.position + Vector3.right * 60, Quaternion.identity);
        Frames(1);
        Assert.Null(far.GetComponent<Rider2>());
        Assert.Contains(far, Engine.Objects);
    }

    [Fact]
    public void TheBoulderCatchesAStoppedPlayerAndEndsTheRun()
    {
        GameManager gm = Started();
        Frames(120);
        Rigidbody2D body = gm.player.GetComponent<Rigidbody2D>();
        // Up to 600 frames, ten seconds, with the player held still each frame until the finish
        // panel shows.
        for (int i = 0; i < 600 && !gm.stoneRail.finishPanel.activeSelf; i++)
        {
            body.velocity = Vector2.zero;
            Frames(1);
        }
        Assert.True(gm.stoneRail.finishPanel.activeSelf);
        float turn = gm.player.currentR;
        // After the run ends, space neither turns the player nor lifts it.
        Engine.Keys.Add(KeyCode.Space);
        Frames(1);
        Assert.Equal(turn, gm.player.currentR);
        Assert.NotEqual(12, body.velocity.y);
    }

    [Fact]
    public void ReloadBuildsTheSceneAgainAndQuitEndsTheRun()
    {
        GameManager gm = Started();
        Frames(180);
        gm.Reload();
        GameManager fresh = Scenes.game;
        // The old objects are gone as soon as Reload returns.
        Assert.DoesNotContain(gm.player.gameObject, Engine.Objects);
        Frames(1);
        MapManager map = fresh.stoneRail.mapManager;
        Assert.False(fresh.player.gameObject.activeSelf);
        Assert.True(fresh.ui.activeSelf);
        // The rebuilt player waits hidden at the middle chunk's origin plus 4 up and 0.5 in z.
        Assert.Equal(map.currentCubes[map.chunkCount / 2].transform.position + new Vector3(0, 4, 0.5f), fresh.player.transform.position);
        fresh.QuitGame();
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void TheCameraFollowsThePlayer()
    {
        GameManager gm = Started();
        Frames(150);
        // The two x values differ when rounded to one decimal.
        Assert.NotEqual(gm.stoneRail.mapManager.home.transform.position.x, gm.player.transform.position.x, 1);
        Assert.Equal(gm.player.transform.position, gm.cameraManager.transform.position);
    }

    [Fact]
    public void TheBackgroundHasOneFrontQuadPerUnitOfHeightForEachColumn()
    {
        Load(Scenes.Game);
        Frames(1);
        CubeBG bg = Scenes.background;
        var parts = Engine.Objects.Where(o => o.transform.parent == bg.transform).ToList();
        Assert.Equal(4 * bg.chunkLenth, parts.Count);
        foreach (GameObject part in parts)
        {
            UnityEngine.Mesh mesh = part.GetComponent<MeshFilter>().mesh;
            // Parts named from "Dirt_snow" hold one quad, parts with negative local z hold
            // subblockHigh quads and the rest blockhigh; each quad takes four vertices and six
            // triangle indices.
            int quads = part.name.StartsWith("Dirt_snow") ? 1 : part.transform.localPosition.z < 0 ? bg.subblockHigh : bg.blockhigh;
            Assert.Equal(4 * quads, mesh.vertices.Length);
            Assert.Equal(6 * quads, mesh.triangles.Length);
            Assert.All(mesh.triangles, t => Assert.InRange(t, 0, mesh.vertices.Length - 1));
            Assert.All(mesh.normals, n => Assert.Equal(Vector3.back * 0.1f, n));
        }
    }
}
