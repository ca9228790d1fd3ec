using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The stand-in's scene is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TerrainTests
{
    [Fact]
    public void ChunkFallsByTheSlopeRuleAndItsOutlineStepsAtEachChange()
    {
        var go = new GameObject("block");
        CubeRender cr = go.AddComponent<CubeRender>();
        cr.polygonCollider = go.AddComponent<PolygonCollider2D>();
        cr.stone = new GameObject("stone");
        cr.blockhigh = 5;

        int last = cr.SetChunk(20);
        cr.GenerateChunk();

        List<int> h = cr.blocksHighs;
        Assert.Equal(20, h.Count);
        Assert.Equal(h[19], last);
        Assert.InRange(h[0], -1, 0);
        int steps = 0;
        for (int i = 1; i < h.Count; i++)
        {
            // Each column falls 0 to 2 below the last, or further where the slope lags behind 0.3.
            Assert.InRange(h[i - 1] - h[i], 0, 2 - Math.Min(2, -h[i - 1] - (int)(i * 0.3f)));
            if (h[i - 1] != h[i])
            {
                steps++;
                Assert.Contains(new Vector2(i, h[i - 1] + 1), cr.polygonCollider.points);
                Assert.Contains(new Vector2(i, h[i] + 1), cr.polygonCollider.points);
            }
        }
        Assert.Equal(4 + 2 * steps, cr.polygonCollider.points.Length);
    }
}
