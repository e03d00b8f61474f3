// The Game and ReplayGame scenes' world: the camera, the terrain generator and its prefabs, the ground and the swarm zone.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// Build must run before anything reads Bug, because Bug is only assigned inside Terrain;
/// GeorgeRig.Build reads it into the animation handler.
/// </summary>
public static class GameWorld
{
	/// <summary>
	/// Each art name yields one level start prefab named art + "Start", added in this order, so
	/// Sideways is index 0, Thicket 1 and Waterfall 2.
	/// </summary>
	static readonly string[] Arts = { "Sideways", "Thicket", "Waterfall" };
	static int Layer(string name) { return LayerMask.NameToLayer(name); }

	// The light bug prefab (George's Jungle Lottery drops it too).
	public static GameObject Bug { get; private set; }

	/// <summary>
	/// The replay flag reaches only Camera and Terrain; Terrain runs last and is where Bug is set.
	/// </summary>
	public static void Build(bool replay)
	{
		Camera(replay);
		Parts.Node("GameBlocks");
		// This scene light is tilted 50 degrees about x and -30 about y; the terrain generator
		// gets its own separate LevelLight prefab.
		Parts.Node("LevelLight").transform.rotation = Quaternion.Euler(50f, -30f, 0f);
		Ground();
		Swarm();
		Terrain(replay);
	}

	static void Camera(bool replay)
	{
		GameObject go = Parts.Node("Main Camera", null, replay ? 0f : -10f, 1f);
		// Sets the position again with x 0 in a replay or -10 otherwise, y 1 and z -10.
		go.transform.position = new Vector3(replay ? 0f : -10f, 1f, -10f);
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		// The orthographic size is half the view height, so the view spans 16.6 units, the height
		// given to the walls, backgrounds and red zone art.
		cam.orthographicSize = 8.3f;
		CameraSystem cs = go.AddComponent<CameraSystem>();
		// The mode is written by member name: Attached in a replay, Cinematic otherwise.
		cs.Set("m_Mode", replay ? CameraSystem.CameraMode.Attached : CameraSystem.CameraMode.Cinematic);
		cs.fullyAtatched = replay;
		// Two 0.2 by 0.6 trigger boxes at y +8.3 and -8.3, the top and bottom edges of the view;
		// as children of the camera they move with it.
		Box(Parts.Node("CameraUp", go.transform, 0f, 8.3f), 0.2f, 0.6f, true).gameObject.AddComponent<CameraUpCheck>();
		Box(Parts.Node("CameraDown", go.transform, 0f, -8.3f), 0.2f, 0.6f, true).gameObject.AddComponent<CameraDownCheck>();
	}

	// The floor George starts on: platform 0 of the level, kept across restarts.
	static void Ground()
	{
		// Ground sits at y -0.25 with its latch point 0.25 above it.
		GameObject ground = Parts.Node("Ground", null, 0f, -0.25f);
		ground.layer = Layer("Platform");
		Platform platform = ground.AddComponent<Platform>();
		GameObject top = Parts.Node("up", ground.transform);
		platform.latchPoint = Parts.Node("LatchPoint", ground.transform, 0f, 0.25f);
		ground.AddComponent<Rigidbody2D>().isKinematic = true;
		// The solid body box is 10 by 1, pushed 0.75 down so it lies under the 0.5-high box on
		// "up".
		Box(ground, 10f, 1f, false, 0f, -0.75f);
		// The branch prefab's RIPDer keeps its default maxTime; the ground sets it to 0.
		ground.AddComponent<RIPDer>().maxTime = 0f;
		Box(top, 10f, 0.5f);
		Landable(top, platform);
		// Unlike branch spikes, this trigger is enabled, not marked as spike, and uses the same 15
		// threshold as the ledges.
		Death_Trigger death = top.AddComponent<Death_Trigger>();
		death.parent = platform;
		death.normal = Vector2.up;
		death.deathVelocityThreshold = 15f;
		top.AddComponent<GroundLatchAssigner>();
	}

	// The red swarm rising under the level: its infection band on top (George infected inside it, bugs taken in),
	// the red art extended downward, the swarm's centre and the bug line along its top.
	static void Swarm()
	{
		// The zone starts 11 units below the ground; its children are placed relative to it.
		GameObject zone = Parts.Node("InfectedZone", null, 0f, -11f);
		Parts.Node("BugsCentre", zone.transform, 0f, -1f);
		Parts.Node("BugLine", zone.transform).AddComponent<BugLineSetter>();
		// The blue line is created inactive and is only handed to Infect below.
		GameObject blue = Sprite("BlueLine", zone.transform, 0f, 0f, 12f, 0.2f).gameObject;
		blue.SetActive(false);
		GameObject swarm = Parts.Node("Swarm", zone.transform, 0f, -1.5f);
		swarm.AddComponent<Rigidbody2D>().isKinematic = true;
		// A 12 by 3 trigger centred 1.5 below the zone spans zone-local y -3 to 0, so its top edge
		// meets the bug line and blue line at the zone origin.
		Box(swarm, 12f, 3f, true);
		swarm.AddComponent<Infect>().blueLine = blue;
		RedZoneGenerator red = Parts.Node("RedZone", zone.transform).AddComponent<RedZoneGenerator>();
		// The first red piece, 16.6 high and centred 8.3 below the zone, covers zone-local y -16.6
		// to 0.
		Sprite("OwieSolid0", red.transform, 0f, -8.3f, 12f, 16.6f);
		red.redZonePrefab = Prefab("OwieSolid");
		red.redZonePrefab.AddComponent<SpriteRenderer>().sprite = Placeholder.Sprite("OwieSolid", 12f, 16.6f);
		// The list starts empty; OwieSolid0 above is not put into it.
		red.redZoneSprites = new List<GameObject>();
		zone.AddComponent<InfectedZone>();
	}

	static void Terrain(bool replay)
	{
		GameObject go = Parts.Node("TerrainGeneration");
		TerrainGeneration terrain = go.AddComponent<TerrainGeneration>();
		// The flag picks Replay or FreePlay; randomness is on in both.
		terrain.gameMode = replay ? TerrainGeneration.GameMode.Replay : TerrainGeneration.GameMode.FreePlay;
		terrain.isRandom = true;
		terrain.initialPlatformCount = 2;
		terrain.platformsAhead = 8;   // enough that the block above the camera always holds something
		terrain.minBugDist = 8f;
		terrain.minPowerUpDist = 30f;
		// Written by field name rather than by assignment.
		terrain.Set("maxChunksPerDifficulty", 10);
		terrain.Set("lightPrefab", Prefab("LevelLight"));
		terrain.platformPrefab = PlatformPrefab("TerrainPlatform");
		terrain.vinePrefab = VinePrefab();
		terrain.obstaclePrefab = ObstaclePrefab();
		// Terrain walls get no sprite and no collider; only the start screen walls pass a sprite
		// and ask for a collider.
		terrain.rightWallPrefab = Wall(Prefab("TerrainRightWall"), null, 1f, false);
		terrain.leftWallPrefab = Wall(Prefab("TerrainLeftWall"), null, -1f, false);
		terrain.wallFillerPrefab = Decor(Prefab("WallFiller"), "Trunk", 1.5f, 16.6f);
		terrain.backgroundPrefab = Decor(Prefab("TerrainBackground"), "Background", 11f, 16.6f);
		terrain.lightStreakPrefab = Decor(Prefab("Lightstreak"), "LightStreak", 2f, 20f);
		terrain.parallaxPrefab = Parallax(Prefab("ParallaxObject"));
		// A thin 11 by 0.1 marker, tagged Untagged.
		terrain.heightMarker = Decor(Prefab("HeightMarker"), "Untagged", 11f, 0.1f);
		terrain.transitionWallPrefab = Decor(Prefab("TransitionWall"), "Trunk", 1.5f, 16.6f);
		// The chunk text prefab gets a TextMesh and renderer but no text.
		GameObject text = Prefab("ChunkText");
		text.AddComponent<TextMesh>();
		text.AddComponent<MeshRenderer>();
		terrain.chunkText = text;
		// The chained assignment makes the generator's bug and GameWorld.Bug the same object.
		terrain.bug = Bug = BugPrefab();
		terrain.powerUpPrefab = PowerUpPrefab();
		GameObject block = Prefab("Block");
		block.AddComponent<Block>();
		terrain.block = block;
		// Only one difficulty set, "Jungle", is registered.
		terrain.levelDifficulties = new List<LevelDifficulty> { Difficulties() };
		terrain.gameBlocks = new List<GameObject>();
		terrain.levelStartPrefabs = new List<GameObject>();
		foreach (string art in Arts)
			terrain.levelStartPrefabs.Add(LevelStart(art));
		terrain.friends = FriendPrefabs.Platform();
		// The first Override call, wherever it happens, builds George's shared controller; later
		// calls with the same name return the cached override.
		terrain.georgeVictoryAnim = GeorgeRig.Override("Victory");
		terrain.georgeNormalAnim = GeorgeRig.Override("Normal");
		Parts.Node("ChunkContainer").AddComponent<ChunkContainer>().levelChunks = Chunks.All();
		WaterfallBubbleGenerator waterfall = Parts.Node("WaterfallBubbleGenerator").AddComponent<WaterfallBubbleGenerator>();
		waterfall.waterfallBubble = Scroller("WaterfallBubble");
		waterfall.waterfallStreak = Scroller("WaterfallStreak");
		waterfall.bubbleSpeed = 1f;
		// Streaks scroll at 3, three times the bubble speed.
		waterfall.streakSpeed = 3f;
	}

	// Difficulty steps by height in feet; the curve scales the platform modifiers inside each step.
	static LevelDifficulty Difficulties()
	{
		LevelDifficulty levels = new LevelDifficulty { name = "Jungle", difficultyLevels = new List<DifficultyInfo>() };
		// The last step runs to 100000, so it covers every height above 1200.
		float[] heights = { 300f, 700f, 1200f, 100000f };
		for (int i = 0; i < heights.Length; i++)
			levels.difficultyLevels.Add(new DifficultyInfo { levelDifficulty = (LevelDifficulty.Difficulty)i, maxLevelHeight = heights[i], difficultyCurve = AnimationCurve.Linear(0f, 0.1f * i, 1f, 0.4f + 0.2f * i) });
		return levels;
	}

	// The first screen of each art: walls, background, streak and parallax to draw on from, and platform 0 at the ground.
	static GameObject LevelStart(string art)
	{
		GameObject start = Prefab(art + "Start");
		// Start walls sit at x ±5.533 with a sprite and a collider. The box offset of 0.75 inward
		// puts the right box's centre at 4.783.
		Wall(Parts.Node("TerrainRightWall", start.transform, 5.533f, 0f), Placeholder.Sprite(art + " wall", 1.5f, 16.6f), 1f, true);
		Wall(Parts.Node("TerrainLeftWall", start.transform, -5.533f, 0f), Placeholder.Sprite(art + " wall", 1.5f, 16.6f), -1f, true);
		Decor(Parts.Node("TerrainBackground", start.transform, 0f, 0f), "Background", 11f, 16.6f);
		Decor(Parts.Node("Lightstreak", start.transform, 0f, 2f), "LightStreak", 2f, 20f);
		Parallax(Parts.Node("ParallaxObject", start.transform, -5.5f, 3f));
		GameObject zero = Platform(Parts.Node("TerrainPlatform", start.transform, 0f, -0.25f));
		// Untagged overrides the "Platform" tag that Platform set, and lane -1 replaces its
		// default.
		zero.tag = "Untagged";
		zero.GetComponent<Platform>().destinationLane = -1;
		// Passing true also reaches colliders on inactive children, such as the bat's circle, so
		// no collider on platform 0 stays enabled.
		foreach (Collider2D c in zero.GetComponentsInChildren<Collider2D>(true))
			c.enabled = false;
		return start;
	}

	public static GameObject PlatformPrefab(string name)
	{
		return Platform(Prefab(name));
	}

	// A branch: the root carries Platform and its body; child 0 "up" holds the landing, spike and modifier parts
	// ("up" at half x-scale: a slider weighs George's distance in the world against its box's own width).
	static GameObject Platform(GameObject root)
	{
		root.tag = "Platform";
		root.layer = Layer("Platform");
		Platform platform = root.AddComponent<Platform>();
		GameObject up = Parts.Node("up", root.transform);
		platform.latchPoint = Parts.Node("LatchPoint", root.transform, 0f, 0.25f);
		// One bouncy material per branch, shared below with the bounce property.
		platform.bouncyMat = new PhysicsMaterial2D("Bouncy");
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		// The root box is 2 by 0.4. The "up" box of width 4 at x-scale 0.5 is also 2 units wide in
		// the world, matching the 2-wide graphic.
		Box(root, 2f, 0.4f);
		// RIPDer keeps its default maxTime here, unlike on the ground.
		root.AddComponent<RIPDer>();
		up.transform.localScale = new Vector3(0.5f, 1f, 1f);
		Box(up, 4f, 0.5f);
		Landable(up, platform);
		Death_Trigger spikes = up.AddComponent<Death_Trigger>();
		spikes.parent = platform;
		spikes.normal = Vector2.up;
		spikes.spike = true;
		// Spikes start disabled.
		spikes.enabled = false;
		platform.centerPoint = Parts.Node("CenterPoint", root.transform, 0f, 0.25f);
		foreach (float side in new[] { -1f, 1f })
			Ledge(root.transform, platform, side);
		SpriteRenderer graphic = Sprite("Graphic", root.transform, 0f, 0f, 2f, 0.5f);
		// The graphic's Platform_Bounce is handed to the bounce property at the bottom of this
		// method.
		Platform_Bounce bounceGraphic = graphic.gameObject.AddComponent<Platform_Bounce>();
		graphic.gameObject.AddComponent<Animation>();
		Sprite("NightHighlight", root.transform, 0f, 0f, 2f, 0.5f).gameObject.SetActive(false);
		SpriteRenderer back = Sprite("BackGraphic", root.transform, 0f, -0.3f, 2f, 1f);
		Animator propel = back.gameObject.AddComponent<Animator>();
		propel.runtimeAnimatorController = Controllers.Propeller;
		// The propeller Animator drives the moving property; its loop sound starts disabled.
		Loop(back.gameObject, "drone_propeller").enabled = false;
		Sprite("BugGraphic", root.transform, 0f, -0.6f).gameObject.AddComponent<Animator>().runtimeAnimatorController = Controllers.DroneBug;
		Bat(root.transform);
		// Night highlight, bat and foam are all created inactive.
		Sprite("Foam", root.transform, 0f, 0.2f, 2f, 0.3f).gameObject.SetActive(false);
		Moving_Platform_Property moving = up.AddComponent<Moving_Platform_Property>();
		moving.propelAnim = propel;
		Bounce_Platform_Property bounce = up.AddComponent<Bounce_Platform_Property>();
		bounce._platformGraphic = bounceGraphic;
		bounce.bouncyMaterial = platform.bouncyMat;
		up.AddComponent<Sliding_Platform>();
		up.AddComponent<Flip_Platform_Property>();
		// Every component on "up" that is a Trigger_Properties gets difficulty 3 and starts
		// disabled.
		foreach (Trigger_Properties modifier in up.GetComponents<Trigger_Properties>())
		{
			modifier.difficulty = 3;
			modifier.enabled = false;
		}
		return root;
	}

	// A ledge at a branch's end, below its top: George flying into it grabs it, hangs below it and climbs up; too hard a hit kills.
	static void Ledge(Transform root, Platform platform, float side)
	{
		// For side -1 the node is LedgeLeft at (-1.2, -0.4); for +1 it is LedgeRight at (1.2,
		// -0.4).
		GameObject ledge = Parts.Node(side < 0f ? "LedgeLeft" : "LedgeRight", root, 1.2f * side, -0.4f);
		Box(ledge, 0.4f, 0.6f);
		Climbable_Trigger climb = ledge.AddComponent<Climbable_Trigger>();
		climb.parent = platform;
		// The climb position is 0.3·side out and 1.2 below the ledge.
		climb.climbPos = Parts.Node("ClimbPos", ledge.transform, 0.3f * side, -1.2f).transform;
		// Grab position and secondary latch share one node 0.25 above the ledge.
		climb.grabPos = climb.secondaryLatch = Parts.Node("GrabPos", ledge.transform, 0f, 0.25f).transform;
		// Every name must be a parameter of George's animator; climb, jump, climbPosReached,
		// angledClimb and higher are all added there as bools.
		climb.onEnterAnim = Bools("climb", true, "jump", false);
		climb.onExitAnim = Bools("climb", false, "climbPosReached", false, "angledClimb", false, "higher", false);
		Death_Trigger bonk = ledge.AddComponent<Death_Trigger>();
		bonk.parent = platform;
		// The normal is (-side, 0), so (-1, 0) on the right ledge.
		bonk.normal = new Vector2(-side, 0f);
		bonk.deathVelocityThreshold = 15f;
	}

	static void Landable(GameObject go, Platform platform)
	{
		Landable_Trigger land = go.AddComponent<Landable_Trigger>();
		land.parent = platform;
		// Only an enter list is set; landing sets jump false and land true.
		land.onEnterAnim = Bools("jump", false, "land", true);
	}

	/// <summary>
	/// Arguments alternate name and value, so Bools("jump", false, "land", true) yields jump=false
	/// and land=true. An odd count makes pairs[i + 1] go out of range, and a value of the wrong
	/// type fails the cast.
	/// </summary>
	static List<AnimBool> Bools(params object[] pairs)
	{
		List<AnimBool> list = new List<AnimBool>();
		for (int i = 0; i < pairs.Length; i += 2)
			list.Add(new AnimBool { boolName = (string)pairs[i], value = (bool)pairs[i + 1] });
		return list;
	}

	// At night a bat circles each power-up branch.
	static void Bat(Transform platform)
	{
		// The bat starts 3 units right of the branch centre and is inactive until enabled.
		SpriteRenderer bat = Sprite("Bat", platform, 3f, 0f);
		bat.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		bat.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		bat.gameObject.AddComponent<Animator>().runtimeAnimatorController = Controllers.Bat;
		Loop(bat.gameObject, "bat_wings");
		bat.gameObject.AddComponent<BatCircle>();
		bat.gameObject.SetActive(false);
	}

	static GameObject VinePrefab()
	{
		GameObject root = Prefab("TerrainVine");
		root.tag = "Vine";
		root.layer = Layer("Platform");
		Platform platform = root.AddComponent<Platform>();
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		// The vine child has its own kinematic body.
		GameObject vine = Parts.Node("LandableTrigger", root.transform);
		Sprite("BackGraphic", root.transform, 0f, 0.5f, 1f, 1f);
		vine.AddComponent<Rigidbody2D>().isKinematic = true;
		// The 0.6 by 4 solid box is offset 2 down, so it hangs from y 0 to -4 below the root; the
		// latch at -3.5 is near its bottom.
		Box(vine, 0.6f, 4f, false, 0f, -2f);
		Sprite("VineArt", vine.transform, 0f, -2f, 0.3f, 4f);
		platform.latchPoint = Parts.Node("LatchPoint", vine.transform, 0f, -3.5f);
		Vine_Trigger trigger = vine.AddComponent<Vine_Trigger>();
		trigger.parent = platform;
		trigger.swingController = GeorgeRig.Override("Swing");
		trigger.onEnterAnim = Bools("jump", false, "vine", true);
		trigger.onExitAnim = Bools("vine", false);
		// All three points are the same latch transform.
		trigger.secondaryLatch = trigger.climbPos = trigger.grabPos = platform.latchPoint.transform;
		vine.AddComponent<Vine_Swing_Property>();
		// The snake coiled where the vine hangs from its branch bites George coming from above; it keeps away
		// while he hangs on the vine, and comes back once he stands elsewhere
		SpriteRenderer snake = Sprite("Snake", vine.transform, 0f, 0.3f, 0.6f, 0.4f);
		// The snake's 0.6 by 0.4 trigger sits 0.3 above the vine's top.
		Box(snake.gameObject, 0.6f, 0.4f, true);
		Animator snakeAnim = snake.gameObject.AddComponent<Animator>();
		snakeAnim.runtimeAnimatorController = Controllers.OneShot("Snake", "bite", 0.5f);
		snake.gameObject.AddComponent<SnakeKill>().snakeAnim = snakeAnim;
		snake.gameObject.AddComponent<Vine_Disable_Property>().myTrigger = trigger;
		snake.gameObject.AddComponent<Enable_Snake>();
		return root;
	}

	static GameObject ObstaclePrefab()
	{
		GameObject root = Prefab("Obstacle");
		root.tag = "Obstacle";
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		GameObject body = Parts.Node("Body", root.transform);
		body.AddComponent<ObstacleProperty>();
		Sprite("BugGraphic", root.transform, 0f, 0f).gameObject.AddComponent<Animator>().runtimeAnimatorController = Controllers.DroneBug;
		// Top goes 0.5 above the body and Bottom 0.5 below it. Each gets a Hit child whose box has
		// its own new bouncy material.
		foreach (string face in new[] { "Top", "Bottom" })
		{
			SpriteRenderer side = Sprite(face, body.transform, 0f, face == "Top" ? 0.5f : -0.5f, 1.5f, 0.5f);
			GameObject hit = Parts.Node("Hit", side.transform);
			Box(hit, 1.5f, 0.5f).sharedMaterial = new PhysicsMaterial2D("Bouncy");
			hit.AddComponent<ObstacleHit>();
		}
		return root;
	}

	// A light bug: it patrols, glows, hums on screen, is collected on touch and turns red below the bug line.
	static GameObject BugPrefab()
	{
		GameObject bug = Prefab("Bug");
		bug.AddComponent<SpriteRenderer>().sprite = Placeholder.Sprite("Bug", 0.4f, 0.4f);
		Rigidbody2D body = bug.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		body.gravityScale = 0f;
		// The trigger matches the 0.4 by 0.4 sprite.
		Box(bug, 0.4f, 0.4f, true);
		bug.AddComponent<Animator>().runtimeAnimatorController = Controllers.Bug;
		// Hum, steering, pursuit and obstacle checking all start off.
		Loop(bug, "bug_hum").enabled = false;
		bug.AddComponent<IsCollectible>();
		bug.AddComponent<SteeringBehaviourComponent>().enabled = false;
		bug.AddComponent<OffsetPursuitBehaviour>().Enabled = false;
		GameObject avoid = Parts.Node("ObstacleCheck", bug.transform);
		avoid.AddComponent<CircleCollider2D>().isTrigger = true;
		avoid.AddComponent<ObstacleAvoidBehaviour>();
		avoid.SetActive(false);
		Sprite("Glow", bug.transform);
		BugBehaviour behaviour = bug.AddComponent<BugBehaviour>();
		behaviour.blueGlow = Placeholder.Sprite("Blue glow");
		behaviour.redGlow = Placeholder.Sprite("Red glow");
		behaviour.greenGlow = Placeholder.Sprite("Green glow");
		// The collected bug is its own prefab, held by BugBehaviour.
		GameObject collected = Prefab("CollectedBug");
		collected.AddComponent<SpriteRenderer>().sprite = Placeholder.Sprite("Collected bug");
		collected.AddComponent<MoveToUi>();
		behaviour.collectedBug = collected;
		return bug;
	}

	static GameObject PowerUpPrefab()
	{
		GameObject go = Prefab("PowerUpPrefab");
		go.AddComponent<SpriteRenderer>();
		LevelPowerUpTrigger trigger = go.AddComponent<LevelPowerUpTrigger>();
		foreach (string power in new[] { "bugBonus", "jungleLottery", "ointment", "superBounce", "treeHugger", "stickyBoots", "steelBoots" })
			typeof(LevelPowerUpTrigger).GetField(power).SetValue(trigger, Placeholder.Sprite(power));
		trigger.flex = GeorgeRig.Override("Flex");
		return go;
	}

	// A wall segment that Tree Hugger can cling to and whose thorns kill in the Thicket.
	static GameObject Wall(GameObject go, Sprite sprite, float side, bool collider)
	{
		go.tag = "Trunk";
		go.layer = Layer("Surroundings");
		go.AddComponent<SpriteRenderer>().sprite = sprite;
		Platform platform = go.AddComponent<Platform>();
		// The latch lies 0.9 toward the level: x -0.9 for a right wall (side 1), +0.9 for a left
		// wall.
		platform.latchPoint = Parts.Node("LatchPoint", go.transform, -side * 0.9f, 0f);
		// Only start screen walls ask for a collider. It is 1.5 by 16.6, offset 0.75 toward the
		// level.
		if (collider)
			Box(go, 1.5f, 16.6f, false, -side * 0.75f, 0f);
		Landable_Trigger land = go.AddComponent<Landable_Trigger>();
		land.parent = platform;
		land.treeWall = true;
		land.onEnterAnim = Bools("jump", false, "land", true, "tree", true);
		land.onExitAnim = Bools("land", false, "tree", false);
		Death_Trigger death = go.AddComponent<Death_Trigger>();
		death.parent = platform;
		death.treeWall = true;
		// The normal (-side, 0) points into the level: (-1, 0) for the right wall.
		death.normal = new Vector2(-side, 0f);
		go.AddComponent<Wall_Platform_Property>();
		return go;
	}

	static GameObject Decor(GameObject go, string tag, float w, float h)
	{
		go.tag = tag;
		// The sprite is named after the object, so a prefab and a start screen node with the same
		// name get the same placeholder.
		go.AddComponent<SpriteRenderer>().sprite = Placeholder.Sprite(go.name, w, h);
		return go;
	}

	static GameObject Parallax(GameObject go)
	{
		// Parallax art is 2 by 3 and moves between 0.1 and 0.4.
		BackgroundParallax parallax = Decor(go, "Parallax", 2f, 3f).AddComponent<BackgroundParallax>();
		parallax.minSpeed = 0.1f;
		parallax.maxSpeed = 0.4f;
		return go;
	}

	static GameObject Scroller(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<SpriteRenderer>().sprite = Placeholder.Sprite(name);
		go.AddComponent<BackgroundScroll>();
		return go;
	}

	// ---- small parts ----

	public static GameObject Prefab(string name) { return Engine.Prefab(name); }

	/// <summary>
	/// By default the sprite is 1 by 1 at the parent's origin.
	/// </summary>
	public static SpriteRenderer Sprite(string name, Transform parent, float x = 0f, float y = 0f, float w = 1f, float h = 1f)
	{
		SpriteRenderer r = Parts.Node(name, parent, x, y).AddComponent<SpriteRenderer>();
		r.sprite = Placeholder.Sprite(name, w, h);
		return r;
	}

	/// <summary>
	/// Each call adds another collider: solid, with zero offset, unless stated otherwise.
	/// </summary>
	public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false, float x = 0f, float y = 0f)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.offset = new Vector2(x, y);
		box.isTrigger = trigger;
		return box;
	}

	// A looping world sound that LoopSoundCheck starts while its object is on screen.
	public static AudioSource Loop(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Placeholder.Clip(clip);
		source.loop = true;
		// With playOnAwake off, the source stays silent until something plays it.
		source.playOnAwake = false;
		return source;
	}
}
