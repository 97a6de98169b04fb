using System.Collections.Generic;
using cakeslice;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class SceneBuilders
{
    /// <summary>The tutorial's sea: the yacht at the origin heading north, a sailing boat crossing
    /// ahead from starboard, the goal between four buoys (the data's TIME is 120 s).</summary>
    static readonly ScenarioLayout TutorialLayout = new ScenarioLayout(120, new Vector3(60, 0, 200), 270, 6,
        new[] { new Vector3(-60, 0, 200), new Vector3(-400, 0, 200) }, new Vector3(0, 0, 400));

    /// <summary>The tutorial (FirstTimeView): the scenario world and HUD with the panels the steps
    /// frame, the frame, the helper with Next, the hand hint, the outlines and the camera's outline
    /// effect; ScenarioFirstTimeController, Timer and ScenarioFirstTimeView with their panels.</summary>
    static void FirstTimeView()
    {
        ScenarioWorld world = BuildScenarioWorld(TutorialLayout);
        GameObject canvas = UI("Canvas", null, typeof(CanvasScaler), typeof(ScenarioFirstTimeController), typeof(Timer));
        var controller = canvas.GetComponent<ScenarioFirstTimeController>();
        var view = canvas.AddComponent<ScenarioFirstTimeView>();
        canvas.GetComponent<Timer>().timerText = ScenarioHud(canvas.transform, world, view);

        // The HUD as the tutorial's scene groups it: each panel a step frames covers its part of the screen.
        Transform hud = canvas.transform.Find("HUD");
        Transform radar = hud.Find("Radar");
        radar.name = "RadarPanel";
        var framed = new List<RectTransform>
        {
            Region(radar, 0.72f, 0.5f, 1, 1),
            Region(UI("RadarPanelButtons", radar).transform, 0, 0, 0.2f, 0.35f, radar.Find("ZoomInButton"), radar.Find("ZoomOutButton")),
            Region(UI("BackWheel", hud).transform, 0.75f, 0, 1, 0.45f, hud.Find("Wheel"), hud.Find("RudderArrow")),
            Region(UI("BackLever", hud).transform, 0, 0, 0.12f, 0.45f, hud.Find("Lever")),
            Region(hud.Find("NotificationPanel"), 0, 0.45f, 0.3f, 0.75f),
            Region(UI("TimerPanel", hud).transform, 0.42f, 0.9f, 0.58f, 1, hud.Find("TimerText")),
            Region(hud.Find("WindPanel"), 0, 0.78f, 0.12f, 1),
        };

        GameObject helper = Region(UI("Cyvinor", canvas.transform, typeof(CyvinorMessagesHandler)).transform, 0.2f, 0, 0.7f, 0.3f).gameObject;
        var messages = helper.GetComponent<CyvinorMessagesHandler>();
        Set(messages, "_cyvinorExpression", Image(helper.transform, "Expression", Sprite("Cyvinor")));
        Set(messages, "_text", Text(helper.transform, "Text", ""));
        Set(view, "_nextStep", Button(helper.transform, "NextButton", "Next"));
        helper.SetActive(false);
        GameObject hand = Region(Image(canvas.transform, "HandPress", Sprite("HandPress")).transform, 0.6f, 0.02f, 0.66f, 0.12f).gameObject;
        hand.SetActive(false);
        framed.Add((RectTransform)hand.transform);
        Image frame = Image(canvas.transform, "Frame", Sprite("Frame"));
        frame.raycastTarget = false;
        frame.gameObject.SetActive(false);

        Set(view, "_initPanel", InitPanel<InitPanelHandlerFirstTime>(canvas.transform));
        ScenarioPanels<OptionsPanelHandlerFirstTime>(canvas.transform, view, controller);

        // The 3D objects a step outlines (their Outline off until then); the route line is the NPC's.
        GameObject.Find("NPCRoute").name = "LineRenderer";
        GameObject npcModel = Obj("IndianaSailBoat", GameObject.Find("NPC").transform);
        var lit = new List<GameObject> { GameObject.Find("Yacht"), npcModel, world.VisualHelps, GameObject.Find("LineRenderer") };
        for (int i = 0; i < 4; i++)
        {
            GameObject buoy = Obj("BuoyCustom" + (i + 1), world.Goal);
            buoy.transform.localPosition = new Vector3(i % 2 == 0 ? -40 : 40, 0, i < 2 ? -5 : 5);
            lit.Add(buoy);
        }
        Set(view, "_3dOutlines", lit.ConvertAll(go => { var o = go.AddComponent<Outline>(); o.enabled = false; return o; }));
        world.BackCamera.AddComponent<OutlineEffect>().enabled = false;
        GameObject sky = Obj("SkyBall", null);
        sky.transform.localScale = Vector3.one * 1000;

        Set(view, "_cyvinorMessageHandler", messages);
        Set(view, "_objectsToOutline", framed);
        Set(view, "_rtOutline", (RectTransform)frame.transform);
        Set(view, "_cameraTutorial", world.BackCamera.GetComponent<Camera>());
        Set(view, "_skyBall", sky);
    }

    /// <summary>Lays a UI object over part of its parent (anchors, no offsets) and moves into it the
    /// objects it holds, where they are.</summary>
    static RectTransform Region(Transform t, float x0, float y0, float x1, float y1, params Transform[] holds)
    {
        var rt = (RectTransform)t;
        rt.anchorMin = new Vector2(x0, y0);
        rt.anchorMax = new Vector2(x1, y1);
        rt.offsetMin = rt.offsetMax = Vector2.zero;
        foreach (Transform h in holds) h.SetParent(rt, true);
        return rt;
    }
}
