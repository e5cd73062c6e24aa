/*
 * Plays the game's scenes through the Play helper and checks the runner evolution from start to
 * finish. The tests cover level growth from the environment gene, runners recording conditions and
 * random moves, and how each kind of death reaches PlayerManager and the CA grid. They also cover
 * breeding the next generation from the furthest runner, the camera, the Life grid and its falling
 * kill boxes, the scrolling background and the pause menu. Each test loads scene 1 afresh,
 * advances it with Play.Type and reads private fields through Play.Get by their exact names, so a
 * misspelling such as condtionList must stay as the script spells it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets._2D;
using Xunit;

public class MainTests
{
    static GameObject[] Runners() { return GameObject.FindGameObjectsWithTag("Player"); }

    /// <summary>The runner's PlayerN script.</summary>
    static MonoBehaviour Brain(GameObject runner)
    {
        // Strips "(Clone)" from the object's name and looks that type up in the assembly holding
        // Player1, so a runner named "Player3(Clone)" yields its Player3 component.
        return (MonoBehaviour)runner.GetComponent(typeof(Player1).Assembly.GetType("UnityStandardAssets._2D." + runner.name.Replace("(Clone)", "")));
    }

    static GameObject Tagged(string tag) { return GameObject.FindGameObjectWithTag(tag); }

    /// <summary>
    /// Puts the runner half a unit left of the target box's left edge, at the box's middle height.
    /// For example, a box with min.x 20 and center.y 1 puts the runner at (19.5, 1, 0).
    /// </summary>
    static void Touch(Component runner, GameObject target)
    {
        Bounds b = target.GetComponent<Collider2D>().bounds;
        runner.transform.position = new Vector3(b.min.x - 0.5f, b.center.y, 0f);
    }

    /// <summary>A wall no runner can pass or jump, just ahead of the start.</summary>
    static void Wall()
    {
        // It has no Rigidbody2D and is not a trigger, so physics treats it as a wall. Its 1 by 20
        // box centred at (-3, 5) spans x -3.5 to -2.5 and y -5 to 15.
        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(-3f, 5f, 0f);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(1f, 20f);
    }

    [Fact]
    public void LevelGrowsFromTheGeneLeftToRightWithTheGoalAndKillZone()
    {
        Play.Scene(1);
        spawn level = spawn.Instance;
        Assert.InRange(level.environmentGene.Length, 10, 14);
        Assert.All(level.environmentGene, c => Assert.Contains(c, "abcde"));
        // Eight letters give nine objects: the first eight run left to right and end with the
        // goal, and the ninth is the kill zone.
        level.environmentGene = "abcdefgh";
        Play.Type("1");
        List<GameObject> built = Play.Get<List<GameObject>>(level, "generatedLevel");
        Assert.Equal(9, built.Count);
        float[] xs = built.Take(8).Select(g => g.transform.position.x).ToArray();
        Assert.Equal(xs.OrderBy(x => x), xs);
        Assert.Equal("Goal", built[7].tag);
        Bounds kill = built[8].GetComponent<Collider2D>().bounds;
        Assert.Equal("Fallen", built[8].tag);
        // The kill zone must reach from left of the start past the goal and lie wholly below every
        // built object.
        Assert.True(kill.min.x < -5f && kill.max.x > xs[7] && kill.max.y < built.Min(g => g.transform.position.y));

        GameObject[] old = built.ToArray();
        Play.Type("R");
        // These exact genes hold only while the scene's random draws repeat from run to run, so
        // code that draws more or fewer random numbers before this point changes them.
        Assert.Equal("abfhgbecabhcbfdh", level.environmentGene);
        // A destroyed object compares equal to null through UnityEngine.Object's == operator,
        // which is how these checks see that R removed the old level.
        Assert.All(old, g => Assert.True(g == null));
        level.MaxLength = 5;
        Play.Type("R");
        Assert.Equal("abfhb", level.environmentGene);
        Assert.Equal(7, Play.Get<List<GameObject>>(level, "generatedLevel").Count);
    }

    [Fact]
    public void RunnersRecordConditionsWithRandomMovesAndSpreadOut()
    {
        Play.Scene(1);
        Play.Type("150");
        GameObject[] runners = Runners();
        Assert.Equal(9, runners.Length);
        foreach (GameObject runner in runners)
        {
            MonoBehaviour player = Brain(runner);
            List<string> conditions = Play.Get<List<string>>(player, "condtionList");
            List<string> moves = Play.Get<List<string>>(player, "behaviorList");
            Assert.NotEmpty(conditions);
            Assert.Equal(conditions.Count, moves.Count);
            // Each move is a string of four to nine letters drawn from w, d and s. Having x past
            // -5 means the runner left its start point.
            Assert.All(moves, m => Assert.Matches("^[wds]{4,9}$", m));
            Assert.True(runner.transform.position.x > -5f);
        }
        Assert.True(runners.Select(r => r.transform.position.x).Distinct().Count() > 1);
    }

    [Fact]
    public void DeathsReportToThePlayerManagerAndTheGridAndRemoveTheRunner()
    {
        Play.Scene(1);
        Play.Type("20");
        PlayerManager manager = Play.Find<PlayerManager>();
        CA grid = Play.Find<CA>();
        Player1 fallen = Play.Find<Player1>();
        Player2 hit = Play.Find<Player2>();
        Player3 winner = Play.Find<Player3>();
        fallen.transform.position = Tagged("Fallen").GetComponent<Collider2D>().bounds.center;
        float fallenX = fallen.transform.position.x;
        hit.transform.position = new Vector3(-8f, 0.3f, 0f);
        // Three deaths are set up for the same frame: Player1 inside the Fallen zone (way 1),
        // Player2 on a new kill box (way 2), and Player3 at the goal (way 4).
        Object.Instantiate(Play.Find<fallingKillBoxes>().killBox, hit.transform.position, Quaternion.identity);
        Touch(winner, Tagged("Goal"));
        float goalX = winner.transform.position.x;
        Play.Type("1");

        Assert.Equal((1, 2, 4), (Play.Get<int>(fallen, "deathWay"), Play.Get<int>(hit, "deathWay"), Play.Get<int>(winner, "deathWay")));
        Assert.True(fallen == null && hit == null && winner == null);
        Assert.Equal(6, Runners().Length);
        Assert.Equal(1, spawn.Instance.GoalCount);
        // Assert.Same requires the manager to keep the runner's own list objects, not copies.
        Assert.Same(Play.Get<List<string>>(fallen, "condtionList"), Play.Get<List<string>>(manager, "Player1condtionList"));
        Assert.Same(Play.Get<List<string>>(winner, "behaviorList"), Play.Get<List<string>>(manager, "Player3behaviorList"));
        double[] distance = Play.Get<double[]>(manager, "distance");
        // Distance is measured from the start x of -5, so a runner that fell at x 3 should report
        // about 8. The index is the runner's number minus one.
        Assert.InRange(distance[0], fallenX + 4.8f, fallenX + 5.2f);
        Assert.InRange(distance[2], goalX + 4.8f, goalX + 5.2f);
        Assert.Equal(3, grid.dead_player_count);
        Assert.Equal(new[] { 0, 0, 1, 1, 1, 1, 1, 1, 0 }, grid.player_states);
    }

    [Fact]
    public void AStuckRunnerDiesWithWayThreeAndAKillBlockOrGoalTriggerSendsItsWay()
    {
        Play.Scene(1);
        Wall();
        Play.Type("1");
        Player4 stuck = Play.Find<Player4>();
        // After 400 frames the wall has held Player4 back and it is still alive. The next 180
        // frames are enough for it to die as stuck (way 3).
        Play.Type("400");
        Assert.NotNull(stuck);
        float stuckX = stuck.transform.position.x;
        Play.Type("180");
        Assert.True(stuck == null);
        Assert.Equal(3, Play.Get<int>(stuck, "deathWay"));
        Assert.InRange(Play.Get<double[]>(Play.Find<PlayerManager>(), "distance")[3], stuckX + 4.9f, stuckX + 5.1f);

        Object.Instantiate(Play.Find<spawn>().spawnObjects[0], new Vector3(100f, 0f, 0f), Quaternion.identity);
        GameObject goal = Object.Instantiate(Play.Find<spawn>().endPoint, new Vector3(200f, 0f, 0f), Quaternion.identity);
        // Making this goal copy a trigger sends the goal death through the trigger messages
        // instead of the collision ones.
        goal.GetComponent<Collider2D>().isTrigger = true;
        Player5 blocked = Play.Find<Player5>();
        Player6 arrived = Play.Find<Player6>();
        Touch(blocked, GameObject.FindGameObjectsWithTag("KillBlock").Last());
        Touch(arrived, goal);
        Play.Type("1");
        Assert.Equal((2, 4), (Play.Get<int>(blocked, "deathWay"), Play.Get<int>(arrived, "deathWay")));
        Assert.Equal(new Vector3(-5f, 0.3f, 0f), blocked.transform.position);
        Assert.Equal(0, spawn.Instance.GoalCount);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void NineDeathsBringNineNewRunnersBredFromTheFurthest(bool goalReached)
    {
        Play.Scene(1);
        Play.Type("50");
        string gene = spawn.Instance.environmentGene;
        Bounds fallen = Tagged("Fallen").GetComponent<Collider2D>().bounds;
        GameObject[] runners = Runners();
        for (int i = 0; i < runners.Length; i++)
            runners[i].transform.position = new Vector3(-4f + (i * 5) % 9, fallen.center.y, 0f);
        Player3 winner = Play.Find<Player3>();
        if (goalReached) Touch(winner, Tagged("Goal"));
        else winner.transform.position = new Vector3(6f, fallen.center.y, 0f);
        List<string> keys = Play.Get<List<string>>(winner, "condtionList");
        List<string> moves = Play.Get<List<string>>(winner, "behaviorList");
        // These indices are read before the deaths so the loop below can skip the only moves that
        // breeding may replace.
        int current = Play.Get<int>(winner, "current_death_index"), previous = Play.Get<int>(winner, "previous_death_index");
        string printed = Play.Output("1");

        Assert.Contains("new9", printed);
        GameObject[] next = Runners();
        Assert.Equal(9, next.Length);
        Assert.All(next, r => Assert.Equal(new Vector3(-5f, 0.3f, 0f), r.transform.position));
        Assert.Equal(0, spawn.Instance.GoalCount);
        // The level is regrown only when the goal was reached.
        Assert.Equal(goalReached, gene != spawn.Instance.environmentGene);
        List<string>[] nextKeys = next.Select(r => Play.Get<List<string>>(Brain(r), "condtionList")).ToArray();
        Assert.All(nextKeys, k => Assert.Equal(keys, k));
        // Distinct on lists compares references, so nine distinct lists with equal contents means
        // each child got its own copy of the keys.
        Assert.Equal(9, nextKeys.Distinct().Count());
        foreach (GameObject r in next)
        {
            List<string> child = Play.Get<List<string>>(Brain(r), "behaviorList");
            Assert.Equal(moves.Count, child.Count);
            for (int i = 0; i < moves.Count; i++)
                if (i != current && i != previous) Assert.Equal(moves[i], child[i]);
        }
    }

    [Fact]
    public void GenerationsGoOnWithoutAnException()
    {
        Play.Scene(1, 7);
        string printed = "";
        // Runs up to 60 batches of 100 frames and stops early once three generations appear or
        // runners exceed nine. Split gives one more part than there are matches, so three "new9"
        // make four parts.
        for (int i = 0; i < 60 && printed.Split("new9").Length <= 3 && Runners().Length <= 9; i++) printed += Play.Output("100");
        Assert.True(printed.Split("new9").Length > 3 && Runners().Length <= 9);
        Assert.DoesNotContain("Exception", printed);
    }

    [Fact]
    public void MutateBreedsEveryRunnerFromTheFurthestAndReplacesOnlyTheGivenIndices()
    {
        Play.Scene(1);
        Play.Type("1");
        GameObject manager = Tagged("PlayerManager");
        for (int n = 1; n <= 9; n++)
        {
            manager.SendMessage("Player" + n + "B", new List<string> { "a" + n, "b" + n, "c" + n });
            manager.SendMessage("Player" + n + "C", new List<string> { "k0", "k" + n, "k2" });
            manager.SendMessage("Player" + n + "CD", n == 6 ? 2 : 0);
            manager.SendMessage("Player" + n + "PD", -1);
            // Player 6 gets the largest distance, 30, and a current death index of 2. Every bred
            // runner should therefore copy its first two moves and conditions and replace only
            // move 2.
            manager.SendMessage("Player" + n + "D", n == 6 ? 30.0 : n);
        }
        Play.Type("1");
        // The runners found after the first nine are taken to be the bred ones.
        GameObject[] bred = Runners().Skip(9).ToArray();
        Assert.Equal(9, bred.Length);
        foreach (GameObject r in bred)
        {
            List<string> moves = Play.Get<List<string>>(Brain(r), "behaviorList");
            Assert.Equal(new[] { "a6", "b6" }, moves.Take(2));
            Assert.Matches("^[wds]{4,9}$", moves[2]);
            Assert.Equal(new[] { "k0", "k6", "k2" }, Play.Get<List<string>>(Brain(r), "condtionList"));
        }

        PlayerManager players = manager.GetComponent<PlayerManager>();
        List<string> parent = new List<string> { "a", "b", "c", "d" };
        // The indices 3 and 1 are the moves to replace in a copy; the asserts check that the
        // parent keeps all four and the child keeps only indices 0 and 2.
        List<string> child = (List<string>)Play.Call(players, "RealMutate", parent, 3, 1);
        Assert.Equal(new[] { "a", "b", "c", "d" }, parent);
        Assert.Equal(new[] { "a", "c" }, new[] { child[0], child[2] });
        Assert.All(new[] { child[1], child[3] }, m => Assert.Matches("^[wds]{4,9}$", m));
    }

    [Fact]
    public void DigitKeysPickTheRunnerTheCameraFollowsAndItMovesOnWhenThatRunnerIsGone()
    {
        Play.Scene(1);
        Play.Type("100", "Alpha3");
        Transform camera = Play.Find<cameraFollowPlayer>().transform;
        GameObject third = Runners()[2];
        // The camera sits at the chosen runner with z pulled back by 5.
        Assert.Equal(third.transform.position - Vector3.forward * 5f, camera.position);
        Object.Destroy(third);
        Play.Type("2");
        Assert.Equal(Runners()[0].transform.position.x, camera.position.x);

        Play.Scene(1);
        // With a single runner left, the camera must follow that one without any key being
        // pressed.
        foreach (GameObject runner in Runners().Skip(1)) Object.Destroy(runner);
        Play.Type("10");
        Assert.Equal(Runners().Single().transform.position.x, Play.Find<cameraFollowPlayer>().transform.position.x);
    }

    /// <summary>The main scene after its first frame, with its Life grid emptied and no background radiation.</summary>
    static (CA grid, float[,,] world) EmptyGrid()
    {
        Play.Scene(1);
        Play.Type("1");
        CA grid = Play.Find<CA>();
        // A zero probability stops random cells from appearing, so only the cells a test writes
        // into layer 0 of world can be alive.
        grid.bg_rad_prob = 0f;
        float[,,] world = new float[grid.width, grid.height, 2];
        Play.Set(grid, "world", world);
        return (grid, world);
    }

    static int[] LiveCells(CA grid)
    {
        Color[] pixels = ((Texture2D)grid.GetComponent<Renderer>().material.GetTexture("_MainTex")).GetPixels();
        // A pixel index is y * 100 + x on this 100-wide grid: cell (11, 9) is pixel 911.
        return Enumerable.Range(0, pixels.Length).Where(i => pixels[i] == Color.white).ToArray();
    }

    [Fact]
    public void LifeGridStepsEveryFrameByItsRules()
    {
        (CA grid, float[,,] world) = EmptyGrid();
        world[10, 10, 0] = world[11, 10, 0] = world[12, 10, 0] = 1f;
        Play.Type("1");
        // The first frame shows the row as written, and the next shows the Life blinker's upright
        // phase.
        Assert.Equal(new[] { 10 * 100 + 10, 10 * 100 + 11, 10 * 100 + 12 }, LiveCells(grid));
        Play.Type("1");
        Assert.Equal(new[] { 9 * 100 + 11, 10 * 100 + 11, 11 * 100 + 11 }, LiveCells(grid));
    }

    [Fact]
    public void NeighboursWrapAcrossTheEdgesAndDeathsShiftTheirWeights()
    {
        (CA grid, float[,,] world) = EmptyGrid();
        world[99, 0, 0] = world[99, 99, 0] = world[0, 99, 0] = 1f;
        // The cells (99, 0), (99, 99) and (0, 99) are the wrapped left, lower-left and lower
        // neighbours of (0, 0), giving 3 while all weights are 1.
        Assert.Equal(3f, Play.Call(grid, "neighbors", 0, 0));
        grid.player_death(7);
        Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1f, 1f, 0f, 2f, 1f }, grid.dir_weights);
        Assert.Equal(3f, Play.Call(grid, "neighbors", 0, 0));
        grid.player_death(8);
        Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1f, 1f, 0f, 1f, 2f }, grid.dir_weights);
        Assert.Equal(1f, Play.Call(grid, "neighbors", 0, 0));
        grid.player_death(4);
        Assert.Equal(new[] { 1f, 1f, 1f, 0f, 1f, 2f, 0f, 1f, 2f }, grid.dir_weights);
        foreach (int id in new[] { 1, 2, 3, 5, 6 }) grid.player_death(id);
        Assert.Equal(8, grid.dead_player_count);
        // The ninth death resets the count, all weights and all states to their starting values.
        // The following frame reseeds the grid with over 100 live cells.
        grid.player_death(9);
        Assert.Equal(0, grid.dead_player_count);
        Assert.All(grid.dir_weights, w => Assert.Equal(1f, w));
        Assert.All(grid.player_states, s => Assert.Equal(1, s));
        Play.Type("1");
        Assert.True(LiveCells(grid).Length > 100);
    }

    [Fact]
    public void CrowdedDeathsAndSpaceDropKillBoxesThatRemoveTheLedgeTheyPass()
    {
        float[,,] world = EmptyGrid().world;
        Play.Find<fallingKillBoxes>().fallingKillProb = 1f;
        // The cell at (25, 50) has full rows of three above and below, six live neighbours, so it
        // dies of crowding.
        foreach ((int x, int y) in new[] { (25, 50), (24, 51), (25, 51), (26, 51), (24, 49), (25, 49), (26, 49) }) world[x, y, 0] = 1f;
        Play.Type("1");
        Assert.Equal(new[] { 15f }, GameObject.FindGameObjectsWithTag("FallingKillBlock").Select(b => b.transform.position.x));
        Play.Type("Space");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("FallingKillBlock").Length);
        Play.Type("Space");

        GameObject ledge = Object.Instantiate(Play.Find<spawn>().spawnObjects[0], new Vector3(15f, -3f, 0f), Quaternion.identity);
        Play.Type("100");
        // The ledge stands under the falling block's x of 15 and is gone once the block passes it.
        Assert.True(ledge == null);
    }

    [Fact]
    public void BackgroundKeepsAheadOfTheCameraAndScrollsItsTexture()
    {
        Play.Scene(1);
        Play.Type("600");
        GameObject background = Play.Find<fix_y>().gameObject;
        Material material = background.GetComponent<Renderer>().material;
        Assert.Equal(new Vector3(Play.Find<cameraFollowPlayer>().transform.position.x + 10f, -1.6f, 1f), background.transform.position);
        Assert.Equal(Mathf.Repeat(Time.time * 0.1f, 1f), material.GetTextureOffset("_MainTex").x);
        Assert.Equal(TextureWrapMode.Repeat, material.GetTexture("_MainTex").wrapMode);
        // At 0.02 s a frame, 600 frames reach about 12 s, so the offset has wrapped at least once.
        // For example, a time of 12 gives Mathf.Repeat(1.2, 1) = 0.2.
        Assert.True(Time.time * 0.1f > 1f);
    }

    [Fact]
    public void SpacePausesTheGameAndTheMenuButtonsLeaveIt()
    {
        Play.Scene(1);
        Play.Type("50", "Space", "1");
        float[] xs = Runners().Select(r => r.transform.position.x).ToArray();
        Play.Type("50");
        Assert.True(Play.Find<UIManager>().gui.activeSelf);
        // While paused, 50 frames move no runner and the menu stays visible.
        Assert.Equal(xs, Runners().Select(r => r.transform.position.x));
        Play.Type("Space", "1");
        Assert.Equal(1f, Time.timeScale);
        Play.Type("click UIManager goToMenu", "1");
        // The menu button loads scene 0.
        Assert.Equal(0, EngineHost.LoadedScene);
        Play.Scene(1);
        Play.Type("Escape");
        Assert.True(EngineHost.QuitRequested);
    }
}
