/*
 * Loads a gameplay scene on top of a booted game, moves or configures props directly, runs engine
 * time and checks their transforms, colliders, velocities and counters. Each test starts from
 * Boot, so no prop state carries over between them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Hex = HexagonSumoTable.InteractionType;

public class PropTests
{
    /// <summary>
    /// Additive loading keeps the booted menu scene and adds the level, then one frame lets the
    /// level's objects start.
    /// </summary>
    private static void Load(string scene)
    {
        Play.Boot();
        SceneManager.LoadScene(scene, LoadSceneMode.Additive);
        Engine.Step();
    }

    private static T Get<T>(string name) => Play.Find(name).GetComponent<T>();

    /// <summary>
    /// Each row pairs a tile effect with its expected y offset and x scale; dissapear gives offset
    /// 0 and scale 0 with the collider off.
    /// </summary>
    [Theory]
    [InlineData(Hex.raise, 1f, 0.5f)]
    [InlineData(Hex.drop, -2f, 0.5f)]
    [InlineData(Hex.dissapear, 0f, 0f)]
    public void HexagonTableFlagsATileChangesThenRestoresIt(Hex type, float y, float width)
    {
        Load("Sumo 1");
        var table = Get<HexagonSumoTable>("HexagonTable");
        // The effect type is forced before any time runs, so the first chosen tile uses it.
        table._type = type;
        Engine.Run(1);
        Transform tile = table._hexagons[table._hexNumbers].transform;
        Vector3 rest = tile.localPosition;
        // After one second the effect marker sits on the chosen tile.
        Assert.Equal(tile.position, table.hexagonEffects.transform.position);
        // By 6.5 s the effect is applied; only raise keeps the collider on.
        Engine.Run(5.5f);
        Assert.Equal(rest + new Vector3(0, y, 0), tile.localPosition);
        Assert.Equal(width, tile.localScale.x);
        Assert.Equal(type == Hex.raise, tile.GetComponent<Collider>().enabled);
        // By 11.5 s the tile is back at rest with uniform scale 0.5 and its collider on.
        Engine.Run(5);
        Assert.Equal(rest, tile.localPosition);
        Assert.Equal(Vector3.one * 0.5f, tile.localScale);
        Assert.True(tile.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void NapalmBlastReplacesOneFoodFromThePoolAndResetsTheOther()
    {
        Load("Kitchen");
        Transform hotDog = Play.Find("HotDog").transform;
        // The hot dog starts slightly off its place, so the last check proves the blast moved it
        // back.
        hotDog.position += Vector3.right * 0.02f;
        Engine.Run(5.1f);
        Assert.Null(Play.Find("Burger"));
        Assert.Equal(new Vector3(-0.55f, 4, -4), Play.Find("BurgerRaw(Clone)").transform.position);
        Assert.Null(Play.Find("SausageRaw(Clone)"));
        Assert.Equal(new Vector3(0.55f, 0, -4), hotDog.position);
    }

    [Fact]
    public void ObjectDestroyerResetsAFlippableAboveIt()
    {
        Load("Kitchen");
        Transform ball = Play.Find("RiceBall").transform;
        // One frame after being placed above the destroyer, the ball is moved to (-6, 0, 0).
        ball.position = new Vector3(6, 3, 0);
        Engine.Step();
        Assert.Equal(new Vector3(-6, 0, 0), ball.position);
    }

    [Fact]
    public void ThrowerPushesLooseBodiesButNotKinematicOrExcludedOnes()
    {
        Load("Kitchen");
        // Only Pan picks up velocity; Counter and Crate stay still.
        Get<ObjectThrower>("Thrower").ThrowObjects(100, 0, 0, 0, 0, 0);
        Assert.Equal(new Vector3(7, 0, 0), Get<Rigidbody>("Pan").velocity);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Counter").velocity);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Crate").velocity);
    }

    [Fact]
    public void PoliceLightsSpinAtTheirSpeed()
    {
        Load("Kitchen");
        Engine.Run(2);
        // 90 degrees per second over 2 s plus the 1/60 s frame Load already ran gives 181.5
        // degrees.
        Assert.Equal(90f * (2 + 1 / 60f), Play.Find("PoliceLights").transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void PortalSendsAPossessedRiceBallToItsPairAndIgnoresAFreeOne()
    {
        Load("Kitchen");
        Transform ball = Play.Find("RiceBall").transform;
        // A possessed ball at this portal reaches (-6, 0, 3) within 0.1 s; once freed it stays
        // put.
        var a = new Vector3(-6, 0, -3);
        ball.position = a;
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(-6, 0, 3), ball.position);
        ball.GetComponent<FlippableObject>().possessed = false;
        ball.position = a;
        Engine.Run(0.1f);
        Assert.Equal(a, ball.position);
    }

    [Fact]
    public void CollisionTrackerCountsTheObjectsTouchingIt()
    {
        Load("Kitchen");
        Engine.Run(0.1f);
        // Two objects rest on the crate after 0.1 s.
        Assert.Equal(2, Get<PropCollisionTracker>("Crate").collidingObjects);
    }
}
