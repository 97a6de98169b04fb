using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;
using Simulation;
using UnityEngine;
using static Kit;

/// <summary>
/// The scenario scenes' hazards and effects. Seen from the start (the origin, heading north to the
/// goal at z = G): the recommended corridor is x ±60 (its warning area x ±40) from z = -100 to
/// G + 100; the navigable area x ±250 from z = -40 to G + 150, its limit zone 20 m inside it; the
/// shallows (terrain) x ±40 from z = -40 to -15, just astern. A straight run at full lever touches
/// none of them and stays clear of the NPC's detectors.
/// </summary>
static partial class SceneBuilders
{
    static readonly string[] Bands = { "Reverse", "Stopped", "Slow", "Fast", "Top" };

    /// <summary>Each wake trail's place (metres from the hull's centre) and lifetime per speed band
    /// of TrailHandler, in the order of Bands; 0 is no emission.</summary>
    static readonly (string name, Vector3 at, float[] lifetimes)[] WakeTrails =
    {
        ("WaterTrailBack", new Vector3(0, 0, -6), new[] { 0.5f, 0, 1, 2, 3 }),
        ("WaterTrailFrontInner", new Vector3(0, 0, 4), new[] { 0f, 0, 0, 0.5f, 1 }),
        ("WaterTrailFrontOuter", new Vector3(0, 0, 5), new[] { 0f, 0, 0, 1, 2 }),
    };

    /// <summary>A boat's wake trails under its WaterTrails object, listed in its TrailsController;
    /// a player boat's carry TrailHandler with their setting per speed band.</summary>
    static void Trails(GameObject boat, Transform parent)
    {
        var trails = new List<Trail>();
        foreach (var (name, at, lifetimes) in WakeTrails)
        {
            GameObject go = Obj(name, parent, typeof(Trail));
            Vector3 local = at / parent.lossyScale.x;
            go.transform.localPosition = local;
            trails.Add(go.GetComponent<Trail>());
            if (boat.GetComponent<TrailsControllerPlayer>() == null) continue;
            var handler = go.AddComponent<TrailHandler>();
            for (int i = 0; i < Bands.Length; i++)
            {
                var fade = new Gradient();
                fade.SetKeys(fade.colorKeys, new[] { new GradientAlphaKey(lifetimes[i] / 3, 0), new GradientAlphaKey(0, 1) });
                Set(handler, "_emit" + Bands[i], lifetimes[i] > 0);
                Set(handler, "_lifeTime" + Bands[i], lifetimes[i]);
                Set(handler, "_col" + Bands[i], fade);
                Set(handler, "_pos" + Bands[i], local);
            }
        }
        boat.GetComponent<TrailsController>().waterTrails = trails;
    }

    /// <summary>Gives an object a trigger box over the rectangle x0..x1, z0..z1 (20 m high).</summary>
    static GameObject Zone(GameObject go, float x0, float x1, float z0, float z1)
    {
        go.transform.position = new Vector3((x0 + x1) / 2, 0, (z0 + z1) / 2);
        var box = Add<BoxCollider>(go);
        box.isTrigger = true;
        box.size = new Vector3(x1 - x0, 20, z1 - z0);
        return go;
    }

    /// <summary>The training's direction arrows: a LineRenderer through three points on the course.</summary>
    static void DirectionArrows(Transform visualHelps, Vector3 goal)
    {
        GameObject arrows = Obj("DirectionArrows", visualHelps, typeof(LineRenderer), typeof(DirectionHandler));
        arrows.GetComponent<LineRenderer>().sharedMaterial = new Material { name = "DirectionArrow" };
        foreach (float f in new[] { 0.1f, 0.5f, 0.9f })
            Obj("Point", arrows.transform).transform.position = goal * f + Vector3.up;
    }

    /// <summary>The NPC's detectors, renderer and HideAtDistance; the player boats' low-speed
    /// detector; the navigable area, the limit zone and the shallows with their HUD warnings; the
    /// FPS counter.</summary>
    static void ScenarioHazards(ScenarioLayout layout, ScenarioWorld world, Transform hud)
    {
        GameObject npc = world.Npc;
        Add<CollisionDetecter>(npc);
        // In its way ahead (60 m) for two seconds running fails; within 20 m, or 12 m abeam and
        // 24 m fore and aft, warns.
        Detector(npc, CastType.Beam, "GiveWayFail", false, d => { d.MaxDistance = 60; d.TimeToTrigger = 1; });
        Detector(npc, CastType.Sphere, "GiveWayWarning", true, d => d.Radius = 20);
        Detector(npc, CastType.Capsule, "CloseQuartersWarning", true, d => d.Radius = 12);
        npc.AddComponent<MeshRenderer>();
        var hide = npc.AddComponent<HideAtDistance>();
        hide.refObject = world.Boats.Find(b => b.name == layout.Model);
        hide.distance = 250;
        hide.audioDistance = 150;

        foreach (GameObject boat in world.Boats)
        {
            var slow = boat.AddComponent<BadManeuverLowSpeed>();
            Set(slow, "_isWarning", true);
            Set(slow, "_timeToTrigger", 10f);
            Set(slow, "_message", "LowSpeed");
        }

        float g = layout.Goal.z;
        GameObject navigable = Zone(Obj("NavigableArea", null, typeof(NavigableAreaBehaviour)), -250, 250, -40, g + 150);
        navigable.GetComponent<NavigableAreaBehaviour>().origin = Obj("Origin", navigable.transform).transform;
        Warning(hud, "Limit Bound", "LimitSign", -230, 230, -20, g + 130);
        Warning(hud, "Terrain", "ShallowsSign", -40, 40, -40, -15);

        Text(hud, "FPSText", "").gameObject.AddComponent<FPSDisplay>();
    }

    static void Detector(GameObject npc, CastType cast, string message, bool warning, System.Action<BadManeuverDetecter> tune)
    {
        var detecter = npc.AddComponent<BadManeuverDetecter>();
        detecter.CastType = cast;
        detecter.Message = message;
        detecter.IsWarning = warning;
        tune(detecter);
    }

    /// <summary>A zone under a parent with the tag WarningBehaviour reads, and its HUD sign that
    /// pulses: an icon with a "!" (no label: the sign is hidden when the view translates the labels).</summary>
    static void Warning(Transform hud, string tag, string sign, float x0, float x1, float z0, float z1)
    {
        GameObject parent = Obj(sign + "Zone", null);
        parent.tag = tag;
        var warning = Zone(Obj("Zone", parent.transform, typeof(WarningBehaviour)), x0, x1, z0, z1).GetComponent<WarningBehaviour>();
        warning.warningImage = Image(hud, sign, Sprite(sign));
        warning.warningText = Text(warning.warningImage.transform, "Text", "!");
        warning.warningImage.gameObject.SetActive(false);
    }
}
