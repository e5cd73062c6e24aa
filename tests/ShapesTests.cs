/*
 * Plays scene 2 and checks the pieces Spawn_Manager places, and how each element connects to
 * pieces it touches through its colour, SpringJoint2D, connections count and LineRenderer, and how
 * it lets go when they part. It also checks the projectile's movement, turn and lifetime. Some
 * tests instantiate an extra square from SquPrefab and then move, retag or drop it to reach
 * particular contact cases.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShapesTests
{
    static element[] Pieces() { return Object.FindObjectsOfType<element>(); }

    /// <summary>
    /// Connected is the colour every piece shows once joined, and Green is the colour a piece shows
    /// after its connections fall to 0.
    /// </summary>
    static readonly Color Connected = new Color(0f, 0f, 1f, 0.9f), Green = new Color(0f, 1f, 0f, 1f);

    [Fact]
    public void SpawnManagerPlacesTwoSquaresAndFourTriangles()
    {
        Play.Scene(2);
        Play.Type("1");
        element[] pieces = Pieces();
        // Expected x positions are the two squares at 0 and 0.8, then the triangles at i * 0.6,
        // giving 0, 0.6, 1.2 and 1.8, in the order FindObjectsOfType returns them.
        Assert.Equal(new[] { 0f, 0.8f }.Concat(Enumerable.Range(0, 4).Select(i => i * 0.6f)), pieces.Select(p => p.transform.position.x));
        Assert.All(pieces.Take(2), p => Assert.InRange(p.transform.position.y, 0.99f, 1f));
        Assert.All(pieces.Skip(2), p => Assert.InRange(p.transform.position.y, 0.49f, 0.5f));
        Assert.Equal(pieces.Select((p, i) => (i < 2 ? "squ" : "tri") + p.GetInstanceID()), pieces.Select(p => p.name));
    }

    [Fact]
    public void TouchingPiecesConnectAndLetGoWhenTheyPart()
    {
        Play.Scene(2);
        Play.Type("10");
        element[] pieces = Pieces();
        // Index 5 is the triangle at x 1.8 and index 4 is its neighbour at 1.2.
        element last = pieces[5], neighbour = pieces[4];
        Assert.All(pieces, p => Assert.Equal(Connected, p.GetComponent<SpriteRenderer>().color));
        SpringJoint2D spring = last.GetComponent<SpringJoint2D>();
        Assert.True(spring.enabled);
        Assert.Same(neighbour.GetComponent<Rigidbody2D>(), spring.connectedBody);
        Assert.Equal(0.8f, spring.distance);
        Assert.Equal(1, Play.Get<int>(last, "connections"));
        LineRenderer line = last.GetComponent<LineRenderer>();
        Assert.Equal(2, line.positionCount);
        Assert.Equal(neighbour.transform.position, line.GetPosition(1));

        Play.Type("50");
        Assert.Equal((0, 0), (Play.Get<int>(last, "connections"), line.positionCount));
        Assert.False(spring.enabled);
        Assert.Null(spring.connectedBody);
        Assert.Equal(Green, last.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Connected, neighbour.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TheSpringHoldsOnlyToPiecesStillTouching()
    {
        Play.Scene(2);
        Play.Type("10");
        element first = Pieces()[0];
        SpringJoint2D spring = first.GetComponent<SpringJoint2D>();
        Rigidbody2D earlier = spring.connectedBody;
        // The stranger is spawned on the first piece with gravity off so that it overlaps it; the
        // spring must switch to it, then fall back to the earlier body once the stranger is moved
        // 50 units away.
        GameObject stranger = Object.Instantiate(Play.Find<Spawn_Manager>().SquPrefab, first.transform.position, Quaternion.identity).gameObject;
        stranger.GetComponent<Rigidbody2D>().gravityScale = 0f;
        Play.Type("1");
        Assert.Same(stranger.GetComponent<Rigidbody2D>(), spring.connectedBody);
        stranger.transform.position = new Vector3(50f, 50f, 0f);
        Play.Type("1");
        Assert.True(spring.enabled);
        Assert.Same(earlier, spring.connectedBody);

        GameObject ground = new GameObject("Ground");
        // The ground box spans y 48.5 to 49.5, just under the stranger at y 50; with gravity on,
        // the stranger drops onto ground that is not tagged element, so it ends with no
        // connections and a disabled spring.
        ground.transform.position = new Vector3(50f, 49f, 0f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(4f, 1f);
        stranger.GetComponent<Rigidbody2D>().gravityScale = 1f;
        Play.Type("20");
        Assert.Equal(0, Play.Get<int>(stranger.GetComponent<element>(), "connections"));
        Assert.False(stranger.GetComponent<SpringJoint2D>().enabled);
    }

    [Fact]
    public void APieceThatWasNeverRecordedLeavesTheCountAsItIs()
    {
        Play.Scene(2);
        Play.Type("10");
        element first = Pieces()[0];
        int before = Play.Get<int>(first, "connections");
        GameObject stranger = Object.Instantiate(Play.Find<Spawn_Manager>().SquPrefab, first.transform.position, Quaternion.identity).gameObject;
        // Untagged while it overlaps, the stranger is never recorded; after it is retagged and
        // moved away, its leaving must change neither the count nor coll_list.
        stranger.tag = "Untagged";
        stranger.GetComponent<Rigidbody2D>().gravityScale = 0f;
        Play.Type("2");
        stranger.tag = "element";
        stranger.transform.position = new Vector3(50f, 50f, 0f);
        Play.Type("2");
        Assert.Equal(before, Play.Get<int>(first, "connections"));
        Assert.Equal(before, Play.Get<List<Collider2D>>(first, "coll_list").Count);
    }

    [Fact]
    public void TheProjectileMovesEachFrameTurnsOnClickAndIsGoneAfterThreeSeconds()
    {
        Play.Scene(2);
        Play.Type("10");
        Shootingparticle shot = Play.Find<Shootingparticle>();
        Assert.Equal(2f, shot.transform.position.x, 3);
        Play.Type("click Shootingparticle ShootingInvDir", "5");
        Assert.Equal(1f, shot.transform.position.x, 3);
        Play.Type("134");
        Assert.NotNull(shot);
        Play.Type("2");
        // Unity's overloaded == reports a destroyed object as null, so this sees the projectile
        // gone once the numeric commands total 151, after it was still present at 149.
        Assert.True(shot == null);
    }
}
