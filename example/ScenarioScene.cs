/*
 * Builds the two open scenario scenes, Crossing and Overtaking, each from a ScenarioLayout.
 * BuildScenarioWorld first creates the goal, both player boats, the NPC with its route, the course
 * corridor, the visual helps and the cameras, and gathers the objects the interface needs into a
 * ScenarioWorld. Scenario then builds the canvas with its controller, timer and view, followed by
 * the HUD and the panels. It hands the view the world's objects and finishes with ScenarioHazards,
 * which finds the HUD by name. ScenarioHud, ScenarioPanels and InitPanel take a View or a type
 * parameter, so a different view or handler type can be passed in.
 */
using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;
using Simulation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using static Kit;

/// <summary>A scenario scene's own layout (world metres, headings in degrees, the player starting at
/// the origin heading north, +z): the timer's seconds (the data's TIME), the NPC's start, heading,
/// speed in knots and waypoints, the goal, and the scenario's boat model (the player the NPC's
/// HideAtDistance measures from).</summary>
record ScenarioLayout(int Time, Vector3 Npc, float NpcHeading, float NpcSpeed, Vector3[] Route, Vector3 Goal, string Model = "Yacht");

static partial class SceneBuilders
{
    /// <summary>The open scenario scenes. Driving straight ahead at full lever reaches the goal in
    /// about 40 s, the NPC crossing ahead (Crossing) or being passed 25 m to starboard (Overtaking).</summary>
    static readonly Dictionary<Scenes, ScenarioLayout> ScenarioLayouts = new Dictionary<Scenes, ScenarioLayout>
    {
        [Scenes.Crossing] = new ScenarioLayout(120, new Vector3(100, 0, 250), 270, 15,
            new[] { new Vector3(-100, 0, 250), new Vector3(-500, 0, 250) }, new Vector3(0, 0, 450), "Yacht"),
        [Scenes.Overtaking] = new ScenarioLayout(150, new Vector3(25, 0, 80), 0, 8,
            new[] { new Vector3(25, 0, 400), new Vector3(25, 0, 900) }, new Vector3(0, 0, 500), "Motorboat"),
    };

    /// <summary>The objects a scenario's scripts share, for the panels built after the world.</summary>
    class ScenarioWorld
    {
        /// <summary>
        /// Filled in by BuildScenarioWorld and read by Scenario, ScenarioHud and ScenarioHazards.
        /// Goal is the goal's transform, which the radar receives as its success bounds.
        /// </summary>
        public Transform Goal;
        public GameObject BackCamera, VisualHelps, Npc;
        /// <summary>
        /// Holds both player models, Yacht then Motorboat; ScenarioHazards picks the layout's Model
        /// from this list by name for the NPC's HideAtDistance.
        /// </summary>
        public List<GameObject> Boats = new List<GameObject>();
        public Camera RadarCamera;
        /// <summary>
        /// Ending is the goal's trigger. Recommended is the outer corridor's trigger (x ±60) and
        /// RecommendedWarning the inner one's (x ±40).
        /// </summary>
        public ColliderTrigger Ending, Recommended, RecommendedWarning;
    }

    /// <summary>A scenario scene: the world, then the canvas with ScenarioController, Timer and
    /// ScenarioView, its HUD and its panels.</summary>
    static void Scenario(ScenarioLayout layout)
    {
        // The world is built first because the HUD and panels below need its back camera, radar
        // camera, goal and trigger zones.
        ScenarioWorld world = BuildScenarioWorld(layout);
        GameObject canvas = UI("Canvas", null, typeof(CanvasScaler), typeof(AudioSource), typeof(ScenarioController), typeof(Timer));
        var controller = canvas.GetComponent<ScenarioController>();
        var view = canvas.AddComponent<ScenarioView>();
        // The time limit in seconds from the layout: 120 for Crossing and 150 for Overtaking.
        Set(controller, "_availableTime", layout.Time);
        // ScenarioHud returns the timer text it creates, and that text becomes the Timer's
        // display.
        canvas.GetComponent<Timer>().timerText = ScenarioHud(canvas.transform, world, view);
        Set(view, "_initPanel", InitPanel<InitPanelHandler>(canvas.transform));
        Set(view, "_infoPanel", InfoPanel(canvas.transform));
        Set(view, "_resultsPanel", ResultsPanel(canvas.transform, view));
        // Besides returning the options panel's root, ScenarioPanels gives the view its warning
        // panel and its exit confirmation panel.
        GameObject options = ScenarioPanels<OptionsPanelHandler>(canvas.transform, view, controller);
        // A Body area is added inside the options panel's inner Panel; it spans the full width and
        // the middle 60% of the height (anchors 0.2 to 0.8).
        var body = (RectTransform)UI("Body", options.transform.Find("Panel")).transform;
        (body.anchorMin, body.anchorMax) = (new Vector2(0, 0.2f), new Vector2(1, 0.8f));
        options.AddComponent<CoolAppearence>();
        RatePanel(canvas.transform);

        // The view receives the visual helps object and the three trigger zones; it wires their
        // enter and exit.
        Set(view, "_visualHelps", world.VisualHelps);
        Set(view, "_scenarioEndingCollider", world.Ending);
        Set(view, "_recommendedBoundsCollider", world.Recommended);
        Set(view, "_recommendedBoundsWarningCollider", world.RecommendedWarning);
        // Hazards come last because they look up the HUD that ScenarioHud created by name and put
        // their warning signs in it.
        ScenarioHazards(layout, world, canvas.transform.Find("HUD"));
    }

    /// <summary>The goal, the player boat models of the data (the controller keeps the scenario's),
    /// the NPC with its route and label, the recommended areas, the visual helps and the cameras.</summary>
    static ScenarioWorld BuildScenarioWorld(ScenarioLayout layout)
    {
        var world = new ScenarioWorld();
        // The goal is a trigger box 80 m wide, 20 m high and 10 m deep, centred on the layout's
        // goal. A boat passing up to 40 m either side of the course line therefore crosses it.
        GameObject goal = Obj("Goal", null, typeof(BoxCollider), typeof(ColliderTrigger));
        goal.transform.position = layout.Goal;
        goal.GetComponent<BoxCollider>().isTrigger = true;
        goal.GetComponent<BoxCollider>().size = new Vector3(80, 20, 10);
        RadarIcon(goal.transform);
        world.Goal = goal.transform;
        world.Ending = goal.GetComponent<ColliderTrigger>();

        var playerAudios = new List<AudioSource>();
        // Both player models are built in every scenario, each with the same components, hull box,
        // wake trails, back point, radar icon and goal arrow.
        foreach (string model in new[] { "Yacht", "Motorboat" })
        {
            GameObject boat = Obj(model, null, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(Navigation), typeof(TrailsControllerPlayer), typeof(Station));
            boat.tag = "Player";
            // Player boats use layer 8; the NPC's direction collider template below uses layer 9.
            boat.layer = 8;
            // The hull box is 4 m wide, 3 m high and 12 m long.
            boat.GetComponent<BoxCollider>().size = new Vector3(4, 3, 12);
            var navigation = boat.GetComponent<Navigation>();
            navigation.yachtAudio = boat.GetComponent<AudioSource>();
            // The wake trails hang under a WaterTrails child, and Trails divides the trail offsets
            // by that child's scale.
            navigation.waterTrailsParent = Obj("WaterTrails", boat.transform).transform;
            Trails(boat, navigation.waterTrailsParent);
            world.Boats.Add(boat);
            // Each boat's engine audio is collected so that the back camera's controller receives
            // all of them.
            playerAudios.Add(navigation.yachtAudio);
            GameObject back = Obj("BackPoint", boat.transform);
            back.tag = "BackPoint";
            // BackPoint sits 6 m above and 20 m behind the boat's centre and is tagged BackPoint.
            back.transform.localPosition = new Vector3(0, 6, -20);
            RadarIcon(boat.transform);
            // Each boat carries an arrow whose target is the goal's transform.
            Set(Obj("SuccessDirectionArrow", boat.transform, typeof(PointToTarget)).GetComponent<PointToTarget>(), "_targetTF", goal.transform);
        }

        // The NPC model's scale is 0.05, as NPCNavigation's direction collider sizes assume (80 = 4 m).
        GameObject npc = Obj("NPC", null, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(NPCNavigation), typeof(TrailsControllerNPC));
        npc.tag = "NPC";
        npc.transform.position = layout.Npc;
        npc.transform.rotation = Quaternion.Euler(0, layout.NpcHeading, 0);
        npc.transform.localScale = Vector3.one * 0.05f;
        // Unlike the player boats' hull boxes, the NPC's box is a trigger.
        npc.GetComponent<BoxCollider>().isTrigger = true;
        // At scale 0.05 this 80 x 60 x 240 box measures 4 m wide, 3 m high and 12 m long, the same
        // size as a player hull.
        npc.GetComponent<BoxCollider>().size = new Vector3(80, 60, 240);
        // The NPC has no TrailsControllerPlayer, so its trails get no TrailHandler. Its
        // WaterTrails child inherits the 0.05 scale, so Trails divides each offset by it: the
        // stern trail's -6 m becomes a local -120.
        Trails(npc, Obj("WaterTrails", npc.transform).transform);
        world.Npc = npc;
        RadarIcon(npc.transform);
        GameObject route = Obj("NPCRoute", null, typeof(LineRenderer));
        var waypoints = new List<GameObject>();
        // Waypoints are named from Waypoint1 in route order and placed at the layout's world
        // positions under NPCRoute, whose LineRenderer the NPC receives.
        foreach (Vector3 p in layout.Route)
        {
            waypoints.Add(Obj("Waypoint" + (waypoints.Count + 1), route.transform));
            waypoints[waypoints.Count - 1].transform.position = p;
        }
        // This is the template for NPCNavigation's direction colliders: a trigger box on layer 9
        // with no size set here, turned into a prefab below.
        GameObject direction = Obj("DirectionCollider", null, typeof(BoxCollider));
        direction.layer = 9;
        direction.GetComponent<BoxCollider>().isTrigger = true;
        var npcNavigation = npc.GetComponent<NPCNavigation>();
        npcNavigation.yachtAudio = npc.GetComponent<AudioSource>();
        // The NPC's speed in knots from the layout: 15 for Crossing and 8 for Overtaking.
        npcNavigation.speed = layout.NpcSpeed;
        Set(npcNavigation, "waypoints", waypoints);
        Set(npcNavigation, "_lineRenderer", route.GetComponent<LineRenderer>());
        Set(npcNavigation, "_colliderPrefab", Prefab(direction));
        // The NPC label is an image with no parent that follows the NPC's transform with an offset
        // 8 up.
        GameObject label = Image(null, "NPCLabel", Sprite("NPCLabel")).gameObject;
        var follow = label.AddComponent<NPCLabelFollowTarget>();
        follow.target = npc.transform;
        follow.offset = new Vector3(0, 8, 0);

        // The course's corridor (ScenarioView wires their enter and exit): leaving the inner one
        // warns, leaving the outer one ends the run.
        float g = layout.Goal.z;
        // Both corridors run from 100 m astern of the start to 100 m past the goal. For Crossing,
        // with the goal at z 450, z runs from -100 to 550, so the box is 650 m long and centred at
        // z 225.
        world.Recommended = Zone(Obj("RecommendedArea", null, typeof(ColliderTrigger)), -60, 60, -100, g + 100).GetComponent<ColliderTrigger>();
        world.RecommendedWarning = Zone(Obj("RecommendedWarningArea", null, typeof(ColliderTrigger)), -40, 40, -100, g + 100).GetComponent<ColliderTrigger>();

        // Tagged VisualHelp and later handed to the view; it holds the course arrow and the
        // direction arrows.
        world.VisualHelps = Obj("VisualHelps", null);
        world.VisualHelps.tag = "VisualHelp";
        // The course arrow sits halfway to the goal, 1 m up; for Crossing that is (0, 1, 225).
        Image(world.VisualHelps.transform, "CourseArrow", Sprite("CourseArrow")).transform.position = layout.Goal * 0.5f + Vector3.up;
        DirectionArrows(world.VisualHelps.transform, layout.Goal);
        Obj("Water", null, typeof(Water), typeof(WaterQualityController));

        world.BackCamera = Obj("BackCamera", null, typeof(Camera), typeof(AudioSource), typeof(CameraController));
        var cameraController = world.BackCamera.GetComponent<CameraController>();
        // The camera controller is given its own object as the back camera, along with a speed of
        // 1, the sea audio on that object and both boats' engine audio.
        cameraController.cameraBack = world.BackCamera;
        cameraController.speed = 1;
        cameraController.seaAudio = world.BackCamera.GetComponent<AudioSource>();
        cameraController.yachtAudios = playerAudios.ToArray();
        // The radar camera is orthographic, 500 m above the origin, and turned 90° about x so that
        // it looks straight down.
        world.RadarCamera = Obj("RadarCamera", null, typeof(Camera), typeof(RadarCameraController)).GetComponent<Camera>();
        world.RadarCamera.orthographic = true;
        world.RadarCamera.transform.position = new Vector3(0, 500, 0);
        world.RadarCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        GameObject gulls = Obj("Gulls", null, typeof(RotateAround));
        // The gulls start 30 m east of the goal and 15 m above it, with the goal's transform as
        // their RotateAround target.
        gulls.transform.position = layout.Goal + new Vector3(30, 15, 0);
        Set(gulls.GetComponent<RotateAround>(), "_targetTF", goal.transform);
        return world;
    }

    /// <summary>
    /// Adds an empty child named RadarIcon, tagged Radar, under the given transform; it is used for
    /// the goal, each player boat and the NPC.
    /// </summary>
    static void RadarIcon(Transform parent) => Obj("RadarIcon", parent).tag = "Radar";

    /// <summary>The heads-up display: the camera drag area, timer, options button, radar with its
    /// zoom buttons and nav data, wind panel, lever, wheel and notifications; gives the timer text.
    /// The view is the scene's ScenarioView (or the tutorial's view, which has the same two members).</summary>
    static TextMeshProUGUI ScenarioHud(Transform canvas, ScenarioWorld world, View view)
    {
        // The drag area gets a Rotation whose camera transform is the back camera's.
        GameObject drag = UI("DragArea", canvas, typeof(DragChecker), typeof(Rotation));
        Set(drag.GetComponent<Rotation>(), "_tfCamera", world.BackCamera.transform);
        // Named HUD so that Scenario can find it for ScenarioHazards.
        Transform hud = UI("HUD", canvas).transform;
        TextMeshProUGUI timer = Text(hud, "TimerText", "");
        // The timer text gets a TimerFlash animation clip lasting 1 s.
        timer.gameObject.AddComponent<Animation>()["TimerFlash"].length = 1;
        // The options button has no label key and calls the view's showOptionsPanel with true.
        Button(hud, "OptionsButton", null, view, "showOptionsPanel", true);

        GameObject radarPanel = UI("Radar", hud, typeof(RadarController));
        var radar = radarPanel.GetComponent<RadarController>();
        Image(radarPanel.transform, "Screen", Sprite("RadarScreen"));
        // Both zoom buttons call the radar's MoveCamera, one with 4 and the other with 5.
        Button(radarPanel.transform, "ZoomInButton", null, radar, "MoveCamera", 4);
        Button(radarPanel.transform, "ZoomOutButton", null, radar, "MoveCamera", 5);
        GameObject navData = UI("NavDataPanel", radarPanel.transform);
        Set(radar, "secondaryCamera", world.RadarCamera);
        Set(radar, "_successBounds", world.Goal);
        Set(radar, "oceanTileIcon", new Material { name = "OceanTile" });
        Set(radar, "_navDataPanel", navData);
        // The course-over-ground and speed-over-ground values go in texts inside the nav data
        // panel.
        Set(radar, "_COGValueText", Text(navData.transform, "COGValue", ""));
        Set(radar, "_SOGValueText", Text(navData.transform, "SOGValue", ""));

        GameObject wind = UI("WindPanel", hud, typeof(WindArrowHandler));
        Set(wind.GetComponent<WindArrowHandler>(), "_arrow", Image(wind.transform, "WindArrow", Sprite("WindArrow")).transform);

        GameObject lever = UI("Lever", hud, typeof(Image), typeof(Slider), typeof(LeverController));
        lever.tag = "leverSprite";
        // Each change of the slider's value reaches LeverController.move through a persistent
        // listener.
        lever.GetComponent<Slider>().onValueChanged.AddPersistentListener(lever.GetComponent<LeverController>(), "move");
        Image wheel = Image(hud, "Wheel", Sprite("Wheel"));
        wheel.transform.localPosition = new Vector3(1650, 250, 0);
        // The rudder arrow is a separate HUD image that the wheel controller receives as its
        // direction arrow.
        wheel.gameObject.AddComponent<ShipWheelController>().directionArrow = Image(hud, "RudderArrow", Sprite("RudderArrow")).gameObject;

        // The notification is built without a parent and only becomes the prefab
        // NotificationHandler copies; its exit clip lasts 0.5 s.
        GameObject notice = UI("Notification", null);
        Image(notice.transform, "Icon");
        Text(notice.transform, "Text", "");
        notice.AddComponent<Animation>()["NotificationExit"].length = 0.5f;
        var notifications = UI("NotificationPanel", hud, typeof(NotificationHandler)).GetComponent<NotificationHandler>();
        Set(notifications, "_prefab", Prefab(notice));
        Set(notifications, "_warningIcon", Sprite("WarningIcon"));
        Set(notifications, "_seriousFailIcon", Sprite("SeriousFailIcon"));
        // The view member is set by name, so any view passed here needs a _notificationHandler.
        Set(view, "_notificationHandler", notifications);
        return timer;
    }

    /// <summary>The warning panel, the options panel (with its handler, given back) and the exit
    /// confirmation that a scenario's view holds.</summary>
    static GameObject ScenarioPanels<T>(Transform canvas, View view, Controller controller) where T : MonoBehaviour
    {
        GameObject warning = UI("WarningPanel", canvas, typeof(CanvasGroup));
        Text(warning.transform, "Text", "WarningPanelText");
        Set(view, "_warningPanel", warning);

        // FadingPanel returns a root and its inner panel. The handler of type T goes on the root,
        // and the inner panel is what it animates.
        var (options, optionsPanel) = FadingPanel("OptionsPanel", canvas);
        var optionsHandler = options.AddComponent<T>();
        Text(optionsPanel.transform, "Title", "OptionsTitle");
        // The resume button has no click target here; the handler receives the button itself. Exit
        // instead asks the view for confirmation.
        Set(optionsHandler, "_closeButton", Button(optionsPanel.transform, "ResumeButton", "OptionsResume"));
        Button(optionsPanel.transform, "ExitButton", "OptionsExit", view, "askConfirmation");
        Set(optionsHandler, "_animPanel", optionsPanel);
        Set(view, "_optionsPanel", options);

        GameObject confirm = UI("ConfirmExitPanel", canvas, typeof(CanvasGroup));
        Text(confirm.transform, "Question", "ScenarioExitQuestion");
        // Yes goes to the controller's goToMainMenu, and No goes back to the view's cancelExit.
        Button(confirm.transform, "YesButton", "Yes", controller, "goToMainMenu");
        Button(confirm.transform, "NoButton", "No", view, "cancelExit");
        Set(view, "_confirmExitPanel", confirm);
        return options;
    }

    /// <summary>The briefing, with its handler (InitPanelHandler, or the tutorial's).</summary>
    static GameObject InitPanel<T>(Transform canvas) where T : MonoBehaviour
    {
        var (root, panel) = FadingPanel("InitPanel", canvas);
        var handler = root.AddComponent<T>();
        // The title and description start empty; the handler receives both texts, the start button
        // and the inner panel.
        Set(handler, "_headerText", Text(panel.transform, "Title", ""));
        Set(handler, "_initText", Text(panel.transform, "Description", ""));
        Set(handler, "_initButton", Button(panel.transform, "StartButton", "ScenarioStart"));
        Set(handler, "_animPanel", panel);
        return root;
    }

    /// <summary>
    /// Built like InitPanel but always with an InfoPanelHandler, which receives the header and body
    /// texts, the close button and the inner panel.
    /// </summary>
    static GameObject InfoPanel(Transform canvas)
    {
        var (root, panel) = FadingPanel("InfoPanel", canvas);
        var handler = root.AddComponent<InfoPanelHandler>();
        Set(handler, "_headerText", Text(panel.transform, "Title", ""));
        Set(handler, "_infoText", Text(panel.transform, "Text", ""));
        Set(handler, "_closeButton", Button(panel.transform, "CloseButton", "Close"));
        Set(handler, "_animatorPanel", panel);
        return root;
    }

    /// <summary>The results: title, mascot, the four summary rows (icon, message, then title, since
    /// ContentHandler fills a row's first image and text), the sub-messages and the buttons.</summary>
    static GameObject ResultsPanel(Transform canvas, ScenarioView view)
    {
        // A plain CanvasGroup root with no fading panel; its ContentHandler receives the Panel
        // image as its panel.
        GameObject root = UI("ResultsPanel", canvas, typeof(CanvasGroup));
        var content = root.AddComponent<ContentHandler>();
        Image background = Image(root.transform, "Panel");
        Transform p = background.transform;
        Set(content, "_panel", background);
        Set(content, "_headerMessage", Text(p, "Header", ""));
        Set(content, "_cyvinor", Image(p, "Cyvinor"));
        // Each tuple gives the handler field, the row object's name and the row's fixed title key.
        foreach (var (field, name, title) in new[] { ("_hasCollidedGO", "CollisionRow", "SummaryCollision"),
            ("_hasManeuveredBadGO", "ManeuverRow", "SummaryManeuver"), ("_hasLeftRecommendedBoundsGO", "AreaRow", "SummaryArea"),
            ("_isOutOfTimeGO", "TimeRow", "SummaryTime") })
        {
            GameObject row = UI(name, p);
            Image(row.transform, "Icon");
            Text(row.transform, "Message", "");
            Text(row.transform, "Title", title);
            Set(content, field, row);
        }
        // Sub-messages are stacked by a VerticalLayoutGroup, with copies taken from the prefab
        // built next.
        Set(content, "_panelSubMessages", UI("SubMessages", p, typeof(VerticalLayoutGroup)));
        GameObject sub = UI("SubMessage", null);
        Image(sub.transform, "Icon");
        Text(sub.transform, "Text", "");
        Set(content, "_summarySubMessagePrefab", Prefab(sub));
        Set(content, "_correctIcon", Sprite("CorrectIcon"));
        Set(content, "_warningIcon", Sprite("WarningIcon"));
        Set(content, "_seriousFailIcon", Sprite("SeriousFailIcon"));
        // Sets _cyvinorGood, _cyvinorRegular and _cyvinorBad to their matching sprites.
        foreach (string s in new[] { "Good", "Regular", "Bad" }) Set(content, "_cyvinor" + s, Sprite("Cyvinor" + s));
        // Green and red panel colours for good and wrong results, and yellow and light-red title
        // colours; they are passed as Color rather than Color32.
        Set(content, "_goodPanelColor", (Color)new Color32(46, 125, 50, 255));
        Set(content, "_wrongPanelColor", (Color)new Color32(198, 40, 40, 255));
        Set(content, "_goodTitleColor", (Color)new Color32(255, 204, 0, 255));
        Set(content, "_wrongTitleColor", (Color)new Color32(255, 138, 128, 255));
        Set(content, "_moreAboutButton", Button(p, "MoreAboutButton", "ResultsMoreAbout"));
        Set(content, "_playAgainButton", Button(p, "PlayAgainButton", "ResultsPlayAgain"));
        Set(content, "_endButton", Button(p, "EndButton", "ResultsEnd"));
        Set(content, "_switchToPracticeModeButton", Button(p, "SwitchToPracticeButton", "ResultsSwitchToPractice"));
        // Keep playing is the one results button wired here, to the view's keepPlaying; the
        // handler receives the other four buttons.
        Button(p, "KeepPlayingButton", "ResultsKeepPlaying", view, "keepPlaying");
        return root;
    }
}
