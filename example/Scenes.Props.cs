/*
 * Fills in the props of two kinds of level: the kitchen gets fire, foods, a pooler, portals and
 * physics objects, and each sumo level gets a table of tiles. The Flippable and At helpers place
 * objects by local position and are also used by the level builder.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The kitchen's props: the thrower spares the crate.</summary>
    private static void AddKitchenProps(Transform level)
    {
        // The flames controller on the same object is given this napalm as the one it ignites.
        var napalm = At(Obj("Napalm", level, typeof(Napalm), typeof(FlamesController)), 0, 0, -4).GetComponent<Napalm>();
        napalm.GetComponent<FlamesController>().napalm = napalm;
        napalm.fireEffect = Obj("Fire", napalm.transform, typeof(ParticleSystem));
        Flippable("Burger", level, typeof(Burger), -0.55f, -4);
        Flippable("HotDog", level, typeof(HotDog), 0.55f, -4);
        var pooler = Obj("Pooler", level, typeof(ObjectPooler)).GetComponent<ObjectPooler>();
        // Both raw foods are built as children of the pooler and then switched off, so they stay
        // inactive and serve only as its prefab list.
        pooler.prefabs = new List<GameObject> { Flippable("BurgerRaw", pooler.transform, typeof(Burger), 0, 0), Flippable("SausageRaw", pooler.transform, typeof(HotDog), 0, 0) };
        pooler.prefabs.ForEach(p => p.SetActive(false));

        At(Obj("Destroyer", level, typeof(ObjectDestroyer)), 6, 0, 0);
        GameObject lights = At(Obj("PoliceLights", level, typeof(PoliceLights)), 0, 5, 0);
        // speed is not public, so it is set through reflection, to 90.
        typeof(PoliceLights).GetField("speed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lights.GetComponent<PoliceLights>(), 90f);

        var manager = Obj("Portals", level, typeof(PortalManager)).GetComponent<PortalManager>();
        manager.portals = new List<Portal>();
        // There are two portals at x = -6, PortalA at z = -3 and PortalB at z = 3, each with a
        // trigger collider and child effects.
        foreach (int z in new[] { -3, 3 })
        {
            var portal = At(Obj(z < 0 ? "PortalA" : "PortalB", manager.transform, typeof(Portal), typeof(BoxCollider), typeof(ParticleSystem)), -6, 0, z).GetComponent<Portal>();
            (portal.thisCol = portal.GetComponent<BoxCollider>()).isTrigger = true;
            portal.portal = portal.GetComponent<ParticleSystem>();
            portal.appearEffect = Obj("Appear", portal.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            portal.portalDeactivate = Obj("PortalClose", portal.transform);
            manager.portals.Add(portal);
        }
        // The rice ball sits at (-6, 0, 0), midway between the two portals, and starts out
        // possessed.
        Flippable("RiceBall", level, typeof(RiceBall), -6, 0).GetComponent<FlippableObject>().possessed = true;

        GameObject crate = At(Obj("Crate", level, typeof(Prop), typeof(Rigidbody), typeof(BoxCollider), typeof(PropCollisionTracker)), 0, 0, 6);
        At(Obj("Counter", level, typeof(Rigidbody), typeof(BoxCollider)), 0, -1, 6).GetComponent<Rigidbody>().isKinematic = true;
        At(Obj("Pan", level, typeof(Rigidbody), typeof(BoxCollider)), 1, 0, 6);
        Obj("Thrower", level, typeof(ObjectThrower)).GetComponent<ObjectThrower>().excludeList = new List<GameObject> { crate };
    }

    /// <summary>A row of tiles at local scale 0.5, dropped in turn.</summary>
    private static void AddSumoTable(Transform level)
    {
        var table = Obj("HexagonTable", level, typeof(HexagonSumoTable)).GetComponent<HexagonSumoTable>();
        table.hexagonEffects = Obj("HexagonEffects", table.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        table.noise = new AudioClip { name = "HexNoise" };
        table._type = HexagonSumoTable.InteractionType.drop;
        table._hexagons = new List<GameObject>();
        // Five tiles sit at x = -1.2, -0.6, 0, 0.6 and 1.2; with default unit box colliders at
        // scale 0.5, a spacing of 0.6 leaves a 0.1 gap between neighbours.
        for (int i = 0; i < 5; i++)
        {
            table._hexagons.Add(At(Obj("Hex" + i, table.transform, typeof(BoxCollider)), i * 0.6f - 1.2f, 0, 0));
            table._hexagons[i].transform.localScale = Vector3.one * 0.5f;
        }
    }

    private static GameObject Flippable(string name, Transform parent, Type kind, float x, float z) =>
        At(Obj(name, parent, typeof(FlippableObject), kind, typeof(Rigidbody), typeof(BoxCollider)), x, 0, z);

    /// <summary>
    /// Sets the position relative to the parent and returns the same object, so calls can wrap Obj
    /// directly.
    /// </summary>
    private static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }
}
