/*
 * Builds an endless, upward-scrolling level from a seeded RandomNumber. The generator picks lanes,
 * platform behaviours and authored chunks. Start (and Reset for a new run) seeds the generator and
 * clones the starting scene with the fixed seed 10. It then restores the level seed and calls
 * MaximumYFromForce repeatedly on the last entry of instantiatedPlatforms. Each call appends a
 * single platform or a chunk through GenerateChunk, and raises the walls, backgrounds, light
 * streaks and parallax to the new height. Replays go through RegenerateLevel, which takes the seed
 * from the replay and repeats the same sequence of calls, so the order and number of rand draws
 * across these methods decides what a seed produces. Most spawned objects are parented by
 * AddToBlock to a stack of tall blocks in gameBlocks; UpdateBlocks and lastHitBlock keep only the
 * blocks near the current one active, and AddArt skins objects for the current art and time of
 * day.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arranges platform lanes on our terrain, and keeps track of important variables that are needed
/// to procedurally generate our terrain.
/// </summary>
public class TerrainGeneration : MonoBehaviour
{
	/// <summary>
	/// Whether this terrain generation script will be used to generate a free play level.
	/// </summary>
	public TerrainGeneration.GameMode gameMode;
	/// <summary>
	/// Whether the seed used in this level will be randomized or not.
	/// </summary>
	public bool isRandom;
	/// <summary>
	/// The initial seed that will be used in randomizing the platforms that wil appear in the game.
	/// </summary>
	public uint seed;
	/// <summary>
	/// Game or ChunkTest. In ChunkTest, MaximumYFromForce always takes the chunk at chunkToTest in
	/// ChunkContainer.Instance.levelChunks. GenerateChunk also adds a plain platform above each
	/// chunk; it becomes the last entry of instantiatedPlatforms and so the platform the next chunk
	/// starts from.
	/// </summary>
	public TerrainGeneration.GameType gameType;
	/// <summary>
	/// The chunk to test during Chunk Test mode.
	/// </summary>
	public int chunkToTest;

	/// <summary>
	/// PlayerData object, for the script to have access to information related to George.
	/// </summary>
	private PlayerData playerData;
	/// <summary>
	/// The global two dimensional light that will be used during the day.
	/// </summary>
	private GameObject levelLight;
	/// <summary>
	/// The prefab to use for to regenerate the clone of the global two dimensional light.
	/// </summary>
	[SerializeField]
	private GameObject lightPrefab;
	/// <summary>
	/// Stores the initial rotation of the global two dimensional light.
	/// </summary>
	private Quaternion initialLightRotation;
	/// <summary>
	/// An instance of our random number generator, which will be used to decide what platforms to
	/// place, based on our seed.
	/// Note: you can set the seed by calling rand.SetSeed(seed);
	/// </summary>
	private RandomNumber rand = new RandomNumber();

	/// <summary>
	/// A list of platforms that have been instantiated, to be accessed by the terrain generation
	/// script.
	/// </summary>
	public List<GameObject> instantiatedPlatforms = new List<GameObject>();
	/// <summary>
	/// The number of platforms to place ahead of the initial platform.
	/// </summary>
	public int initialPlatformCount;
	/// <summary>
	/// The number of platforms to instantiate ahead of the platform the So Far So George Jay has
	/// last jumped.
	/// </summary>
	public int platformsAhead;
	/// <summary>
	/// The right wall segments that have been placed.
	/// </summary>
	private List<GameObject> rightWall = new List<GameObject>();
	/// <summary>
	/// Left wall segments in spawn order. DrawWalls reads the last entry as the top of the left
	/// wall, so this list must hold the start scene's wall before any platform is generated.
	/// </summary>
	private List<GameObject> leftWall = new List<GameObject>();
	/// <summary>
	/// Centre background tiles in spawn order; side copies are not stored. DrawBackground reads the
	/// last entry to find where the next tile starts and which sprite to alternate to.
	/// </summary>
	private List<GameObject> backgrounds = new List<GameObject>();
	/// <summary>
	/// Light streaks in spawn order; DrawStreaks continues upward from the y of the last one.
	/// </summary>
	private List<GameObject> lightStreaks = new List<GameObject>();
	/// <summary>
	/// Parallax objects in spawn order; DrawParallaxing reads the last one's x to alternate sides
	/// and its y to step upward.
	/// </summary>
	private List<GameObject> parallaxObjects = new List<GameObject>();
	/// <summary>
	/// The lanes that platforms can be placed on.
	/// </summary>
	[HideInInspector]
	public List<PlatformLane> platformLanes = new List<PlatformLane>();
	/// <summary>
	/// Every bug spawned by DrawBugs or GenerateChunk, in spawn order. GetBugCount scans it from
	/// the end and Reset destroys its entries.
	/// </summary>
	private List<GameObject> bugs = new List<GameObject>();

	/// <summary>
	/// The index of the platform we are currently at. This will help us determine which part of the
	/// tree to instantiate new platforms from.
	/// </summary>
	public int GeorgePlatform = 0;
	/// <summary>
	/// Prefab of the platform to be instantiated when we determine that there is a platform to be
	/// placed at the current location in the world.
	/// </summary>
	public GameObject platformPrefab;
	/// <summary>
	/// Prefab of the vine to be instantiated when we determine that there is a vine to be
	/// placed at the current location in the world.
	/// </summary>
	public GameObject vinePrefab;
	/// <summary>
	/// Obstacle prefab used by GenerateChunk; its first child must carry an ObstacleProperty.
	/// </summary>
	public GameObject obstaclePrefab;
	/// <summary>
	/// Prefab to be instantiated when we render the wall ahead of the player.
	/// </summary>
	public GameObject rightWallPrefab;
	/// <summary>
	/// Prefab to be instantiated when we render the wall ahead of the player.
	/// </summary>
	public GameObject leftWallPrefab;
	/// <summary>
	/// Prefab mirrored and placed outside each new wall segment, only on wide screens in Waterfall
	/// art.
	/// </summary>
	public GameObject wallFillerPrefab;
	/// <summary>
	/// Background tile prefab; DrawBackground and the transition code replace its sprite for each
	/// tile and art.
	/// </summary>
	public GameObject backgroundPrefab;
	/// <summary>
	/// Light streak prefab. DrawStreaks also reads its sprite's half height to size the gap between
	/// streaks.
	/// </summary>
	public GameObject lightStreakPrefab;
	/// <summary>
	/// Parallax prefab. It must carry BackgroundParallax, whose minSpeed and maxSpeed bound the
	/// random speed given to each copy.
	/// </summary>
	public GameObject parallaxPrefab;
	/// <summary>
	/// Prefab of height marker for original players.
	/// </summary>
	public GameObject heightMarker;
	/// <summary>
	/// Height marker to be reused.
	/// </summary>
	private GameObject heightMarkerClone;
	/// <summary>
	/// Wall prefab whose sprite TransitionArt replaces with the outgoing art's transition wall
	/// sprite.
	/// </summary>
	public GameObject transitionWallPrefab;

	/// <summary>
	/// The art set currently used to draw the level.
	/// </summary>
	[HideInInspector]
	public LevelManager.LevelArt gameArt;
	/// <summary>
	/// Prefab of the text shown inside a level chunk.
	/// </summary>
	public GameObject chunkText;

	/// <summary>
	/// Chunks placed since the difficulty last stepped up. AssesDifficulty resets it to 0 and
	/// GenerateChunk increments it. Once it reaches maxChunksPerDifficulty, MaximumYFromForce
	/// places only single platforms until the next step.
	/// </summary>
	public int chunksDrawn;

	/// <summary>
	/// Cap on chunksDrawn within one difficulty level.
	/// </summary>
	[SerializeField]
	private int maxChunksPerDifficulty;
	/// <summary>
	/// Bug prefab to instantiate along the path of flight of the player.
	/// </summary>
	public GameObject bug;
	/// <summary>
	/// World y of the last platform that drew a bug arc in MaximumYFromForce or GenerateChunk;
	/// Reset sets it to 0.
	/// </summary>
	private float lastBugPos;
	/// <summary>
	/// Rise in world units above lastBugPos after which a bug arc is drawn without needing the
	/// random roll.
	/// </summary>
	public float minBugDist;
	/// <summary>
	/// Difficulty sets. Start only ever selects the first entry, and Reset keeps whichever set is
	/// in levelDifficulty.
	/// </summary>
	public List<LevelDifficulty> levelDifficulties;
	/// <summary>
	/// Active difficulty set. Its difficultyLevels list is indexed by (int)currentDifficulty, so it
	/// needs one entry for each Difficulty value up to Insanity.
	/// </summary>
	[HideInInspector]
	public LevelDifficulty levelDifficulty;
	/// <summary>
	/// Settings of the current difficulty level. Its maxLevelHeight is compared with heights in
	/// score units (world y * heightPerWorldUnit / 30), not with world y.
	/// </summary>
	[HideInInspector]
	public DifficultyInfo difficultyInfo;
	/// <summary>
	/// Current step within levelDifficulty. AssesDifficulty raises it one step at a time and Reset
	/// sets it back to Easy.
	/// </summary>
	public LevelDifficulty.Difficulty currentDifficulty;
	/// <summary>
	/// Last value returned by AssesDifficulty. It is the lerp factor for slide, move and flip
	/// speeds and scales the random behaviour budget of single platforms.
	/// </summary>
	[HideInInspector]
	public float difficultyScale;
	/// <summary>
	/// Power-up prefab; it must carry a LevelPowerUpTrigger.
	/// </summary>
	public GameObject powerUpPrefab;
	/// <summary>
	/// World y of the last platform that MaximumYFromForce gave a power-up; Reset sets it to 0.
	/// </summary>
	private float lastPowerUpPos;
	/// <summary>
	/// Rise above lastPowerUpPos after which MaximumYFromForce no longer needs its random roll to
	/// place a power-up.
	/// </summary>
	public float minPowerUpDist;
	/// <summary>
	/// Half the height of one block in world units. Start overwrites any inspector value with 8.3,
	/// so each block is 16.6 units tall.
	/// </summary>
	public float cameraYSize;
	/// <summary>
	/// Distance of the wall columns from x = 0: two thirds of cameraYSize, about 5.533 after Start.
	/// </summary>
	private float cameraXSize;
	/// <summary>
	/// Camera y at Start; every InitializeBlocks call creates block 0 at this height.
	/// </summary>
	private float initialCamY;
	/// <summary>
	/// Top edge of block 0. AddToBlock puts anything at or below it into block 0 without computing
	/// an index.
	/// </summary>
	private float minBlockHeight;
	/// <summary>
	/// Block prefab. It must carry a Block component, whose blockIndex AddToBlock sets on every
	/// block after the first.
	/// </summary>
	public GameObject block;
	/// <summary>
	/// Blocks ordered bottom to top, each 2 * cameraYSize tall. Index i parents the objects whose y
	/// falls in that band.
	/// </summary>
	public List<GameObject> gameBlocks;
	/// <summary>
	/// Scene object named GameBlocks that every block is parented to; found once and then cached.
	/// </summary>
	private Transform gameBlocksParent;
	/// <summary>
	/// Added to a world y so that the bottom of block 0 maps to 0 in AddToBlock. InitializeBlocks
	/// sets it to cameraYSize minus the camera y.
	/// </summary>
	private float camYOffset;
	/// <summary>
	/// Block treated as current. AddToBlock leaves active only objects within one block of it and
	/// creates blocks further up inactive. Reset sets it back to 0.
	/// </summary>
	public int lastHitBlock;
	/// <summary>
	/// Start time of the replay, read by RegenerateLevel; 0 in free play.
	/// </summary>
	[HideInInspector]
	public float replayTime;
	/// <summary>
	/// Set when the friend chunk is chosen, or copied from a replay. While true, the friend chunk
	/// stays eligible even if the save data already marks the friend as rescued.
	/// </summary>
	[HideInInspector]
	public bool friendSaved;
	/// <summary>
	/// Time.timeSinceLevelLoad at the last Reset.
	/// </summary>
	[HideInInspector]
	public float lastGameResetTime;
	/// <summary>
	/// Weight for drawing a single platform in MaximumYFromForce. With chunkProbability at 1, the
	/// default split is 5 to 1.
	/// </summary>
	public int platformProbability = 5;
	/// <summary>
	/// Weight for drawing a chunk instead of a single platform.
	/// </summary>
	public int chunkProbability = 1;
	/// <summary>
	/// Start scene prefabs indexed by (int)gameArt; InitializeScene clones every child of the
	/// selected one.
	/// </summary>
	public List<GameObject> levelStartPrefabs;
	/// <summary>
	/// Behaviour names handed to LevelPowerUpTrigger.targetBehavior on placed power-ups. A
	/// "SuperBounce" entry is only placed on platforms without bounce, move or flip behaviours.
	/// </summary>
	[HideInInspector]
	public List<string> permPowerUps = new List<string>();
	/// <summary>
	/// True for Mystery levels; the art then switches between three arts at each transitionHeight.
	/// </summary>
	[HideInInspector]
	public bool performTransition;
	/// <summary>
	/// True from the moment TransitionArt runs until a platform is placed above the new
	/// transitionHeight. While it is true, chunks are never started and the normal wall and
	/// background drawing is skipped.
	/// </summary>
	private bool transitionReady;
	/// <summary>
	/// World y where the next art transition starts; after each switch it moves up by
	/// transitionOffset.
	/// </summary>
	[HideInInspector]
	public float transitionHeight;
	/// <summary>
	/// Bounds of the random gap between transitions; minTransitionDist is also the first
	/// transitionHeight.
	/// </summary>
	public int minTransitionDist = 100;
	public int maxTransitionDist = 150;
	/// <summary>
	/// Gap drawn by TransitionArt and added to transitionHeight once the new art is in place.
	/// </summary>
	private int transitionOffset;
	/// <summary>
	/// Tint for Thicket light streaks. DrawStreaks overwrites its alpha with each streak's own
	/// alpha before applying it.
	/// </summary>
	private Color thicketStreakColor = new Color(0.53f, 0.48f, 255f/255f);
	/// <summary>
	/// Art that TransitionArt chose for after the transition; it always differs from gameArt at the
	/// time it is chosen.
	/// </summary>
	LevelManager.LevelArt newArt;
	/// <summary>
	/// Each of these three flags lets only one chunk of its type be drawn per run. GenerateChunk
	/// sets them and Reset clears them.
	/// </summary>
	private bool friendChunkSpawned;
	private bool powerUpChunkSpawned;
	private bool obstacleChunkSpawned;
	/// <summary>
	/// Texts and arrows placed by GenerateChunk, which OnGeorgeDeath destroys.
	/// </summary>
	private List<GameObject> chunkTexts = new List<GameObject>();
	/// <summary>
	/// Power-up recorded during chunk selection or copied from a replay. A power-up chunk carrying
	/// this power-up stays eligible even once it is unlocked.
	/// </summary>
	[HideInInspector]
	public LevelPowerUpTrigger.PowerUps powerUpChunkDrawn;
	/// <summary>
	/// Difficulty recorded when an obstacle chunk became a candidate, or copied from a replay.
	/// Obstacle chunks at this difficulty stay eligible whatever the saved obstacleDifficulty is.
	/// </summary>
	[HideInInspector]
	public LevelDifficulty.Difficulty obsChunkDrawn;
	[HideInInspector]
	public Transform platTransform;
	/// <summary>
	/// Friend prefabs in the order GenerateChunk's switch indexes them, friends[0] to friends[3]
	/// for its four Buddy cases. Each needs an Animator on its first child.
	/// </summary>
	public List<GameObject> friends;
	/// <summary>
	/// Animator controllers handed to every friend platform that GenerateChunk places.
	/// </summary>
	public AnimatorOverrideController georgeVictoryAnim;
	public AnimatorOverrideController georgeNormalAnim;
	/// <summary>
	/// True when the screen is relatively wider than 9:16 portrait. Extra background copies,
	/// Waterfall wall fillers and a stretched height marker are then added.
	/// </summary>
	private bool wideScreen;

	/// <summary>
	/// Mode the scene is in. Game means the scene is a full playthrough, while ChunkTest means
	/// level is filled with only one type of chunk from one level.
	/// </summary>
	public enum GameType
	{
		Game,
		ChunkTest
	}

	/// <summary>
	/// Gamemode to define a Free Play or Replay scene.
	/// </summary>
	public enum GameMode
	{
		FreePlay,
		Replay
	}

	/// <summary>
	/// Static reference to this script in our current scene.
	/// </summary>
	private static TerrainGeneration instance = null;

	/// <summary>
	/// Property to access our singleton TerrainGeneration instance.
	/// </summary>
	/// <value>Singleton TerrainGeneration object</value>
	public static TerrainGeneration Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Checks if this script is already attached to a game object, so there would not be
	/// multiple versions of this component.
	/// </summary>
	private void Awake()
	{
		// Check if another instance of TerrainGeneration exists, and destroy this one if
		// it does already exist.
		if (instance != null && instance != this)
		{
			// Destroys the whole duplicate game object, not just this component.
			Destroy(gameObject);
			return;
		}

		// The first instance to wake wins; Instance is null until an Awake has run.
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		// Fixed here, so block height and wall spacing do not depend on inspector values.
		cameraYSize = 8.3f;
		// 8.3 * 2 / 3 ≈ 5.533. This is the wall x used by DrawWalls and matched by the transition
		// walls in TransitionArt.
		cameraXSize = cameraYSize * (2f/3f);
		// Example: a 1536 by 2048 portrait screen gives 2048 / 1536 ≈ 1.33, below 16 / 9 ≈ 1.78,
		// so wideScreen is true. A 1080 by 1920 screen gives 16 / 9 itself and stays false.
		if (((float)Screen.height / (float)Screen.width) < (16f/9f))
		{
			wideScreen = true;
		}
		initialCamY = Camera.main.transform.position.y;
		// Block 0 is centred on the camera, so this is its top edge.
		minBlockHeight = Camera.main.transform.position.y + cameraYSize;
		// The first transition height is always minTransitionDist; TransitionArt randomizes the
		// later ones.
		transitionHeight = minTransitionDist;
		WaterfallBubbleGenerator.Instance.transitionHeight = transitionHeight;
		// The bubble generator receives transitionHeight before its Init runs.
		WaterfallBubbleGenerator.Instance.Init();

		// playerData supplies gravityScale and totalMass for every jump calculation, so it must be
		// set before any generation.
		playerData = GameManager.Instance._playerState.gameObject.GetComponent<PlayerData>();

		levelDifficulty = levelDifficulties[0];
		difficultyInfo = levelDifficulty.difficultyLevels[0];

		// Four lanes symmetric about x = 0 and 2.42 apart, each with weight 1, so weighted lane
		// picks are uniform. Lane indices 0 to 3 run left to right, and many checks compare x
		// exactly against these values.
		platformLanes.Add(new PlatformLane(-3.63f, 1));
		platformLanes.Add(new PlatformLane(-1.21f, 1));
		platformLanes.Add(new PlatformLane(1.21f, 1));
		platformLanes.Add(new PlatformLane(3.63f, 1));

		if (gameMode == GameMode.FreePlay)
		{

			// Blocks must exist before anything calls AddToBlock.
			InitializeBlocks(initialCamY);

			if (this.isRandom)
			{
				// Casting the tick count to uint keeps only its low 32 bits.
				this.seed = (uint)System.DateTime.Now.Ticks;
			}
			rand.SetSeed(seed);

			// Mystery takes the starting art from the seeded generator, so a replay with the same
			// seed starts in the same art. RandomInt(0, 2) covers the first three LevelArt values.
			if (LevelManager.Instance.currentArt == LevelManager.LevelArt.Mystery)
			{
				performTransition = true;
				gameArt = (LevelManager.LevelArt)rand.RandomInt(0, 2);
			}
			else
			{
				gameArt = LevelManager.Instance.currentArt;
			}

			if (gameArt == LevelManager.LevelArt.Waterfall)
			{
				WaterfallBubbleGenerator.Instance.InitializeWaterfall(1f, 3f, 5);
				WaterfallBubbleGenerator.Instance.Move();
			}

			// The start scene is built under the fixed seed 10, so any random choices made while
			// building it come out the same in every run; AddArt, for example, picks platform
			// sprites through rand. Reseeding afterwards keeps the level's own sequence apart from
			// the draws the start scene used.
			rand.SetSeed(10);
			this.InitializeScene();

			rand.SetSeed(seed);
			levelLight = GameObject.Find("LevelLight");
			// In daytime the scene light stays and its rotation is remembered, so Reset can
			// recreate it. At night the light is destroyed.
			if (GameManager.Instance.timeMode == GameManager.TimeMode.Day)
			{
				initialLightRotation = levelLight.transform.rotation;

				// The saved best height is in score units and is turned back into world y with /
				// heightPerWorldUnit * 30. No marker is placed on a first play of this art at this
				// time of day.
				if (!GameManager.saveData.FirstPlayDay[(int)LevelManager.Instance.currentArt])
				{
					heightMarkerClone = Instantiate(heightMarker,
					new Vector3(0,
						GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].dHeight /
						GameManager.Instance.heightPerWorldUnit * 30f, 0),
						Quaternion.identity);
					AddToBlock(heightMarkerClone.transform);
				}
			}
			else
			{
				Destroy(levelLight);
				levelLight = null;
				initialLightRotation = Quaternion.identity;

				if (!GameManager.saveData.FirstPlayNight[(int)LevelManager.Instance.currentArt])
				{
					heightMarkerClone = Instantiate(heightMarker,
					new Vector3(0,
						GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].nHeight /
						GameManager.Instance.heightPerWorldUnit * 30f, 0),
						Quaternion.identity);
					AddToBlock(heightMarkerClone.transform);
				}
			}

			// Stretches the marker horizontally by the screen aspect over 9:16; for 1536 by 2048
			// that is 0.75 / 0.5625 ≈ 1.33 times.
			if (heightMarkerClone != null && wideScreen)
				heightMarkerClone.transform.localScale = new Vector3(heightMarkerClone.transform.localScale.x *
					((float)Screen.width / (float)Screen.height) / (9f/16f), heightMarkerClone.transform.localScale.y,
					heightMarkerClone.transform.localScale.z);

			// Height of chunk 0's last platform above its first. 2 * cameraYSize *
			// normalizedStart.y gives world units, and multiplying by heightPerWorldUnit / 30
			// gives score units.
			float heightDiff =
			2 * cameraYSize * ChunkContainer.Instance.
				levelChunks [0].platforms [ChunkContainer.Instance.levelChunks [0].platforms.Count - 1].normalizedStart.y * (GameManager.Instance.heightPerWorldUnit / 30f);
			// Chunk 0 replaces the random opening when the first art has never been played at this
			// time of day, or its saved best there is below that chunk's height. Only index 0 of
			// the save arrays is checked, whatever the current art.
			if ((GameManager.Instance.timeMode == GameManager.TimeMode.Day && (GameManager.saveData.FirstPlayDay[0] || GameManager.saveData.LevelData[0].dHeight < heightDiff)) || (GameManager.Instance.timeMode == GameManager.TimeMode.Night && (GameManager.saveData.FirstPlayNight[0] || GameManager.saveData.LevelData[0].nHeight < heightDiff)))
			{
				// The SuperBounce bounce height is multiplied down while this opening chunk is
				// used.
				GameManager.Instance._playerState.gameObject.GetComponent<SuperBounce>().bounceHeight *=
					0.01f;

				Chunk tutIntroChunk = ChunkContainer.Instance.levelChunks [0];
				// Attached to instantiatedPlatforms[0], the start scene's TerrainPlatform, which
				// InitializeScene must have added.
				GenerateChunk(instantiatedPlatforms[0], tutIntroChunk);
			}
			else
			{
				// Fills the opening run plus the look-ahead. Each call extends from whatever was
				// placed last, which may be several chunk platforms.
				for (int i = 0; i < initialPlatformCount + platformsAhead; i++)
				{
					this.MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
				}
			}
		}
		else
		{
			// Replay scenes take their art from the replay; RegenerateLevel then rebuilds the
			// level from the replay's seed.
			if (GameManager.Instance.ShamReplay)
			{
				LevelManager.Instance.currentArt = ReplayManager.Instance.WebReplay.Level;
			}
			else
			{
				// Enum.Parse throws if the stored level name matches no LevelArt value.
				LevelManager.Instance.currentArt =
				(LevelManager.LevelArt)
				System.Enum.Parse(typeof(LevelManager.LevelArt), ReplayManager.Instance.CurrentReplay.Level);
			}

			RegenerateLevel();
		}
	}

	public void InitializeBlocks(float camPos)
	{
		if (gameBlocksParent == null)
		{
			gameBlocksParent = GameObject.Find("GameBlocks").transform;
		}

		// Block 0 sits at the given camera height, and AddToBlock treats camPos - cameraYSize as
		// its bottom edge.
		GameObject b = Instantiate(block, new Vector3(0, camPos, 0), Quaternion.identity);
		b.name = "Block0";
		gameBlocks.Add(b);
		b.transform.parent = gameBlocksParent;

		// Example: camPos 0 and cameraYSize 8.3 give an offset of 8.3, so an object at y 20 maps
		// to (20 + 8.3) / 16.6 ≈ 1.7, which is block 1.
		camYOffset = cameraYSize - camPos;

		// The up check starts watching for block 1 one block height above block 0. The down check
		// starts at index -1, one block height below.
		Camera.main.transform.FindChild("CameraUp").GetComponent<CameraUpCheck>().blockIndex = 1;
		Camera.main.transform.FindChild("CameraUp").GetComponent<CameraUpCheck>().blockAbovePos =
		b.transform.position.y + 2 * cameraYSize;

		Camera.main.transform.FindChild("CameraDown").GetComponent<CameraDownCheck>().blockIndex = -1;
		Camera.main.transform.FindChild("CameraDown").GetComponent<CameraDownCheck>().blockBelowPos =
		b.transform.position.y - 2 * cameraYSize;
	}

	public void InitializeScene()
	{
		// Every child of this art's start prefab is cloned at the child's own stored position and
		// rotation.
		for (int i = 0; i < levelStartPrefabs[(int)gameArt].transform.childCount; i++)
		{
			GameObject startSceneObject =
			Instantiate(levelStartPrefabs[(int)gameArt].transform.GetChild(i).gameObject,
				levelStartPrefabs[(int)gameArt].transform.GetChild(i).transform.position,
				levelStartPrefabs[(int)gameArt].transform.GetChild(i).transform.rotation);

			// Unity appends "(Clone)" to instantiated names, so each case is a prefab child's name
			// plus that suffix. Children with other names are still blocked and given art, but are
			// not tracked in any list.
			switch (startSceneObject.name)
			{
			case "TerrainLeftWall(Clone)":
				leftWall.Add(startSceneObject);
				if(gameArt == LevelManager.LevelArt.Thicket)
				{
					// Thicket walls kill on contact at any speed.
					startSceneObject.GetComponent<Death_Trigger>().deathVelocityThreshold = 0f;
				}
				break;
			case "TerrainRightWall(Clone)":
				rightWall.Add(startSceneObject);
				if(gameArt == LevelManager.LevelArt.Thicket)
				{
					startSceneObject.GetComponent<Death_Trigger>().deathVelocityThreshold = 0f;
				}
				break;
			case "TerrainBackground(Clone)":
				backgrounds.Add(startSceneObject);
				break;
			case "ParallaxObject(Clone)":
				parallaxObjects.Add(startSceneObject);
				break;
			case "Lightstreak(Clone)":
				lightStreaks.Add(startSceneObject);
				break;
			case "TerrainPlatform(Clone)":
				instantiatedPlatforms.Add(startSceneObject);
				break;
			}
			AddToBlock(startSceneObject.transform);
			AddArt(startSceneObject);
		}
	}

	/// <summary>
	/// Assesses the difficulty of the level chunk to be placed based on the height of the Platform
	/// George Jay has last jumped to/from.
	/// </summary>
	/// <returns>A floating point value between 0f and 1f inclusive.</returns>
	/// <param name="yPosition">The position in world space the last platform was placed at.</param>
	public float AssesDifficulty(float yPosition)
	{
		// Heights are compared in score units. The difficulty rises at most one step per call, so
		// a platform far above several thresholds raises currentDifficulty only once. Stepping up
		// also restarts the chunk count for the new level.
		if (yPosition * GameManager.Instance.heightPerWorldUnit / 30f
		> difficultyInfo.maxLevelHeight && currentDifficulty < LevelDifficulty.Difficulty.Insanity)
		{
			chunksDrawn = 0;
			currentDifficulty++;
			// Requires difficultyLevels to be ordered like the Difficulty enum.
			difficultyInfo = levelDifficulty.difficultyLevels[(int) currentDifficulty];
		}
		// The curve is sampled at height / maxLevelHeight of the current level. For example, with
		// maxLevelHeight 500, a platform at score height 250 samples the curve at 0.5.
		return difficultyInfo.difficultyCurve.Evaluate(yPosition * GameManager.Instance.heightPerWorldUnit /
		(30f * difficultyInfo.maxLevelHeight));
	}

	public void AddToBlock(Transform worldObject)
	{
		int blockIndex = 0;
		// Anything at or below block 0's top, including negative heights, goes into block 0.
		if (worldObject.position.y > minBlockHeight)
		{
			float dif = 0;
			// Free play measures from block 0's bottom through camYOffset; replays measure from
			// block 0's position minus cameraYSize. Both give floor(distance above block 0's
			// bottom / 16.6), and they agree while block 0 sits at initialCamY.
			if (gameMode == GameMode.FreePlay)
			{
				dif = worldObject.position.y + camYOffset;
				blockIndex = Mathf.FloorToInt((dif) / (2 * cameraYSize));
			}
			else
			{
				float camPos = gameBlocks[0].transform.position.y - cameraYSize;
				dif = worldObject.position.y - camPos;
				blockIndex = Mathf.FloorToInt(dif / (2 * cameraYSize));
			}
		}
		else
		{
			blockIndex = 0;
		}
		
		// Blocks are created as needed up to the required index, each one block height above the
		// previous one and numbered by its list position.
		while(blockIndex >= gameBlocks.Count)
		{
			GameObject b = Instantiate(block, new Vector3(0,
				gameBlocks[gameBlocks.Count - 1].transform.position.y + 2 * cameraYSize,  0), Quaternion.identity);
			b.name = "Block" + gameBlocks.Count;
			b.GetComponent<Block>().blockIndex = gameBlocks.Count;

			b.transform.parent = gameBlocksParent;
			gameBlocks.Add(b);
			// After the add, Count - 1 is the new block's index, so this tests index >
			// lastHitBlock + 1 and creates such blocks inactive.
			if (gameBlocks.Count > lastHitBlock + 2)
			{
				b.SetActive(false);
			}
		}

		// The object always joins its block. If that block is outside the window lastHitBlock ± 1,
		// the object itself is also deactivated, and ActivateBlock turns it back on later.
		worldObject.parent = gameBlocks[blockIndex].transform;
		if (blockIndex > lastHitBlock + 1 || blockIndex < lastHitBlock - 1)
		{
			worldObject.gameObject.SetActive(false);
		}
		return;
	}

	/// <summary>
	/// For "Up" this turns on block blockIndex + 1 and turns off blockIndex - 2; for "Down" it
	/// turns on blockIndex - 1 and turns off blockIndex + 2. Any other string does nothing.
	/// Example: "Up" at block 3 activates block 4 and deactivates block 1, leaving blocks 2 to 4
	/// live.
	/// </summary>
	public void UpdateBlocks(int blockIndex, string colliderType)
	{
		if (colliderType == "Up")
		{
			// The block's own flag is set first and then each direct child, because AddToBlock may
			// have deactivated children one by one.
			if (!gameBlocks[blockIndex + 1].activeInHierarchy)
			{
				gameBlocks[blockIndex + 1].SetActive(true);
				ActivateBlock(gameBlocks[blockIndex + 1].transform, 0);
			}

			// Blocks 0 and 1 have nothing two below them to turn off.
			if (blockIndex > 1)
			{
				gameBlocks[blockIndex - 2].SetActive(false);
				DeactivateBlock(gameBlocks[blockIndex - 2].transform, 0);
			}
		}
		else if (colliderType == "Down")
		{
			if ((blockIndex - 1) >= 0 && !gameBlocks[blockIndex - 1].activeInHierarchy)
			{
				gameBlocks[blockIndex - 1].SetActive(true);	
				ActivateBlock(gameBlocks[blockIndex - 1].transform, 1);
			}

			// Expects block blockIndex + 2 to exist already.
			gameBlocks[blockIndex + 2].SetActive(false);
			DeactivateBlock(gameBlocks[blockIndex + 2].transform, 1);
		}
	}

	public Transform ReadyShepLaunch(float launchHeight)
	{
		// Converts launchHeight from score units to world y.
		float cameraZoneTopY = launchHeight * 30f /
		GameManager.Instance.heightPerWorldUnit;

		// Generates until the last platform reaches that height.
		while (instantiatedPlatforms[instantiatedPlatforms.Count - 1].transform.position.y < cameraZoneTopY)
		{
			this.MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
		}

		// Then keeps generating until the last platform is a plain platform with flip and move
		// off. Vines are tested by tag first, so their children are never asked for platform
		// components.
		while (instantiatedPlatforms[instantiatedPlatforms.Count - 1].CompareTag("Vine") ||
			instantiatedPlatforms[instantiatedPlatforms.Count - 1].transform.GetChild(0).
			GetComponent<Flip_Platform_Property>().enabled || instantiatedPlatforms[instantiatedPlatforms.Count - 1].
			transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
		{
			this.MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
		}

		// Captured before the look-ahead loop, so the returned transform is the landing platform,
		// not the top of the pile.
		Transform platformTransform = instantiatedPlatforms[instantiatedPlatforms.Count - 1].transform;
		int platformCount = instantiatedPlatforms.Count - 1;
		// Places platformsAhead more platforms above the landing platform before returning.
		while (((instantiatedPlatforms.Count - 1) - platformCount) < platformsAhead)
		{
			this.MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
		}

		return platformTransform;
	}

	public Transform ReadyApeSave(float zoneHeight)
	{
		// Scans upward from GeorgePlatform for the first platform at or above zoneHeight (compared
		// directly with world y) that is not a vine and has flip and move off. It generates
		// nothing, so such a platform must already exist in the list.
		int platformIndex = GeorgePlatform;
		while (instantiatedPlatforms[platformIndex].transform.position.y < zoneHeight || instantiatedPlatforms[platformIndex]
			.CompareTag("Vine") || instantiatedPlatforms[platformIndex].transform.GetChild(0)
				.GetComponent<Flip_Platform_Property>().enabled || instantiatedPlatforms[platformIndex].transform.GetChild(0).
				GetComponent<Moving_Platform_Property>().enabled)
		{
			platformIndex++;
		}

		return instantiatedPlatforms[platformIndex].transform;
	}

	/// <summary>
	/// Regenerates the level from a replay.
	/// </summary>
	public void RegenerateLevel()
	{
		// Blocks must exist before the height marker and start scene are added.
		InitializeBlocks(initialCamY);

		replayTime = 0;

		Replay r = null;
		ReplayManager.ShamReplayContainer s = null;

		// Web replays (ShamReplay) and stored replays carry the same data under different names.
		// Only the stored replay also restores the infected zone state.
		if (GameManager.Instance.ShamReplay)
		{
			s = ReplayManager.Instance.WebReplay;
			GameManager.Instance.timeMode = s.Time;
			replayTime = s.GlobalTime;
			friendSaved = s.FriendSaved;
			powerUpChunkDrawn = s.PowerUpChunkDrawn;
			obsChunkDrawn = s.ObsChunkDrawn;
		}
		else
		{
			r = ReplayManager.Instance.CurrentReplay;
			GameManager.Instance.timeMode = (GameManager.TimeMode)System.Enum.
				Parse(typeof(GameManager.TimeMode), r.TimeOfDay);
			replayTime = r._georgeReplayData.airTime;
			friendSaved = r.FriendSaved;
			powerUpChunkDrawn = r.PowerUpChunkDrawn;
			obsChunkDrawn = r.ObsChunkDrawn;
			InfectedZone.Instance.gameObject.transform.position = new Vector3 (r._georgeReplayData.infectedX,
    			r._georgeReplayData.infectedY, 0f);
    		InfectedZone.Instance.isGeorgeInfected = r._georgeReplayData.isGeorgeInfected;
			InfectedZone.Instance.infectedTimer = r._georgeReplayData.infectedTime;
		}

		int platformsFromJumpedPlatform = 0;
		// Bottom edge of block 0 in world y, the origin for the block-index calculations below.
		float camPos = gameBlocks[0].transform.position.y - cameraYSize;
		if (GameManager.Instance.ShamReplay)
		{
			// The recorded seed reproduces free play's order of draws: the art for Mystery first,
			// then the start scene under seed 10, then the level.
			seed = s.Seed;
			rand.SetSeed(seed);

			if (s.Level == LevelManager.LevelArt.Mystery)
			{
				performTransition = true;
				gameArt = (LevelManager.LevelArt)rand.RandomInt(0, 2);
			}
			else
			{
				gameArt = s.Level;
			}

			// The marker uses LevelManager.Instance.currentArt, which Start set from the replay
			// before calling this.
			levelLight = GameObject.Find("LevelLight");
			if (GameManager.Instance.timeMode == GameManager.TimeMode.Day)
			{
				initialLightRotation = levelLight.transform.rotation;

				if (!GameManager.saveData.FirstPlayDay[(int)LevelManager.Instance.currentArt])
				{
					heightMarkerClone = Instantiate(heightMarker,
					new Vector3(0,
						GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].dHeight /
						GameManager.Instance.heightPerWorldUnit * 30f, 0),
						Quaternion.identity);
					AddToBlock(heightMarkerClone.transform);
				}
			}
			else
			{
				Destroy(levelLight);
				levelLight = null;
				initialLightRotation = Quaternion.identity;

				if (!GameManager.saveData.FirstPlayNight[(int)LevelManager.Instance.currentArt])
				{
					heightMarkerClone = Instantiate(heightMarker,
					new Vector3(0,
						GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].nHeight /
						GameManager.Instance.heightPerWorldUnit * 30f, 0),
						Quaternion.identity);
					AddToBlock(heightMarkerClone.transform);
				}
			}

			rand.SetSeed(10);
			this.InitializeScene();
			rand.SetSeed(seed);
			// Block index of the replay's start position. For example, a start 40 units above
			// block 0's bottom gives floor(40 / 16.6) = 2.
			float diff = s.Position.y - camPos;
			platformsFromJumpedPlatform = Mathf.FloorToInt(diff / (2 * cameraYSize));
			// Top of the block above that one. With block 0 at 0 and index 2, camYPos = 2 * 16.6 +
			// 3 * 8.3 = 58.1, the top of block 3.
			float camYPos = gameBlocks[0].transform.position.y + platformsFromJumpedPlatform * 2 *
				cameraYSize + 3 * cameraYSize;
			// Same opening as free play, so the recorded seed lays out the same platforms.
			for (int i = 0; i < initialPlatformCount + platformsAhead; i++)
			{
				this.MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
			}

			// A web replay only records whether power-ups were on, and restores just the bug
			// bonus.
			if (s.IfPowers)
			{
				permPowerUps.Add("BugBonus");
			}
			else
			{
				permPowerUps.Clear();
			}

			// Generation continues past camYPos, so the blocks around the replay start hold their
			// content before they are switched on below.
			do
			{
				this.MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
			} while (instantiatedPlatforms[instantiatedPlatforms.Count - 1].transform.position.y < camYPos);
		}
		else
		{
			seed = r.Seed;
			// The stored replay's seed; the steps that follow mirror the web replay branch.
			rand.SetSeed(r.Seed);

			if ((LevelManager.LevelArt)System.Enum.Parse(typeof(LevelManager.LevelArt), r.Level) == LevelManager.LevelArt.Mystery)
			{
				performTransition = true;
				gameArt = (LevelManager.LevelArt)rand.RandomInt(0, 2);
			}
			else
			{
				gameArt = (LevelManager.LevelArt)System.Enum.Parse(typeof(LevelManager.LevelArt), r.Level);
			}

			levelLight = GameObject.Find("LevelLight");
			if (GameManager.Instance.timeMode == GameManager.TimeMode.Day)
			{
				initialLightRotation = levelLight.transform.rotation;

				if (!GameManager.saveData.FirstPlayDay[(int)LevelManager.Instance.currentArt])
				{
					heightMarkerClone = Instantiate(heightMarker,
					new Vector3(0,
						GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].dHeight /
						GameManager.Instance.heightPerWorldUnit * 30f, 0),
						Quaternion.identity);
					AddToBlock(heightMarkerClone.transform);
				}
			}
			else
			{
				Destroy(levelLight);
				levelLight = null;
				initialLightRotation = Quaternion.identity;

				if (!GameManager.saveData.FirstPlayNight[(int)LevelManager.Instance.currentArt])
				{
					heightMarkerClone = Instantiate(heightMarker,
					new Vector3(0,
						GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].nHeight /
						GameManager.Instance.heightPerWorldUnit * 30f, 0),
						Quaternion.identity);
					AddToBlock(heightMarkerClone.transform);
				}
			}

			rand.SetSeed(10);
			this.InitializeScene();
			rand.SetSeed(seed);

			// The stored replay starts from the first entry of its recorded heights.
			float diff = r.YList [0] - camPos;
			platformsFromJumpedPlatform = Mathf.FloorToInt(diff / (2 * cameraYSize));
			float camYPos = gameBlocks[0].transform.position.y + platformsFromJumpedPlatform * 2 *
				cameraYSize + 3 * cameraYSize;
			for (int i = 0; i < initialPlatformCount + platformsAhead; i++)
			{
				this.MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
			}

			// Permanent power-ups come from the replay, so platforms generated later place the
			// same ones.
			permPowerUps = r.PermPowerUps;

			do
			{
				this.MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
			} while (instantiatedPlatforms[instantiatedPlatforms.Count - 1].transform.position.y < camYPos);
		}
		// Block index of the replay's recorded position, used to move the camera checks and the
		// active window there.
		int blockDiff = 0;
		float blockDif = 0f;
		if (GameManager.Instance.ShamReplay)
		{
			blockDif = s.Position.y - camPos;
			blockDiff = Mathf.FloorToInt(blockDif / (2 * cameraYSize));
		}
		else
		{
			blockDif = r._georgeReplayData.posy - camPos;
			blockDiff = Mathf.FloorToInt(blockDif / (2 * cameraYSize));
		}

		// Each check's threshold moves up by blockDiff block heights and its index by blockDiff,
		// keeping the one-block spacing that InitializeBlocks set.
		Camera.main.transform.FindChild("CameraUp").GetComponent<CameraUpCheck>().blockAbovePos
			+= blockDiff * 2 * cameraYSize;
		Camera.main.transform.FindChild("CameraUp").GetComponent<CameraUpCheck>().blockIndex
			= blockDiff + 1;

		Camera.main.transform.FindChild("CameraDown").GetComponent<CameraDownCheck>().blockBelowPos
			+= blockDiff * 2 * cameraYSize;
		Camera.main.transform.FindChild("CameraDown").GetComponent<CameraDownCheck>().blockIndex
			= blockDiff - 1;

		// Both camera checks are left disabled when this method returns.
		Camera.main.transform.FindChild("CameraUp").GetComponent<CameraUpCheck>().enabled = false;
		Camera.main.transform.FindChild("CameraDown").GetComponent<CameraDownCheck>().enabled = false;

		// Blocks 0 and 1, which generation left active, are switched off together with their
		// direct children. This requires at least two blocks.
		for (int i = 0; i < 2; i++)
		{
			gameBlocks[i].SetActive(false);
			Transform[] allChildren = gameBlocks[i].GetComponentsInChildren<Transform>(true);
			List<Transform> actualChildren = new List<Transform>();

			foreach (Transform child in allChildren)
			{
				if (child.parent == gameBlocks[i].transform)
				{
					actualChildren.Add(child);
				}
			}

			for (int j = 0; j < actualChildren.Count; j++)
			{
				actualChildren[j].gameObject.SetActive(false);
			}
		}
		// Then blocks blockDiff - 1 to blockDiff + 1 are switched on, skipping a negative index;
		// for blockDiff 0 that re-enables blocks 0 and 1.
		for (int i = 0; i < 3; i++)
		{
			if (blockDiff - 1 + i >= 0)
			{
				gameBlocks[blockDiff - 1 + i].SetActive(true);
				Transform[] allChildren = gameBlocks[blockDiff - 1 + i].GetComponentsInChildren<Transform>(true);
				List<Transform> actualChildren = new List<Transform>();

				foreach (Transform child in allChildren)
				{
					if (child.parent == gameBlocks[blockDiff - 1 + i].transform)
					{
						actualChildren.Add(child);
					}
				}

				for (int j = 0; j < actualChildren.Count; j++)
				{
					actualChildren[j].gameObject.SetActive(true);
				}
			}
		}

		// The player's replay starts only after the level and active window are in place.
		if (GameManager.Instance.ShamReplay)
		{
			GameManager.Instance.InitWebGeorgeReplay();
		}
		else
		{
			GameManager.Instance.InitGeorgeReplay();
		}
	}

	private void ActivateBlock(Transform block, int start)
	{
		// GetComponentsInChildren with true also returns inactive objects, the block itself and
		// deeper descendants. The loop keeps only direct children, the level AddToBlock works at.
		Transform[] allChildren = block.GetComponentsInChildren<Transform>(true);
		List<Transform> actualChildren = new List<Transform>();

		for (int i = 0; i < allChildren.Length; i++)
		{
			if (allChildren[i].parent == block)
			{
				actualChildren.Add(allChildren[i]);
			}
		}

		int j = 0;
		// start only sets the order: 0 walks the children forward, any other value backward.
		// UpdateBlocks passes 0 when moving up and 1 when moving down.
		if (start == 0)
		{
			for (; j < actualChildren.Count; j++)
			{
				actualChildren[j].gameObject.SetActive(true);
			}
		}
		else
		{
			j = actualChildren.Count - 1;
			for (; j >= 0; j--)
			{
				actualChildren[j].gameObject.SetActive(true);
			}
		}
	}

	private void DeactivateBlock(Transform block, int start)
	{
		// Same child filter as ActivateBlock, switching the children off instead.
		Transform[] allChildren = block.GetComponentsInChildren<Transform>(true);
		List<Transform> actualChildren = new List<Transform>();

		for (int i = 0; i < allChildren.Length; i++)
		{
			if (allChildren[i].parent == block)
			{
				actualChildren.Add(allChildren[i]);
			}
		}

		int j = 0;

		if (start == 0)
		{
			for (; j < actualChildren.Count; j++)
			{
				actualChildren[j].gameObject.SetActive(false);
			}
		}
		else
		{
			j = actualChildren.Count - 1;
			for (; j >= 0; j--)
			{
				actualChildren[j].gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Function that gets the number of bugs placed below the player.
	/// </summary>
	/// <returns>The bug count.</returns>
	public int GetBugCount()
	{
		// Walks back from the newest bug while bugs are above the player and returns how many are
		// left. For example, bugs at heights 2, 5, 9 and 12 with the player at 7 skip 12 and 9 and
		// return 2. The result matches the count below the player only if bugs were added in
		// rising order.
		int bugIdx = 0;
		int totalBugs = bugs.Count;
		float playerPosY = playerData.transform.position.y;
		while (bugIdx < totalBugs && playerPosY < bugs[totalBugs - 1 - bugIdx].transform.position.y)
		{
			bugIdx++;
		}

		return (totalBugs - bugIdx);
	}

	public void DrawBugs(Vector3 from, Vector3 to, float time)
	{
		Vector2 initVel = Vector2.zero;
		// Solves the flight from `from` to `to` in `time` under gravityScale for the starting
		// velocity: y = (dy - 0.5 * g * t²) / t and x = dx / t.
		initVel.y = (to.y - from.y - 0.5f * playerData.gravityScale * time * time) / time;
		initVel.x = (to.x - from.x) / time;

		float bugX = 0;
		float bugY = 0;
		// Places four bugs at 1/5 to 4/5 of the flight time, leaving both ends clear; with time
		// 0.8 they sit 0.16, 0.32, 0.48 and 0.64 seconds along the arc.
		for (int i = 0; i < 4; i++)
		{
			bugX = from.x + initVel.x * (time * (i + 1) / 5);
			bugY = from.y + initVel.y * (time * (i + 1) / 5) + 0.5f * playerData.gravityScale * (time * (i + 1) / 5) * (time * (i + 1) / 5);
			GameObject b = Instantiate(bug, new Vector3(bugX, bugY, 0), Quaternion.identity);
			// Bug seeds come from the clock, not from rand, so drawing bugs never shifts the
			// level's random sequence.
			b.GetComponent<BugBehaviour>().seed = (uint)System.DateTime.Now.Ticks + (uint)i;
			b.GetComponent<BugBehaviour>().InitializeSound();
			bugs.Add(b);
			AddToBlock(b.transform);
		}
	}

	public void TransitionArt(float platformYPos)
	{
		// Walls are drawn first, so transitionHeight is taken from the top of the finished right
		// wall column.
		DrawWalls(platformYPos);
		transitionHeight = rightWall[rightWall.Count - 1].transform.position.y + rightWall[rightWall.Count - 1].GetComponent<SpriteRenderer>().bounds.extents.y;
		DrawBackground(transitionHeight);
		SpriteRenderer s = backgrounds[backgrounds.Count - 1].GetComponent<SpriteRenderer>();
		// The last regular background drops one sorting step, so the transition background draws
		// over it.
		s.sortingOrder = s.sortingOrder - 1;

		GameObject backTransition = Instantiate(backgroundPrefab, new Vector3(0f, transitionHeight, 0f), Quaternion.identity);

		// 5.533 matches cameraXSize, the x of the wall columns.
		GameObject leftWallTransition = Instantiate(transitionWallPrefab, new Vector3(-5.533f, transitionHeight, 0f), Quaternion.identity);
		GameObject rightWallTransition = Instantiate(transitionWallPrefab, new Vector3(5.5333f, transitionHeight, 0f), Quaternion.identity);

		backTransition.name = "BackgroundTransition";
		backTransition.GetComponent<SpriteRenderer>().sprite = LevelManager.
			Instance.sprites[(int)gameArt].backgroundTransition;
		backTransition.GetComponent<SpriteRenderer>().sortingOrder = -6;

		leftWallTransition.GetComponent<SpriteRenderer>().sprite = LevelManager.
			Instance.sprites[(int)gameArt].leftWallTransition;
		rightWallTransition.GetComponent<SpriteRenderer>().sprite = LevelManager.
			Instance.sprites[(int)gameArt].rightWallTransition;
		// The Thicket right transition wall is mirrored in x.
		if (gameArt == LevelManager.LevelArt.Thicket)
		{
			Vector3 v = rightWallTransition.transform.localScale;
			v.x *= -1f;
			rightWallTransition.transform.localScale = v;
		}

		// Outside Waterfall, mirrored copies of the transition walls and side copies of the
		// transition background (one sprite width to each side) fill the area beyond the columns.
		if (gameArt != LevelManager.LevelArt.Waterfall)
		{
			GameObject leftWallFillerTransition = Instantiate(leftWallTransition, leftWallTransition.transform.position, Quaternion.identity);
			leftWallFillerTransition.transform.localScale = new Vector3(-leftWallFillerTransition.transform.localScale.x, leftWallFillerTransition.transform.localScale.y, leftWallFillerTransition.transform.localScale.z);

			GameObject rightWallFillerTransition = Instantiate(rightWallTransition, rightWallTransition.transform.position, Quaternion.identity);
			rightWallFillerTransition.transform.localScale = new Vector3(-rightWallFillerTransition.transform.localScale.x, rightWallFillerTransition.transform.localScale.y, rightWallFillerTransition.transform.localScale.z);

			AddToBlock(leftWallFillerTransition.transform);
			AddArt(leftWallFillerTransition);
			AddToBlock(rightWallFillerTransition.transform);
			AddArt(rightWallFillerTransition);

			GameObject backLeftFillerTransition = Instantiate(backTransition, new Vector3(-(backTransition.GetComponent<SpriteRenderer>().bounds.size.x), backTransition.transform.position.y, 0f), Quaternion.identity);
			GameObject backRightFillerTransition = Instantiate(backTransition, new Vector3((backTransition.GetComponent<SpriteRenderer>().bounds.size.x), backTransition.transform.position.y, 0f), Quaternion.identity);

			AddToBlock(backLeftFillerTransition.transform);
			AddArt(backLeftFillerTransition);
			AddToBlock(backRightFillerTransition.transform);
			AddArt(backRightFillerTransition);
		}

		backgrounds.Add(backTransition);
		AddToBlock(backTransition.transform);
		AddArt(backTransition);

		AddToBlock(leftWallTransition.transform);
		AddArt(leftWallTransition);
		AddToBlock(rightWallTransition.transform);
		AddArt(rightWallTransition);

		// Waterfall places its extra transition sprite directly below the transition background
		// and hands the heights to WaterfallDownTransition and the bubble generator.
		if (gameArt == LevelManager.LevelArt.Waterfall)
		{
			GameObject waterfallTransition = Instantiate(backgroundPrefab, Vector3.zero, Quaternion.identity);
			waterfallTransition.GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].miscTransition;
			waterfallTransition.GetComponent<SpriteRenderer>().sortingOrder = -8;
			waterfallTransition.transform.position = new Vector3(0f, transitionHeight - backTransition.
				GetComponent<SpriteRenderer>().bounds.extents.y - waterfallTransition.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
			AddToBlock(waterfallTransition.transform);
			AddArt(waterfallTransition);
			backTransition.AddComponent<WaterfallDownTransition>();
			backTransition.GetComponent<WaterfallDownTransition>().minPos = WaterfallBubbleGenerator.Instance.minimumPos;
			backTransition.GetComponent<WaterfallDownTransition>().transitionHeight = transitionHeight;
			backTransition.GetComponent<WaterfallDownTransition>().colliderPos = transitionHeight + cameraYSize;
			WaterfallBubbleGenerator.Instance.transitionHeight = transitionHeight;
		}

		else
		{
			// Other arts finish their streaks and parallax up to the transition; DrawStreaks and
			// DrawParallaxing stop 8 units short of it while performTransition is set.
			DrawStreaks(transitionHeight);
			DrawParallaxing(transitionHeight);
		}  

		// The gap to the next transition and the next art are drawn here, in this order, so the
		// seed decides both.
		transitionOffset = rand.RandomInt(minTransitionDist, maxTransitionDist);
		newArt = (LevelManager.LevelArt)rand.RandomInt(0, 2);
		// Draws again until the art differs from the current one; RandomInt(0, 2) offers three
		// arts, so another one is always possible.
		while (newArt == gameArt)
		{
			newArt = (LevelManager.LevelArt)rand.RandomInt(0, 2);
		}

		// When the next art is Waterfall, the transition background also carries a
		// WaterfallUpTransition aimed at the following transition height.
		if (newArt == LevelManager.LevelArt.Waterfall)
		{
			backTransition.AddComponent<WaterfallUpTransition>();
			backTransition.GetComponent<WaterfallUpTransition>().minPos = transitionHeight + 3f;
			backTransition.GetComponent<WaterfallUpTransition>().transitionHeight = transitionHeight +
				transitionOffset;
			backTransition.GetComponent<WaterfallUpTransition>().colliderPos = transitionHeight - cameraYSize;
		}
	}

	public void GenerateBranch()
	{
		// Example: with 20 platforms, GeorgePlatform 15 and platformsAhead 8, only 5 are ahead, so
		// it generates until 8 are. A chunk can add several platforms in one call, so the count
		// may overshoot.
		while ((instantiatedPlatforms.Count) - GeorgePlatform < platformsAhead)
		{
			MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
		}
	}

	/// <summary>
	/// Instantiates a platform or chunk relative to the current platform which contianers the
	/// player. Also determines whether to draw walls and a background behind it, and instantiates
	/// obstacles of the level chunk.
	/// </summary>
	/// <param name="currentPlatform">The platform that splits off into multiple paths</param>
	public void MaximumYFromForce(GameObject currentPlatform)
	{
		// Each call appends one single platform, a chunk (possibly preceded by a buffer platform),
		// or nothing. Every call in this class passes the current last entry of
		// instantiatedPlatforms.
		float xPos = 0f;
		int lane = 0;
		GameObject newPlatform = null;
		Chunk gameChunk = null;
		bool drawChunk = false;

		// Generate a random number within the total probability range.
		// e.g. If the plarform probability is 10, and the chunk probability is 5, and the random
		// number range is 0-14, the probability for generating platforms will be (10 / 15) * 100 %,
		// while the probability for generating chunksDrawn will be (5 / 15) * 100 %.
		int prob = rand.RandomInt(0, platformProbability + chunkProbability - 1);
		int objectIndex = -1;
		// Prepare a list of the probability, so that by deducting the var prob by the probability of
		// each object repeatedly, we can determine which object to draw.
		// Works kinda like a queue.
		List<int> objProb = new List<int>();
		objProb.Add(platformProbability);
		objProb.Add(chunkProbability);

		// With the defaults 5 and 1, prob is 0 to 5. Values 0 to 4 go negative after the first
		// subtraction and give index 0 (platform); 5 reaches 0, continues, and gives index 1
		// (chunk).
		do
		{
			objectIndex++;
			prob -= objProb[objectIndex];
		}
		while (prob >= 0);

		// Past the chunk cap for this difficulty only single platforms are placed. ChunkTest then
		// forces a chunk. difficultyScale is taken from the extended platform's height, which may
		// also step currentDifficulty up.
		if (objectIndex == 0 || chunksDrawn >= maxChunksPerDifficulty)
		{
			drawChunk = false;
		}

		else
		{
			drawChunk = true;
		}
		// Force draw chunk if it is chunk test
		if (gameType == GameType.ChunkTest)
			drawChunk = true;
		// Assess difficuly
		difficultyScale = AssesDifficulty(currentPlatform.transform.position.y);

		if (!drawChunk) // Instantiate platform
		{
			// After an enabled bounce platform, the next platform must sit on the lane the bounce
			// was aimed at.
			if (currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
				currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
			{
				lane = currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().bounceDestinationLane;
				xPos = platformLanes[lane].xPosition;
			}
			else if (currentPlatform.CompareTag("Vine"))
			{
				// After a vine, only lanes more than one away from its destination lane qualify.
				// Destination 1 leaves only lane 3; destination 0 leaves lanes 2 and 3. With four
				// lanes at least one always remains.
				List<int> validLanes = new List<int>();
			// Choose the lane to put the platform in from the platformLanes variable.
				for (int i = 0; i < platformLanes.Count; i++)
				{
				// Check if the platform is more than 1 lane away from the target platform.
					if (currentPlatform.GetComponent<Platform>().destinationLane != i &&
					Mathf.Abs (currentPlatform.GetComponent<Platform>().destinationLane - i) > 1)
					{
						validLanes.Add(i);
					}
				}
				lane = validLanes[rand.RandomInt(0, validLanes.Count - 1)];
				xPos = platformLanes[lane].xPosition;
			}
			else
			{
				// Otherwise any lane except the current platform's destination lane qualifies,
				// picked by relativeProbability weight; with every weight at 1 from Start, this is
				// a uniform pick among three lanes.
				List<int> validLanes = new List<int>();
				int totalProb = 0;
			// Choose the lane to put the platform in from the platformLanes variable.
				for (int i = 0; i < platformLanes.Count; i++)
				{
				// Check if the platform is the current platform's target lane.
					if (currentPlatform.GetComponent<Platform>().destinationLane != i)
					{
						totalProb += platformLanes[i].relativeProbability;
						validLanes.Add(i);
					}
				}

				// Same subtraction walk as the platform-or-chunk choice, applied to lane weights.
				int laneProb = rand.RandomInt(0, totalProb - 1);
				int laneIndex = -1;
				do
				{
					laneIndex++;
					laneProb -= platformLanes[validLanes[laneIndex]].relativeProbability;
				}
				while (laneProb >= 0);

				xPos = platformLanes[validLanes[laneIndex]].xPosition;
				lane = validLanes [laneIndex];
			}
			// A vine replaces the platform on a roll of 0 or 1 out of 0 to 10, and only on the two
			// middle lanes. The roll is made on every call, so the draw sequence does not depend
			// on the lane.
			int vineProb = rand.RandomInt(0, 10);
			if (vineProb <= 1 && (lane == 1 || lane == 2))
			{
				newPlatform = Instantiate(vinePrefab, Vector3.zero, Quaternion.identity);
			}
			else
			{
				newPlatform = Instantiate(platformPrefab, Vector3.zero, Quaternion.identity);
			}
			// platformIndex is the position this platform will take in instantiatedPlatforms, and
			// randCounter copies rand.randCounter at creation.
			newPlatform.GetComponent<Platform>().platformIndex = instantiatedPlatforms.Count;
			newPlatform.GetComponent<Platform>().latchPtLocalOffset = newPlatform.GetComponent<Platform>().
				latchPoint.transform.localPosition;
			newPlatform.GetComponent<Platform>().randCounter = rand.randCounter;
			newPlatform.GetComponent<Platform>().destinationLane = lane;

			// Placed at y 0 for now, so the latch offsets and move targets below are computed
			// against a known origin; the real height is set later.
			newPlatform.transform.position = new Vector3(xPos, 0, 0);
			// Only solid platforms get random behaviours; vines go straight to placement.
			if (newPlatform.CompareTag("Platform"))
			{
				// The list order matters for the random index below: 0 is move, 1 bounce, 2 slide,
				// 3 flip.
				List<Trigger_Properties> component = new List<Trigger_Properties>() {
				newPlatform.transform.GetChild (0).GetComponent<Moving_Platform_Property> (),
				newPlatform.transform.GetChild (0).GetComponent<Bounce_Platform_Property> (),
				newPlatform.transform.GetChild (0).GetComponent<Sliding_Platform> (),
				newPlatform.transform.GetChild (0).GetComponent<Flip_Platform_Property> ()
				};

				int maxDifficulty = 0;
				foreach (Trigger_Properties t in component)
				{
					maxDifficulty += t.difficulty;
				}
				// The behaviour budget scales with difficulty. For example, component difficulties
				// summing to 6 with difficultyScale 0.5 give totalComp 3, so comp is drawn from 0
				// to 3.
				int totalComp = (int)(difficultyScale * maxDifficulty);
				int comp = rand.RandomInt(0, totalComp);
				int choiceCounter = 0;

			// Waterfall platforms always slide.
				if (gameArt == LevelManager.LevelArt.Waterfall &&
					newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>())
				{
					// In Waterfall art the slide counts as the first of the two allowed choices,
					// leaving room for one random pick.
					newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled = true;
					choiceCounter++;
				}

				// A budget of 0 or 1 leaves the platform plain. Otherwise each pick spends its
				// component's difficulty from comp; a pick may repeat, or be refused by the rules
				// below, and still counts.
				if (comp > 1)
				{
					while (true)
					{
						int newCompIndex = rand.RandomInt(0, component.Count - 1);
						comp -= component[newCompIndex].difficulty;
						// Move is allowed only when the previous platform's bounce is off and this
						// platform has no bounce yet.
						if (component[newCompIndex] == newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>())
						{
						// No double-up of a bouncing platform after bounce platform property
							if (currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
							!currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled &&
							newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
							!newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
							{
								newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled = true;
							}
						}
						else if (component[newCompIndex] == newPlatform.transform.GetChild(0)
							.GetComponent<Sliding_Platform>())
						{
							// Slide is allowed only while this platform's bounce is off.
							if (newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
							!newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
							{
								newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled = true;
							}
						}
						else if (component[newCompIndex] == newPlatform.transform.GetChild(0)
							.GetComponent<Bounce_Platform_Property>())
						{
							// Bounce is allowed only while move, flip and slide are all still off
							// on this platform.
							if (newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>() &&
							!newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled &&
							newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>() &&
							!newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().enabled &&
							newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>() &&
							!newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled)
							{
								newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled = true;
							}
						}
						else if (component[newCompIndex] == newPlatform.transform.GetChild(0)
							.GetComponent<Flip_Platform_Property>())
						{
						// No double-up of bouncing platform and flipping platform.
							if (newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
							!newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled &&
							currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
							!currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled &&
							currentPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>() &&
							!currentPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().enabled)
							{
								// Reached only when this platform's bounce is off and the previous
								// platform has neither bounce nor flip enabled.
								newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().enabled = true;
							}
						}

					// Limit maximum level of random diffculty of each platform to 2.
						choiceCounter++;
						// Stops after the second pick or once the budget is spent, whichever comes
						// first.
						if (choiceCounter >= 2)
						{
							break;
						}

						if (comp < 0)
						{
							break;
						}
					};
				}
			}

			if (newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>() &&
				newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled)
			{
				// After a bounce, the tilt follows whether the new lane lies right (positive) or
				// left of the previous platform's destination lane.
				bool isTargetLanePositive = false;
				bool isTargetLaneNegative = false;
				if (currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
					currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
				{
					if (lane - currentPlatform.GetComponent<Platform>().destinationLane > 0)
					{
						isTargetLanePositive = true;
					}
					else
					{
						isTargetLaneNegative = true;
					}
				}
				// Read before rotating, so the slide indicator starts from the untilted latch
				// point.
				Vector3 latchPointWithoutSlide = newPlatform.GetComponent<Platform>().latchPoint.transform.position;
				Vector3 offset = Vector3.zero;
				// The first test wins: lane 0 or a leftward target gives -30 degrees; otherwise
				// lane 3 or a rightward target gives +30. A middle lane with no bounce before it
				// takes a random side.
				if (xPos == platformLanes[0].xPosition || isTargetLaneNegative)
				{
					newPlatform.transform.Rotate(new Vector3(0f, 0f, -30f));
					offset = -0.6f * newPlatform.transform.right;
				}
				else if (xPos == platformLanes[3].xPosition || isTargetLanePositive)
				{
					newPlatform.transform.Rotate(new Vector3(0f, 0f, 30f));
					offset = 0.6f * newPlatform.transform.right;
				}
				else
				{
					// Values above 0.49 in 0.01 to 0.99 give +1, so the two sides are close to
					// even.
					float dir = rand.RandomFloat(0.01f, 0.99f);
					if (dir > 0.49f)
						dir = 1f;
					else
						dir = -1f;
					newPlatform.transform.Rotate(new Vector3(0f, 0f, dir * 30f));
					offset = dir * 0.6f * newPlatform.transform.right;
				}

				// Slides get faster as difficultyScale rises.
				newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideSpeed =
					Mathf.Lerp(newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().minSlideSpeed,
						newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().maxSlideSpeed, difficultyScale);
				newPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().slideDirIndicatorVector =
					latchPointWithoutSlide + offset - newPlatform.transform.position;
				// Stored as the world-space offset from the origin, so later placement accounts
				// for the tilt.
				newPlatform.GetComponent<Platform>().latchPtLocalOffset = newPlatform.GetComponent<Platform>().
					latchPoint.transform.position - newPlatform.transform.position;
			}

			// Back on its lane at y 0 before the bounce setup matches lanes by x.
			newPlatform.transform.position = new Vector3(xPos, 0, 0);
			if (newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
				newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
			{
				List<int> bounceDestinationLanes = new List<int>();
				int totalProb = 0;
				int xPosIndex = 0;
				// Finds the lane index by exact x match, which holds because xPos was copied from
				// a lane.
				for (int i = 0; i < platformLanes.Count; i++)
				{
					if (xPos == platformLanes[i].xPosition)
					{
						xPosIndex = i;
					}
				}
				// Bounce targets are lanes more than one away: lane 0 can aim at 2 or 3, lane 1
				// only at 3, lane 2 only at 0, and lane 3 at 0 or 1.
				for (int i = 0; i < platformLanes.Count; i++)
				{
					if (Mathf.Abs(xPosIndex - i) > 1)
					{
						totalProb += platformLanes[i].relativeProbability;
						bounceDestinationLanes.Add(i);
					}
				}

				int laneProb = rand.RandomInt(0, totalProb - 1);
				int laneIndex = -1;
				do
				{
					laneIndex++;
					laneProb -= platformLanes[bounceDestinationLanes[laneIndex]].relativeProbability;
				}
				while (laneProb >= 0);

				float destinationX = platformLanes[bounceDestinationLanes[laneIndex]].xPosition;
				// The platform tilts toward its target: -30 degrees when the target is to the
				// right, +30 when it is to the left.
				if (destinationX > xPos)
				{
					newPlatform.transform.Rotate(new Vector3(0f, 0f, -30f));
				}
				else
				{
					newPlatform.transform.Rotate(new Vector3(0f, 0f, 30f));                    
				}
				// Getting random bounce destination lane
				newPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().bounceDestinationLane = bounceDestinationLanes[laneIndex];
				// Re-measured after the tilt, as for sliding platforms.
				newPlatform.GetComponent<Platform>().latchPtLocalOffset = newPlatform.GetComponent<Platform>().
					latchPoint.transform.position - newPlatform.transform.position;
			}
			if (newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>() &&
				newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().enabled)
			{
					// Spike sprites come from the current art's sprite set.
					newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeRed = LevelManager.Instance.sprites[(int)gameArt].spikeRed;
					newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeRedHighlight = LevelManager.Instance.sprites[(int)gameArt].spikeRedHighlight;
					newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeYellow = LevelManager.Instance.sprites[(int)gameArt].spikeYellow;
					newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeYellowHighlight = LevelManager.Instance.sprites[(int)gameArt].spikeYellowHighlight;
					newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeGreen = LevelManager.Instance.sprites[(int)gameArt].spikeGreen;
					newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeGreenHighlight = LevelManager.Instance.sprites[(int)gameArt].spikeGreenHighlight;
					// The flip cycle shortens with difficulty: the lerp runs from maxCycleTime at
					// scale 0 to minCycleTime at 1.
					newPlatform.transform.GetChild(0).GetComponent<Flip_Platform_Property>()
					.cycleTime = Mathf.Lerp(newPlatform.transform.GetChild(0).GetComponent
					<Flip_Platform_Property>().maxCycleTime, newPlatform.transform.GetChild(0).
					GetComponent<Flip_Platform_Property>().minCycleTime, difficultyScale);
			}

			List<int> newMovingDestinationLanes = new List<int>();
			if (newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>() &&
				newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
			{
				// Any lane other than the platform's own can be the move target. The index is
				// drawn even when type 1 ignores it, keeping the draw count fixed.
				for (int i = 0; i < platformLanes.Count; i++)
				{
					if (newPlatform.transform.position.x != platformLanes[i].xPosition)
					{
						newMovingDestinationLanes.Add(i);
					}
				}
				int destinationLaneIndex = rand.RandomInt(0, newMovingDestinationLanes.Count - 1);
				// Move speed rises with difficultyScale.
				newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().speed =
					Mathf.Lerp(newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().
					minSpeed, newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().maxSpeed, difficultyScale);
			// Offset BugGraphic to match the new layer ordering.
				newPlatform.transform.FindChild("BackGraphic").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				// Type 0 moves sideways to the target lane, type 1 moves 2 units straight up, and
				// type 2 moves diagonally to the target lane and 2 up. Types 0 and 2 also change
				// destinationLane, so the next platform is placed against where this one ends.
				int type = rand.RandomInt(0, 2);
				if (type == 0)
				{
					newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector
					= new Vector3(platformLanes[newMovingDestinationLanes[destinationLaneIndex]].xPosition,
					newPlatform.transform.position.y, 0);
					newPlatform.GetComponent<Platform>().destinationLane = newMovingDestinationLanes[destinationLaneIndex];
				}
				else if (type == 1)
				{
					newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector
					= new Vector3(newPlatform.transform.position.x, newPlatform.transform.position.y + 2f, 0);
				}
				else if (type == 2)
				{
					newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector
					= new Vector3(platformLanes[newMovingDestinationLanes[destinationLaneIndex]].xPosition,
					newPlatform.transform.position.y + 2f, 0);
					newPlatform.GetComponent<Platform>().destinationLane = newMovingDestinationLanes[destinationLaneIndex];
				}
				// A single LoopSoundCheck per platform gathers its looping sources; the night bat
				// below adds to the same one.
				if (newPlatform.GetComponent<LoopSoundCheck>() == null)
				{
					newPlatform.AddComponent<LoopSoundCheck>();
				}
				newPlatform.transform.FindChild("BackGraphic").GetComponent<AudioSource>().enabled = true;
				newPlatform.GetComponent<LoopSoundCheck>().loopSources.
				Add(newPlatform.transform.FindChild("BackGraphic").GetComponent<AudioSource>());
			}
			else if (newPlatform.CompareTag("Platform"))
			{
				// Plain platforms keep the back graphic silent and unanimated.
				newPlatform.transform.FindChild("BackGraphic").GetComponent<AudioSource>().enabled = false;
				newPlatform.transform.FindChild("BackGraphic").GetComponent<Animator>().enabled = false;
				newPlatform.transform.FindChild("BugGraphic").GetComponent<Animator>().enabled = false;
			}

			Vector3 latchPointOfCurrent = Vector3.zero;

			// Set the x and y position of the platform based on the current platform's latch point, moving
			// platform's position, its target position, and the target lane of a bounce platform.
			if (currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
				currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
			{
			// If the current platform is a bounce platform, and it is enabled, then we base the new
			// platform's position and the impulse force of the bounce platform to the force required
			// to travel between two platforms in the time the player is in the air.
				latchPointOfCurrent = currentPlatform.GetComponent<Platform>().latchPoint.transform.position;
				float time = rand.RandomFloat(1.89f, 2.09f);
				float height = rand.RandomFloat(3.99f, 4.99f);
				float newPlatY = currentPlatform.GetComponent<Platform>().latchPoint.transform.position.y + height;
				newPlatform.transform.position = new Vector3(platformLanes[currentPlatform.transform.GetChild(0).
					GetComponent<Bounce_Platform_Property>().bounceDestinationLane].xPosition, newPlatY, 0f);
				Vector2 initVel = Vector2.zero;
				if (newPlatform.CompareTag("Vine"))
				{
					// Solves for the launch velocity that covers the latch-to-latch offset in half
					// the drawn time: x = 2 * dx / time and y = (dy - 0.5 * g * (time / 2)²) /
					// (time / 2). For example, latches 4.84 apart in x with time 2 give x = 4.84.
					initVel.x = 2 *
					(newPlatform.GetComponent<Platform>().latchPoint.transform.position.x -
				currentPlatform.GetComponent<Platform>().latchPoint.transform.position.x) / time;
					initVel.y =
					(newPlatform.GetComponent<Platform>().latchPoint.transform.position.y -
						currentPlatform.GetComponent<Platform>().latchPoint.transform.position.y - 0.5f *
						playerData.gravityScale * (0.5f * time) * (0.5f * time)) / (0.5f * time);
				}
				else
				{
					initVel.x = 2 *
					(newPlatform.GetComponent<Platform>().latchPoint.transform.position.x -
						currentPlatform.GetComponent<Platform>().latchPoint.transform.position.x) / time;
					initVel.y =
						(newPlatform.GetComponent<Platform>().latchPoint.transform.position.y -
							currentPlatform.GetComponent<Platform>().latchPoint.transform.position.y - 0.5f *
							playerData.gravityScale * (0.5f * time) * (0.5f * time)) / (0.5f * time);
				}
				// The previous bounce platform is retuned for this pair: impulse is that speed
				// times the player's totalMass, along the normalized velocity.
				currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().impulseForce =
				initVel.magnitude * playerData.totalMass;
				currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().direction =
				initVel.normalized;
			}
			else
			{
				newPlatform.transform.position = new Vector3(xPos, 0, 0);
				if (currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>() &&
					currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
				{
					// A moving previous platform is measured at its target point plus its latch
					// offset, so the gap is set from where that platform ends up.
					latchPointOfCurrent = currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector +
					currentPlatform.GetComponent<Platform>().latchPtLocalOffset;
				}
				else
				{
					latchPointOfCurrent = currentPlatform.GetComponent<Platform>().latchPoint.transform.position;
				}
				float yDifference = 0f;
				// Jumps of one lane or less rise 3.39 to 4.59; longer sideways jumps rise a
				// smaller 3.19 to 3.79.
				if (Mathf.Abs(lane - currentPlatform.GetComponent<Platform>().destinationLane) <= 1)
				{
					yDifference = rand.RandomFloat(3.39f, 4.59f);
				}
				else
				{
					yDifference = rand.RandomFloat(3.19f, 3.79f);
				}
				float newPlatformLatchY = latchPointOfCurrent.y + yDifference;
				// A vine's origin goes the absolute local latch height above newPlatformLatchY. A
				// platform subtracts latchPtLocalOffset.y, so its latch lands exactly on
				// newPlatformLatchY.
				if (newPlatform.CompareTag("Vine"))
				{
					newPlatform.transform.position = new Vector3(xPos, newPlatformLatchY +
					Mathf.Abs(newPlatform.GetComponent<Platform>().latchPoint.transform.localPosition.y), 0);
				}
				else
				{
					newPlatform.transform.position = new Vector3(xPos, newPlatformLatchY -
					newPlatform.GetComponent<Platform>().latchPtLocalOffset.y, 0);
				}
				// The move target was built at y 0 or 2 while the platform sat at y 0; adding the
				// latch height lifts it by the same amount as the platform.
				if (newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>() &&
					newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
				{
					newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector
						+= new Vector3(0f, newPlatformLatchY, 0f);
				}
			}

			// The roll is made first on every call: 4 or 5 out of 0 to 5 draws an arc, and so does
			// a rise of more than minBugDist since the last arc. The arc runs from the previous
			// latch to the new origin plus latch offset, over 0.8 seconds.
			if (rand.RandomInt(0, 5) > 3 || newPlatform.transform.position.y > lastBugPos + minBugDist)
			{
				DrawBugs(latchPointOfCurrent, newPlatform.transform.position +
					newPlatform.GetComponent<Platform> ().latchPtLocalOffset, 0.8f);
				lastBugPos = newPlatform.transform.position.y;
			}
			if(performTransition)
			{
				// The first platform above transitionHeight opens the transition; transitionReady
				// stops it from opening twice.
				if (newPlatform.transform.position.y > transitionHeight && !transitionReady)
				{
					transitionReady = true;
					TransitionArt(newPlatform.transform.position.y);
				}
			}

			// Normal layer drawing happens only outside a transition. Waterfall art has no streaks
			// or parallax.
			if (!transitionReady)
			{
				DrawBackground(newPlatform.transform.position.y);
				if (gameArt != LevelManager.LevelArt.Waterfall)
				{
					DrawStreaks(newPlatform.transform.position.y);
				}
				DrawWalls(newPlatform.transform.position.y);
				if (gameArt != LevelManager.LevelArt.Waterfall)
				{
					DrawParallaxing(newPlatform.transform.position.y);
				}
			}
			else if (performTransition)
			{
				// transitionHeight now sits at the top of the transition walls, so the switch
				// waits for the first platform placed above them.
				if (newPlatform.transform.position.y > transitionHeight)
				{
					// From here on every sprite lookup uses the new art.
					LevelManager.LevelArt oldArt = gameArt;
					gameArt = newArt;
					GameObject leftBackgroundTransition = Instantiate(backgroundPrefab, Vector3.zero, Quaternion.identity);
					leftBackgroundTransition.GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].backgroundBase;
					// The new base tile normally sits with its bottom on transitionHeight; after
					// Waterfall it is lowered by half the height of the last stored background.
					if (oldArt == LevelManager.LevelArt.Waterfall)
					{
						leftBackgroundTransition.transform.position = new Vector3(0f, transitionHeight +
						leftBackgroundTransition.GetComponent<SpriteRenderer>().bounds.extents.y - backgrounds[backgrounds.Count - 1].GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
					}

					else
					{
						leftBackgroundTransition.transform.position = new Vector3(0f, transitionHeight +
						leftBackgroundTransition.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
					}

					// Thicket tiles are scaled down and drawn one sorting step higher.
					if (gameArt == LevelManager.LevelArt.Thicket)
					{
						leftBackgroundTransition.transform.localScale = new Vector3(.7377779f, .7377779f, .7377779f);
						SpriteRenderer s = leftBackgroundTransition.GetComponent<SpriteRenderer>();
						s.sortingOrder = s.sortingOrder + 1;
					}
					// Copies are placed one tile width to each side. Only the centre tile goes
					// into backgrounds, where DrawBackground continues from it.
					GameObject rightBackgroundTransition = Instantiate(leftBackgroundTransition, new Vector3(-leftBackgroundTransition.GetComponent<SpriteRenderer>().bounds.size.x, leftBackgroundTransition.transform.position.y, 0f), Quaternion.identity);
					GameObject leftBackgroundMiddleTransition = Instantiate(leftBackgroundTransition, new Vector3(leftBackgroundTransition.GetComponent<SpriteRenderer>().bounds.size.x, leftBackgroundTransition.transform.position.y, 0f), Quaternion.identity);
					backgrounds.Add(leftBackgroundTransition);
					AddToBlock(leftBackgroundTransition.transform);
					AddArt(leftBackgroundTransition);
					// Sideways mirrors both side copies.
					if (gameArt == LevelManager.LevelArt.Sideways)
					{
						leftBackgroundMiddleTransition.transform.localScale = new Vector3(-leftBackgroundMiddleTransition.transform.localScale.x, leftBackgroundMiddleTransition.transform.localScale.y, leftBackgroundMiddleTransition.transform.localScale.z);
						rightBackgroundTransition.transform.localScale = new Vector3(-rightBackgroundTransition.transform.localScale.x, rightBackgroundTransition.transform.localScale.y, rightBackgroundTransition.transform.localScale.z);
					}
					AddToBlock(rightBackgroundTransition.transform);
					AddArt(rightBackgroundTransition);
					AddToBlock(leftBackgroundMiddleTransition.transform);
					AddArt(leftBackgroundMiddleTransition);

					if (gameArt != LevelManager.LevelArt.Waterfall)
					{
						// Seeds the streak and parallax lists for the new art at fixed offsets
						// above the transition, so DrawStreaks and DrawParallaxing resume from
						// there. The parallax at x 5.5 sends the next one to -5.5.
						GameObject lightstreakTransition = Instantiate(lightStreakPrefab, new Vector3(0f, transitionHeight + 4f, 0f), lightStreakPrefab.transform.rotation);
						lightStreaks.Add(lightstreakTransition);
						AddToBlock(lightstreakTransition.transform);
						AddArt(lightstreakTransition);
						GameObject parallaxTransition = Instantiate(parallaxPrefab, new Vector3(5.5f, transitionHeight + 8f, 0f), Quaternion.identity);
						parallaxTransition.GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.
						sprites[(int)gameArt].parallaxing[0];
						parallaxObjects.Add(parallaxTransition);
						AddToBlock(parallaxTransition.transform);
						AddArt(parallaxTransition);

						if (gameArt == LevelManager.LevelArt.Thicket)
						{
							// Thicket also stacks a bottom tile on the base tile, so
							// DrawBackground continues with a top tile.
							GameObject bottomBackgroundTransition = Instantiate(backgroundPrefab, Vector3.zero, Quaternion.identity);
							bottomBackgroundTransition.GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].backgroundBottom;
							bottomBackgroundTransition.transform.position = new Vector3(0f, leftBackgroundTransition.transform.position.y + bottomBackgroundTransition.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
							bottomBackgroundTransition.transform.localScale = new Vector3(.7377779f, .7377779f, .7377779f);
							GameObject leftBottomBackgroundTransition = Instantiate(bottomBackgroundTransition, new Vector3(-bottomBackgroundTransition.GetComponent<SpriteRenderer>().bounds.size.x, bottomBackgroundTransition.transform.position.y, 0f), Quaternion.identity);
							GameObject rightBottomBackgroundTransition = Instantiate(bottomBackgroundTransition, new Vector3(bottomBackgroundTransition.GetComponent<SpriteRenderer>().bounds.size.x, bottomBackgroundTransition.transform.position.y, 0f), Quaternion.identity);
							backgrounds.Add(bottomBackgroundTransition);
							AddToBlock(bottomBackgroundTransition.transform);
							AddArt(bottomBackgroundTransition);
							AddToBlock(leftBottomBackgroundTransition.transform);
							AddArt(leftBottomBackgroundTransition);
							AddToBlock(rightBottomBackgroundTransition.transform);
							AddArt(rightBottomBackgroundTransition);
						}
					}

					// Ends the transition and schedules the next one transitionOffset higher.
					transitionReady = false;
					transitionHeight += transitionOffset;
				}
			}

			if (newPlatform.CompareTag("Platform"))
			{
				// Power-ups go only on solid platforms past the opening batch, and only from
				// permPowerUps; at night the platform's bat is also switched on.
				if (permPowerUps.Count > 0 || GameManager.Instance.timeMode == GameManager.TimeMode.Night)
				{
					if (instantiatedPlatforms.Count > initialPlatformCount + platformsAhead)
					{
						// The height test comes first, so the roll of 96 to 100 (5 of the 101
						// values 0 to 100) is drawn only when the platform is not more than
						// minPowerUpDist above the last power-up.
						if (newPlatform.transform.position.y > lastPowerUpPos + minPowerUpDist ||
							rand.RandomInt(0, 100) > 95)
						{
							bool generatePowerup = false;
							int index = 0;
							if (permPowerUps.Count > 0)
							{
								generatePowerup = true;
								index = rand.RandomInt(0, permPowerUps.Count - 1);
							}

							if (generatePowerup)
							{
								// SuperBounce is skipped on platforms with bounce, move or flip
								// enabled; any other power-up name can go on any of these
								// platforms.
								if (permPowerUps[index] != "SuperBounce" || (!newPlatform.transform.
									GetChild(0).GetComponent<Bounce_Platform_Property>().enabled &&
									!newPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled &&
										!newPlatform.transform.GetChild(0).GetComponent
										<Flip_Platform_Property>().enabled))
								{
									// Placed 0.9 units along the platform's up vector, so a tilted
									// platform carries it off to the side.
									Vector3 powerUpPos = newPlatform.transform.position +
														 0.9f * newPlatform.transform.up;
									GameObject powerup = Instantiate(powerUpPrefab,
														 powerUpPos, Quaternion.identity);
									powerup.GetComponent<LevelPowerUpTrigger> ().
										targetBehavior = permPowerUps[index];
									powerup.transform.parent = newPlatform.transform;
									newPlatform.transform.GetChild(0).
										gameObject.AddComponent<Activate_Powerup_Property>();
									newPlatform.transform.GetChild(0).GetComponent<Activate_Powerup_Property>().
										myPowerup = powerup.GetComponent<LevelPowerUpTrigger>();

									//if this powerup is bat, loop the batsound until bat's destroyed.
									if (GameManager.Instance.timeMode == GameManager.TimeMode.Night)
									{
										// The bat's radius is added to the platform's
										// LoopSoundCheck camSize, and its audio joins the looping
										// sources.
										if (newPlatform.GetComponent<LoopSoundCheck>() == null)
										{
											newPlatform.AddComponent<LoopSoundCheck>();
										}
										newPlatform.transform.FindChild("Bat").gameObject.SetActive(true);
										newPlatform.GetComponent<LoopSoundCheck>().camSize +=
										newPlatform.transform.FindChild("Bat").GetComponent<BatCircle>().radius;
										newPlatform.GetComponent<LoopSoundCheck>().loopSources.
										Add(newPlatform.transform.FindChild("Bat").GetComponent<AudioSource>());
									}
									lastPowerUpPos = newPlatform.transform.position.y;
								}
							}
						}
					}
				}
			}

			// Art comes last because AddArt reads the final position, rotation and enabled
			// behaviours, and it also draws from rand to choose sprites.
			AddArt(newPlatform);

			instantiatedPlatforms.Add(newPlatform);
			AddToBlock(newPlatform.transform);
		}
		else if (!transitionReady)
		{
			// This branch runs only outside a transition, so a chunk roll during a transition
			// places nothing.
			if (gameType == GameType.ChunkTest)
			{
				gameChunk = ChunkContainer.Instance.levelChunks[chunkToTest];
				if (gameChunk.platforms[0].isOnLane)
				{
					xPos = platformLanes[gameChunk.platforms[0].lane].xPosition;
				}
				else
				{
					xPos = Mathf.Lerp(platformLanes[0].xPosition, platformLanes[3].xPosition,
					gameChunk.platforms[0].normalizedStart.x);
				}
			}
			else if (instantiatedPlatforms.Count > initialPlatformCount + platformsAhead)
			{
				// Outside ChunkTest, chunks wait until the opening batch is placed; before that a
				// chunk roll also places nothing.
				List<Chunk> chunksDrawnFrom = new List<Chunk>();
				// The friend chunk for the current art comes first once the extended platform is
				// above world y 120, if the save data has not marked the friend rescued or
				// friendSaved is set. The last matching chunk in the container wins, and no random
				// draw is made.
				if ((!GameManager.saveData.
					FriendSaves[(int)LevelManager.Instance.currentArt] || friendSaved) &&
					currentPlatform.transform.position.y > 120 && !friendChunkSpawned)
				{
					foreach (Chunk c in ChunkContainer.Instance.levelChunks)
					{
						if (c.chunkType == Chunk.ChunkType.Friend && c.friend ==
						(Friend_Platform_Property.Buddy)LevelManager.Instance.currentArt)
						{
							gameChunk = c;
							friendSaved = true;
						}
					}
				}
				else
				{
					// Candidates are game chunks at the current difficulty (primary or secondary)
					// for this art or for Mystery. Power-up chunks count once above y 150 and once
					// per run, for power-ups not yet unlocked, already drawn, or held permanently.
					// Obstacle chunks count once per run, at this difficulty, when it matches the
					// saved or replayed obstacle difficulty.
					foreach (Chunk c in ChunkContainer.Instance.levelChunks)
					{
						if (c.chunkType == Chunk.ChunkType.Game && ((c.chunkDifficulty == currentDifficulty ||
							c.secondaryDifficulty == currentDifficulty) &&
							(c.chunkArt == gameArt || c.chunkArt == LevelManager.LevelArt.Mystery)))
						{
							chunksDrawnFrom.Add(c);
						}

						else if (c.chunkType == Chunk.ChunkType.PowerUp && (!GameManager.saveData.
							PowerUpChunks[(int)c.powerUp] || c.powerUp == powerUpChunkDrawn ||
							permPowerUps.Contains(c.powerUp.ToString())))
						{
							if (currentPlatform.transform.position.y > 150 && !powerUpChunkSpawned)
							{
								chunksDrawnFrom.Add(c);
								// Set for each power-up candidate as it is added, so it holds the
								// last candidate's power-up whether or not that chunk is then
								// picked.
								powerUpChunkDrawn = c.powerUp;
							}
						}
						else if (c.chunkType == Chunk.ChunkType.Obstacle && (c.chunkDifficulty == currentDifficulty ||
							c.secondaryDifficulty == currentDifficulty) &&
							(GameManager.saveData.obstacleDifficulty == currentDifficulty ||
							obsChunkDrawn == currentDifficulty))
						{
							if (!obstacleChunkSpawned)
							{
								chunksDrawnFrom.Add(c);
								obsChunkDrawn = currentDifficulty;
							}
						}

					}

					// With no candidate, gameChunk stays null and this call places nothing.
					if (chunksDrawnFrom.Count > 0)
					{
						gameChunk = chunksDrawnFrom[rand.RandomInt(0, chunksDrawnFrom.Count - 1)];
					}
				}
			// Reverses chunk randomly
				if (gameChunk != null && gameChunk.canBeReversed && rand.RandomInt(0, 10) > 5)
				{
					// Reached on a roll of 6 to 10 out of 0 to 10; the roll is only drawn for an
					// existing chunk that allows reversal.
					gameChunk.ReverseChunk();
				}

				if (gameChunk != null)
				{
					// The chunk's first platform must land on the bounce target lane. If its lane
					// differs, a buffer platform goes on the bounce lane with the same bounce
					// solution, and the chunk starts from the buffer instead.
					if (currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
						currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
					{
						if (platformLanes[currentPlatform.transform.GetChild(0).
						GetComponent<Bounce_Platform_Property>().bounceDestinationLane].xPosition !=
							platformLanes[gameChunk.platforms[0].lane].xPosition)
						{
						// Instantiate a new platform as a buffer to bounce the player to.
							GameObject bufferPlatform = Instantiate(platformPrefab,
							new Vector3(platformLanes[currentPlatform.transform.GetChild(0).
							GetComponent<Bounce_Platform_Property>().bounceDestinationLane].xPosition, 0f, 0f), Quaternion.identity);
							bufferPlatform.transform.FindChild("BackGraphic").GetComponent<Animator>().enabled = false;
							bufferPlatform.transform.FindChild("BugGraphic").GetComponent<Animator>().enabled = false;

							float time = rand.RandomFloat(1.89f, 2.09f);
							float height = rand.RandomFloat(3.99f, 4.99f);
							float newPlatY = currentPlatform.GetComponent<Platform>().latchPoint.transform.position.y + height;
							bufferPlatform.transform.position = new Vector3(bufferPlatform.transform.position.x, newPlatY, 0f);
							Vector2 initVel = Vector2.zero;
							initVel.x = 2 *
							(bufferPlatform.GetComponent<Platform>().latchPoint.transform.position.x -
								currentPlatform.GetComponent<Platform>().latchPoint.transform.position.x) / time;
							initVel.y =
								(bufferPlatform.GetComponent<Platform>().latchPoint.transform.position.y -
									currentPlatform.GetComponent<Platform>().latchPoint.transform.position.y - 0.5f *
									playerData.gravityScale * (0.5f * time) * (0.5f * time)) / (0.5f * time);
							currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().impulseForce =
							initVel.magnitude * playerData.totalMass;
							currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().direction =
							initVel.normalized;

							bufferPlatform.GetComponent<Platform>().platformIndex = instantiatedPlatforms.Count;
							bufferPlatform.GetComponent<Platform>().latchPtLocalOffset = bufferPlatform.GetComponent<Platform>().latchPoint.transform.localPosition;
							instantiatedPlatforms.Add(bufferPlatform);
							AddToBlock(bufferPlatform.transform);
							AddArt(bufferPlatform);
						}
					}
					else
					{
						bool instantiateBufferPlat = false;
						int bufferPlatformLane = 0;
						// Otherwise a buffer is inserted in two cases. If the previous platform is
						// a vine whose destination is within one lane of the chunk's first lane,
						// the buffer goes more than one lane from that destination. If the
						// previous destination equals the chunk's first lane, the buffer goes on
						// any other lane, redrawn until different.
						if (currentPlatform.CompareTag("Vine") && Mathf.Abs(currentPlatform.GetComponent<Platform>().destinationLane -
							gameChunk.platforms[0].lane) <= 1)
						{
							List<int> validLanes = new List<int>();
						// Choose the lane to put the platform in from the platformLanes variable.
							for (int i = 0; i < platformLanes.Count; i++)
							{
							// Check if the platform is more than 1 lane away from the target platform.
								if (currentPlatform.GetComponent<Platform>().destinationLane != i &&
								Mathf.Abs (currentPlatform.GetComponent<Platform>().destinationLane - i) > 1)
								{
									validLanes.Add(i);
								}
							}
							bufferPlatformLane = validLanes[rand.RandomInt(0, validLanes.Count - 1)];
							instantiateBufferPlat = true;
						}
						else if (currentPlatform.GetComponent<Platform>().destinationLane == gameChunk.platforms[0].lane)
						{
						// Instantiate a new platform as a buffer to bounce the player to.
							bufferPlatformLane = rand.RandomInt(0, platformLanes.Count - 1);
							while (bufferPlatformLane == gameChunk.platforms[0].lane)
							{
								bufferPlatformLane = rand.RandomInt(0, platformLanes.Count - 1);
							}

							instantiateBufferPlat = true;
						}
						if (instantiateBufferPlat)
						{
							GameObject bufferPlatform = Instantiate(platformPrefab,
							new Vector3(platformLanes[bufferPlatformLane].xPosition, 0f, 0f), Quaternion.identity);
							bufferPlatform.transform.FindChild("BackGraphic").GetComponent<Animator>().enabled = false;
							bufferPlatform.transform.FindChild("BugGraphic").GetComponent<Animator>().enabled = false;

							Vector3 latchPointOfCurrent = Vector3.zero;

							// The previous platform's latch: at its move target plus the slide or
							// platform latch offset when it moves, at its slide latch offset when
							// it slides, and otherwise at its latch's world position.
							if (currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>() &&
								currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
							{
								if (currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>() &&
									currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled)
								{
									latchPointOfCurrent = currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>
										().targetPointVector + currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointLocalOffset;
								}
								else
								{
									latchPointOfCurrent = currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>
										().targetPointVector + currentPlatform.GetComponent<Platform>().latchPoint.transform.localPosition;
								}
							}
							else if (currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>() &&
								currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled)
							{
								latchPointOfCurrent = currentPlatform.transform.position + currentPlatform.transform
									.GetChild(0).GetComponent<Sliding_Platform>().latchPointOffset;
							}
							else
							{
								latchPointOfCurrent = currentPlatform.GetComponent<Platform>().latchPoint.transform.position;
							}
							float yDifference = 0f;
							if (Mathf.Abs(bufferPlatformLane - currentPlatform.GetComponent<Platform>().destinationLane) <= 1)
							{
								yDifference = rand.RandomFloat(3.39f, 4.59f);
							}
							else
							{
								yDifference = rand.RandomFloat(3.19f, 3.79f);
							}
							float newPlatformLatchY = latchPointOfCurrent.y + yDifference;
							bufferPlatform.transform.position = new Vector3(bufferPlatform.transform.position.x, newPlatformLatchY -
											bufferPlatform.GetComponent<Platform>().latchPtLocalOffset.y, 0);

							// Buffer arcs rely only on the roll; they ignore minBugDist and leave
							// lastBugPos unchanged.
							if (rand.RandomInt(0, 5) > 3)
							{
								DrawBugs(latchPointOfCurrent,
								bufferPlatform.transform.position + bufferPlatform.GetComponent<Platform>().latchPtLocalOffset, 0.8f);
							}
							bufferPlatform.GetComponent<Platform>().platformIndex = instantiatedPlatforms.Count;
							bufferPlatform.GetComponent<Platform>().latchPtLocalOffset = bufferPlatform.GetComponent<Platform>().latchPoint.transform.localPosition;
							instantiatedPlatforms.Add(bufferPlatform);
							AddToBlock(bufferPlatform.transform);
							AddArt(bufferPlatform);
						}
					}
				}
			}

			// GenerateChunk attaches to the last platform, which is the buffer when one was added.
			if (gameChunk != null)
			{
				GenerateChunk(instantiatedPlatforms[instantiatedPlatforms.Count - 1], gameChunk);
			}

		}
	}

	/// <summary>
	/// Draws a Level Chunk end to end, based on the parameters set by LevelManager on the editor.
	/// Places platforms and obstacles using logic set in the level chunk class.
	/// </summary>
	/// <param name="currentPlatform">The platform the chunk branches out from.</param>
	/// <param name="gameChunk">LevelChunk to draw.</param>
	public void GenerateChunk(GameObject currentPlatform, Chunk gameChunk)
	{
		// All chunk platforms are created first and appended in chunk order, so their
		// platformIndex values are consecutive and a platform can refer to the next one (bounce
		// launch targets use platform + 1).
		List<GameObject> levelChunkPlatforms = new List<GameObject>();

		for (int platform = 0; platform < gameChunk.platforms.Count; platform++)
		{
			GameObject newPlat;

			if (gameChunk.platforms[platform].isVine)
			{
				newPlat = Instantiate(vinePrefab, Vector3.zero, Quaternion.identity);
			}

			else
			{
				newPlat = Instantiate(platformPrefab, Vector3.zero, Quaternion.identity);
			}

			newPlat.GetComponent<Platform>().platformIndex = instantiatedPlatforms.Count;
			newPlat.GetComponent<Platform>().latchPtLocalOffset = newPlat.GetComponent<Platform>().
				latchPoint.transform.localPosition;
			newPlat.GetComponent<Platform>().randCounter = rand.randCounter;

			instantiatedPlatforms.Add(newPlat);
			levelChunkPlatforms.Add(newPlat);
		}

		// Only the first platform is placed against the previous one, using the same bounce and
		// latch rules as MaximumYFromForce; every later chunk position is an offset from it.
		Vector3 latchPointOfCurrent = Vector3.zero;
		if (currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>() &&
			currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
		{
			latchPointOfCurrent = currentPlatform.GetComponent<Platform>().latchPoint.transform.position;
			float time = rand.RandomFloat(1.89f, 2.09f);
			float height = rand.RandomFloat(3.99f, 4.99f);
			float newPlatY = currentPlatform.GetComponent<Platform>().latchPoint.transform.position.y + height;
			levelChunkPlatforms[0].transform.position = new Vector3(platformLanes[currentPlatform.transform.GetChild(0).
					GetComponent<Bounce_Platform_Property>().bounceDestinationLane].xPosition, newPlatY, 0f);
			Vector2 initVel = Vector2.zero;
			if (levelChunkPlatforms[0].CompareTag("Vine"))
			{
				initVel.x = 2 *
				(levelChunkPlatforms[0].GetComponent<Platform>().latchPoint.transform.position.x -
				currentPlatform.GetComponent<Platform>().latchPoint.transform.position.x) / time;
				initVel.y =
				(levelChunkPlatforms[0].GetComponent<Platform>().latchPoint.transform.position.y -
					currentPlatform.GetComponent<Platform>().latchPoint.transform.position.y - 0.5f *
					playerData.gravityScale * (0.5f * time) * (0.5f * time)) / (0.5f * time);
			}
			else
			{
				initVel.x = 2 *
				(levelChunkPlatforms[0].GetComponent<Platform>().latchPoint.transform.position.x -
					currentPlatform.GetComponent<Platform>().latchPoint.transform.position.x) / time;
				initVel.y =
					(levelChunkPlatforms[0].GetComponent<Platform>().latchPoint.transform.position.y -
						currentPlatform.GetComponent<Platform>().latchPoint.transform.position.y - 0.5f *
						playerData.gravityScale * (0.5f * time) * (0.5f * time)) / (0.5f * time);
			}
			currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().impulseForce =
			initVel.magnitude * playerData.totalMass;
			currentPlatform.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().direction =
			initVel.normalized;
		}
		else
		{
			// The first platform always uses platforms[0].lane, whether or not it is marked
			// isOnLane.
			levelChunkPlatforms[0].transform.position = new Vector3(platformLanes[gameChunk.platforms[0].lane].xPosition, 0f, 0f);
			if (currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>() &&
				currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
			{
				if (currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>() &&
					currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled)
				{
					latchPointOfCurrent = currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>
						().targetPointVector + currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().latchPointLocalOffset;
				}
				else
				{
					latchPointOfCurrent = currentPlatform.transform.GetChild(0).GetComponent<Moving_Platform_Property>()
						.targetPointVector + currentPlatform.GetComponent<Platform>().latchPoint.transform.localPosition;
				}
			}
			else if (currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>() &&
				currentPlatform.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled)
			{
				latchPointOfCurrent = currentPlatform.transform.position + currentPlatform.transform
					.GetChild(0).GetComponent<Sliding_Platform>().latchPointOffset;
			}
			else if (currentPlatform.CompareTag("Vine"))
			{
				latchPointOfCurrent = currentPlatform.GetComponent<Platform>().latchPoint.transform.position;
			}
			else
			{
				latchPointOfCurrent = currentPlatform.GetComponent<Platform>().latchPoint.transform.position;
			}
			float yDifference = 0f;
			// Same rise ranges as single platforms: 3.39 to 4.59 within one lane, 3.19 to 3.79
			// beyond.
			if (Mathf.Abs(gameChunk.platforms[0].lane - currentPlatform.GetComponent<Platform>().destinationLane) <= 1)
			{
				yDifference = rand.RandomFloat(3.39f, 4.59f);
			}
			else
			{
				yDifference = rand.RandomFloat(3.19f, 3.79f);
			}
			float newPlatformLatchY = latchPointOfCurrent.y + yDifference;
			if (levelChunkPlatforms[0].CompareTag("Vine"))
			{
				levelChunkPlatforms[0].transform.position = new Vector3(levelChunkPlatforms[0].transform.position.x,
				newPlatformLatchY + Mathf.Abs(levelChunkPlatforms[0].GetComponent<Platform>().latchPoint.
					transform.localPosition.y), 0);
			}
			else
			{
				levelChunkPlatforms[0].transform.position = new Vector3(levelChunkPlatforms[0].transform.position.x,
				newPlatformLatchY - levelChunkPlatforms[0].GetComponent<Platform>().latchPtLocalOffset.y, 0);
			}
		}
		// Same bug rule as single platforms: a roll of 4 or 5, or a rise past minBugDist.
		if (rand.RandomInt(0, 5) > 3 || levelChunkPlatforms[0].transform.position.y > lastBugPos + minBugDist)
		{
			DrawBugs(latchPointOfCurrent, levelChunkPlatforms[0].transform.position +
				levelChunkPlatforms[0].GetComponent<Platform> ().latchPtLocalOffset, 0.8f);
			lastBugPos = levelChunkPlatforms[0].transform.position.y;
		}
		AddToBlock(levelChunkPlatforms[0].transform);

		// Later platforms sit 2 * cameraYSize * normalizedStart.y above the first, so 1.0 is one
		// block height (16.6). Off-lane x lerps across lanes 0 to 3: normalizedStart (0.25, 0.5)
		// gives x ≈ -1.82 and a rise of 8.3.
		for (int plat = 1; plat < levelChunkPlatforms.Count; plat++)
		{
			float xPos = Mathf.Lerp(platformLanes[0].xPosition, platformLanes[3].xPosition, gameChunk.platforms[plat].normalizedStart.x);
			float yPos = 2 * cameraYSize * gameChunk.platforms[plat].normalizedStart.y;
			if (gameChunk.platforms[plat].isOnLane)
			{
				levelChunkPlatforms[plat].transform.position = new Vector3(platformLanes[gameChunk.platforms[plat].lane].xPosition,
					levelChunkPlatforms[0].transform.position.y + yPos, 0f);
				// Only on-lane platforms get a destinationLane here; off-lane ones keep whatever
				// value they already had.
				levelChunkPlatforms[plat].GetComponent<Platform>().destinationLane = gameChunk.platforms[plat].lane;
			}
			else
			{
				levelChunkPlatforms[plat].transform.position = new Vector3(xPos,
					levelChunkPlatforms[0].transform.position.y + yPos, 0);
			}
			AddToBlock(levelChunkPlatforms[plat].transform);
		}

		for (int platform = 0; platform < levelChunkPlatforms.Count; platform++)
		{ // Init platforms from chunk script
			// A friend platform gets Friend_Platform_Property on its first child, and a friend
			// placed at friendNormPos, measured from the first platform like the other chunk
			// positions.
			if (gameChunk.platforms[platform].isFriendPlatform)
			{
				levelChunkPlatforms[platform].transform.GetChild(0).gameObject.AddComponent<Friend_Platform_Property>();
				levelChunkPlatforms[platform].transform.GetChild(0).gameObject.
					GetComponent<Friend_Platform_Property>().georgeVictoryAnim = georgeVictoryAnim;
				levelChunkPlatforms[platform].transform.GetChild(0).gameObject.
					GetComponent<Friend_Platform_Property>().georgeNormalAnim = georgeNormalAnim;

				float xPos = Mathf.Lerp(platformLanes[0].xPosition, platformLanes[3].xPosition, gameChunk.platforms[platform].friendNormPos.x);
				float yPos = 2 * cameraYSize * gameChunk.platforms[platform].friendNormPos.y;

				Vector3 friendPos = new Vector3(xPos, levelChunkPlatforms[0].transform.position.y + yPos, 0f);
				GameObject buddyPrefab = null;

				// gameChunk.friend must be one of these four cases; otherwise buddyPrefab stays
				// null when it is used below.
				switch (gameChunk.friend)
				{
				case Friend_Platform_Property.Buddy.Ape:
					buddyPrefab = Instantiate(friends[0], friendPos, Quaternion.identity);
					break;
				case Friend_Platform_Property.Buddy.Shep:
					buddyPrefab = Instantiate(friends[1], friendPos, Quaternion.identity);
					break;
				case Friend_Platform_Property.Buddy.Tookie:
					buddyPrefab = Instantiate(friends[2], friendPos, Quaternion.identity);
					break;
				case Friend_Platform_Property.Buddy.Magnolia:
					buddyPrefab = Instantiate(friends[3], friendPos, Quaternion.identity);
					break;
				}

				levelChunkPlatforms[platform].transform.GetChild(0).gameObject.
					GetComponent<Friend_Platform_Property>().currentBuddy = gameChunk.friend;
				levelChunkPlatforms[platform].transform.GetChild(0).gameObject.
					GetComponent<Friend_Platform_Property>().friendAnim = buddyPrefab.transform.GetChild(0)
					.GetComponent<Animator>();

				AddToBlock(buddyPrefab.transform);
				AddArt(buddyPrefab);

				// A bare object one orthographic camera size below the friend platform carries
				// FriendSoundCheck for this friend.
				GameObject check = new GameObject();
				check.transform.position = new Vector3(0f, levelChunkPlatforms[platform].transform.position.y - Camera.main.orthographicSize);
				check.AddComponent<FriendSoundCheck>();
				check.GetComponent<FriendSoundCheck>().buddy = gameChunk.friend;
				AddToBlock(check.transform);

			}

			// Sliding chunk platforms: Left tilts +30 degrees with the indicator offset along
			// +right, and anything else tilts -30 with the offset along -right.
			if (gameChunk.platforms[platform].isSliding)
			{
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Sliding_Platform>().enabled = true;
				Vector3 latchPointWithoutSlide = levelChunkPlatforms[platform].GetComponent<Platform>().latchPoint.transform.position;

				Vector3 offset = Vector3.zero;
				if (gameChunk.platforms[platform].slideDirection == PlatformChunk.SlideDirection.Left)
				{
					levelChunkPlatforms[platform].transform.Rotate(new Vector3(0f, 0f, 30f));
					offset = 0.6f * levelChunkPlatforms[platform].transform.right;
				}
				else
				{
					levelChunkPlatforms[platform].transform.Rotate(new Vector3(0f, 0f, -30f));
					offset = -0.6f * levelChunkPlatforms[platform].transform.right;
				}

				// useGlobalDifficulty chooses between the difficulty lerp and the chunk's own
				// fixed value; the same switch applies to move speed and flip time below.
				if (gameChunk.useGlobalDifficulty)
				{
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Sliding_Platform>().slideSpeed =
												Mathf.Lerp(levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Sliding_Platform>().minSlideSpeed,
						levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Sliding_Platform>().maxSlideSpeed, difficultyScale);
				}
				else
				{
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Sliding_Platform>().slideSpeed =
					gameChunk.platforms[platform].slideSpeed;
		    	}
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Sliding_Platform>().slideDirIndicatorVector =
				latchPointWithoutSlide + offset - levelChunkPlatforms[platform].transform.position;
			}

			if (gameChunk.platforms[platform].isMoving)
			{
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled = true;
				float xPos = 0f;
				// Move targets use the same normalized frame as platform starts, relative to the
				// first platform.
				float yPos = 2 * cameraYSize * gameChunk.platforms[platform].normalizedTarget.y;
				if (gameChunk.platforms[platform].isTargetOnLane)
				{
					xPos = platformLanes[gameChunk.platforms[platform].targetLane].xPosition;
				}
				else
				{
					xPos = Mathf.Lerp(platformLanes[0].xPosition, platformLanes[3].xPosition, gameChunk.platforms[platform].normalizedTarget.x);
				}
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Moving_Platform_Property>().targetPointVector =
				new Vector3(xPos, levelChunkPlatforms[0].transform.position.y + yPos, 0f);

				if (gameChunk.useGlobalDifficulty)
				{
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Moving_Platform_Property>().speed =
												Mathf.Lerp (levelChunkPlatforms [platform].transform.GetChild (0).GetComponent<Moving_Platform_Property>().minSpeed,
						levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Moving_Platform_Property>().maxSpeed, difficultyScale);
				}
				else
				{
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Moving_Platform_Property>().speed = 
						gameChunk.platforms[platform].moveSpeed;
				}
				// Offset BugGraphic to match the new layer ordering.
				levelChunkPlatforms[platform].transform.FindChild("BackGraphic").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				levelChunkPlatforms[platform].AddComponent<LoopSoundCheck>();
				levelChunkPlatforms[platform].transform.FindChild("BackGraphic").GetComponent<AudioSource>().enabled = true;
			}
			else if (levelChunkPlatforms[platform].CompareTag("Platform"))
			{
				levelChunkPlatforms[platform].transform.FindChild("BackGraphic").GetComponent<AudioSource>().enabled = false;
				levelChunkPlatforms[platform].transform.FindChild("BackGraphic").GetComponent<Animator>().enabled = false;
				levelChunkPlatforms[platform].transform.FindChild("BugGraphic").GetComponent<Animator>().enabled = false;
			}

			if (gameChunk.platforms[platform].isBouncy)
			{
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled = true;

				// Solves the bounce so the player lands on the next chunk platform in
				// bounceDuration, with the same half-time formula as single platforms. The last
				// platform of a chunk cannot use this, since it has no platform + 1.
				if (gameChunk.platforms[platform].launchToNextPlatform)
				{
					float time = gameChunk.platforms[platform].bounceDuration;
					float height = levelChunkPlatforms[platform + 1].GetComponent<Platform>().latchPoint.transform.position.y -
						levelChunkPlatforms[platform].GetComponent<Platform>().latchPoint.transform.position.y;
					Vector2 initVel = Vector2.zero;
					initVel.x = 2 *
					(levelChunkPlatforms[platform + 1].GetComponent<Platform>().latchPoint.transform.position.x -
					levelChunkPlatforms[platform].GetComponent<Platform>().latchPoint.transform.position.x) / time;
					initVel.y =
					(height - 0.5f * playerData.gravityScale * (0.5f * time) * (0.5f * time)) / (0.5f * time);
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Bounce_Platform_Property>().impulseForce =
					initVel.magnitude * playerData.totalMass;
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Bounce_Platform_Property>().direction = initVel.normalized;
				}

				else
				{
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Bounce_Platform_Property>().impulseForce =
					gameChunk.platforms[platform].impulseForce;
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Bounce_Platform_Property>().direction =
					gameChunk.platforms[platform].bounceDirection.normalized;
				}
							
				// Mathf.Sign returns 1 for 0, so a vertical or rightward bounce tilts -30 degrees
				// and a leftward one +30.
				if (Mathf.Sign(levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Bounce_Platform_Property>().
					direction.x) > 0f)
				{ //Better to flip the direction and flip the platform
					levelChunkPlatforms[platform].transform.Rotate(new Vector3(0f, 0f, -30f));
				}
				else
				{
					levelChunkPlatforms[platform].transform.Rotate(new Vector3(0f, 0f, 30f));
				}
			}

			if (gameChunk.platforms[platform].isFlipping)
			{
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>().enabled = true;
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeRed = LevelManager.Instance.sprites[(int)gameArt].spikeRed;
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeRedHighlight = LevelManager.Instance.sprites[(int)gameArt].spikeRedHighlight;
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeYellow = LevelManager.Instance.sprites[(int)gameArt].spikeYellow;
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeYellowHighlight = LevelManager.Instance.sprites[(int)gameArt].spikeYellowHighlight;
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeGreen = LevelManager.Instance.sprites[(int)gameArt].spikeGreen;
				levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>().
					spikeGreenHighlight = LevelManager.Instance.sprites[(int)gameArt].spikeGreenHighlight;

				if ((gameChunk.useGlobalDifficulty))
				{
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>()
						.cycleTime = Mathf.Lerp(levelChunkPlatforms[platform].transform.GetChild(0).GetComponent
						<Flip_Platform_Property>().maxCycleTime, levelChunkPlatforms[platform].transform.GetChild(0).
						GetComponent<Flip_Platform_Property>().minCycleTime, difficultyScale);
				}

				else
				{
					levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>()
					.cycleTime = gameChunk.platforms[platform].flipDuration;
				}

                levelChunkPlatforms[platform].transform.GetChild(0).GetComponent<Flip_Platform_Property>().SetFlipOffset(gameChunk.platforms[platform].flipOffset);
			}

			// Chunk power-ups always use the chunk's powerUp; isPowerUpChunk marks those placed by
			// power-up chunks.
			if (gameChunk.platforms[platform].isPowerUp)
			{
				Vector3 powerUpPos = levelChunkPlatforms[platform].transform.position +
				0.9f * levelChunkPlatforms[platform].transform.up;
				GameObject powerup = Instantiate(powerUpPrefab,
				powerUpPos, Quaternion.identity);
				powerup.GetComponent<LevelPowerUpTrigger>().targetBehavior = 
				gameChunk.powerUp.ToString();
				powerup.transform.parent = levelChunkPlatforms[platform].transform;
				levelChunkPlatforms[platform].transform.GetChild(0).
				gameObject.AddComponent<Activate_Powerup_Property>();
				levelChunkPlatforms[platform].transform.GetChild(0).
				GetComponent<Activate_Powerup_Property>().myPowerup =
				powerup.GetComponent<LevelPowerUpTrigger>();

				if (gameChunk.chunkType == Chunk.ChunkType.PowerUp)
				{
					powerup.GetComponent<LevelPowerUpTrigger>().isPowerUpChunk = true;
				}
			}
			// AddArt runs after all behaviour setup because it reads the rotation and enabled
			// components.
			AddArt(levelChunkPlatforms[platform]);
		}

		// Arcs go from each flagged platform to the next one; the flag on the last platform is
		// never read.
		for (int i = 0; i < levelChunkPlatforms.Count - 1; i++)
		{
			if (gameChunk.platforms[i].drawBugsFromThis)
			{
				DrawBugs(levelChunkPlatforms[i].transform.position + levelChunkPlatforms[i].
					GetComponent<Platform> ().latchPtLocalOffset, levelChunkPlatforms[i + 1].transform.position +
					levelChunkPlatforms[i + 1].GetComponent<Platform> ().latchPtLocalOffset, 0.8f);
			}
		}

		// The layers are raised to the chunk's top platform.
		DrawWalls(levelChunkPlatforms[levelChunkPlatforms.Count - 1].transform.position.y);
		DrawBackground(levelChunkPlatforms[levelChunkPlatforms.Count - 1].transform.position.y);
		if (gameArt != LevelManager.LevelArt.Waterfall)
		{
			DrawParallaxing(levelChunkPlatforms[levelChunkPlatforms.Count - 1].transform.position.y);
			DrawStreaks(levelChunkPlatforms[levelChunkPlatforms.Count - 1].transform.position.y);
		}
		// With randomizeBugMovement each bug gets its own clock-based seed; otherwise every bug in
		// the set shares one.
		uint bugSeed = (uint)System.DateTime.Now.Ticks;
		for (int bug = 0; bug < gameChunk.bugPositions.Count; bug++)
		{
			float xPos = Mathf.Lerp(platformLanes[0].xPosition, platformLanes[3].xPosition, gameChunk.bugPositions[bug].x);
			float yPos = 2 * cameraYSize * gameChunk.bugPositions[bug].y;
			Vector3 bugPos = new Vector3(xPos, levelChunkPlatforms[0].transform.position.y + yPos, 0f);
			// this.bug is the prefab field; the loop counter named bug hides it.
			GameObject b = Instantiate(this.bug, bugPos, Quaternion.identity);
			if (gameChunk.randomizeBugMovement)
			{
				b.GetComponent<BugBehaviour>().seed = (uint)(bugSeed + bug);
			}
			else
			{
				b.GetComponent<BugBehaviour>().seed = bugSeed;
			}
			b.GetComponent<BugBehaviour>().InitializeSound();
			bugs.Add(b);
			AddToBlock(b.transform);
		}

		uint bugSeedTwo = (uint)System.DateTime.Now.Ticks;
		// The second set of positions uses the same prefab, worth 5 points and recoloured, with
		// its own clock-based seed.
		for (int bug = 0; bug < gameChunk.purpleBugPositions.Count; bug++)
		{
			float xPos = Mathf.Lerp(platformLanes[0].xPosition, platformLanes[3].xPosition, gameChunk.purpleBugPositions[bug].x);
			float yPos = 2 * cameraYSize * gameChunk.purpleBugPositions[bug].y;
			Vector3 bugPos = new Vector3(xPos, levelChunkPlatforms[0].transform.position.y + yPos, 0f);
			GameObject b = Instantiate(this.bug, bugPos, Quaternion.identity);
			if (gameChunk.randomizeBugMovement)
			{
				b.GetComponent<BugBehaviour>().seed = (uint)(bugSeedTwo + bug);
			}
			else
			{
				b.GetComponent<BugBehaviour>().seed = bugSeedTwo;
			}
			b.GetComponent<BugBehaviour>().InitializeSound();
			b.GetComponent<IsCollectible>().scoreToAdd = 5f;
			b.GetComponent<SpriteRenderer>().color = Color.yellow;
			b.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(3, 120, 203, 255);
			bugs.Add(b);
			AddToBlock(b.transform);
		}

		// Obstacles use the same normalized frame as platforms; onLane swaps the lerped x for a
		// lane x.
		for (int obstacleNo = 0; obstacleNo < gameChunk.obstacles.Count; obstacleNo++)
		{
			float xPos = Mathf.Lerp(platformLanes[0].xPosition, platformLanes[3].xPosition, gameChunk.obstacles[obstacleNo].normalizedPos.x);
			float yPos = 2 * cameraYSize * gameChunk.obstacles[obstacleNo].normalizedPos.y;
			Vector3 obstaclePos = Vector3.zero;
			if (gameChunk.obstacles[obstacleNo].onLane)
			{
				obstaclePos = new Vector3(platformLanes[gameChunk.obstacles[obstacleNo].laneNumber].xPosition,
					levelChunkPlatforms[0].transform.position.y + yPos, 0f);
			}
			else
			{
				obstaclePos = new Vector3(xPos, levelChunkPlatforms[0].transform.position.y + yPos, 0f);
			}
			GameObject o = Instantiate(obstaclePrefab, obstaclePos, Quaternion.identity);
			o.transform.GetChild(0).GetComponent<ObstacleProperty>().topFace = gameChunk.obstacles[obstacleNo].topFace;
			o.transform.GetChild(0).GetComponent<ObstacleProperty>().bottomFace = gameChunk.obstacles[obstacleNo].bottomFace;
			o.transform.GetChild(0).GetComponent<ObstacleProperty>().initialZRotation = gameChunk.obstacles[obstacleNo].initialZRotation;
			if (gameChunk.obstacles[obstacleNo].isMoving)
			{
				o.transform.GetChild(0).GetComponent<ObstacleProperty>().isMoving = true;
				float xPosTarget = 0f;
				float yPosTarget = 2 * cameraYSize * gameChunk.obstacles[obstacleNo].normalizedTarget.y;
				if (gameChunk.obstacles[obstacleNo].isTargetOnLane)
				{
					xPosTarget = platformLanes[gameChunk.obstacles[obstacleNo].targetLane].xPosition;
				}
				else
				{
					xPosTarget = Mathf.Lerp(platformLanes[0].xPosition, platformLanes[3].xPosition, gameChunk.obstacles[obstacleNo].normalizedTarget.x);
				}
				Vector3 obstacleTargetPos = new Vector3(xPosTarget, levelChunkPlatforms[0].transform.position.y + yPosTarget, 0f);
				o.transform.GetChild(0).GetComponent<ObstacleProperty>().targetPoint = obstacleTargetPos;
				o.transform.GetChild(0).GetComponent<ObstacleProperty>().speed = gameChunk.obstacles[obstacleNo].speed;
			}
			if (gameChunk.obstacles[obstacleNo].isRotating)
			{
				o.transform.GetChild(0).GetComponent<ObstacleProperty>().isSpinning = true;
				o.transform.GetChild(0).GetComponent<ObstacleProperty>().angularSpeed = gameChunk.obstacles[obstacleNo].angularSpeed;
			}
			AddArt(o);
			AddToBlock(o.transform);
		}

		for (int chunk = 0; chunk < gameChunk.chunkTexts.Count; chunk++)
		{
			float xPos = Mathf.Lerp(platformLanes[0].xPosition, platformLanes[3].xPosition, gameChunk.chunkTexts[chunk].normalizedPos.x);
			float yPos = 2 * cameraYSize * gameChunk.chunkTexts[chunk].normalizedPos.y;
			Vector3 textPos = Vector3.zero;
			if (gameChunk.chunkTexts[chunk].isOnLane)
			{
				textPos = new Vector3(platformLanes[gameChunk.chunkTexts[chunk].laneNumber].xPosition,
					levelChunkPlatforms[0].transform.position.y + yPos, 0f);
			}
			else
			{
				textPos = new Vector3(xPos, levelChunkPlatforms[0].transform.position.y + yPos, 0f);
			}

			GameObject t = Instantiate(chunkText, textPos, Quaternion.identity);

			string displayText = gameChunk.chunkTexts[chunk].text;

			// "___" in a chunk text marks a line break.
			displayText = displayText.Replace("___", "\n");
			t.GetComponent<TextMesh>().text = displayText;
			t.GetComponent<MeshRenderer>().sortingOrder = 2;
			t.GetComponent<TextMesh>().color = GameManager.Instance.GetCurrentColor();
			// The last text of the chunk named TutStart stays white instead of taking the current
			// color.
			if(gameChunk.chunkName == "TutStart" && chunk == gameChunk.chunkTexts.Count - 1)
			{
				t.GetComponent<TextMesh>().color = Color.white;
			}
			if (gameChunk.chunkTexts[chunk].hasArrow)
			{
				// The arrow sits beside the text, offset by the text's half width plus 0.5, and
				// the offset is negated for Left.
				Vector3 arrowOffset = t.GetComponent<MeshRenderer>().bounds.extents + new Vector3(0.5f, 0);

				GameObject tArrow = Instantiate(playerData.arrow, textPos, Quaternion.identity);
				if (gameChunk.chunkTexts[chunk].pos == ChunkText.ArrowPosition.Left)
				{
					arrowOffset.x = -arrowOffset.x;
				}
				tArrow.transform.position += new Vector3(arrowOffset.x, 0f, 0f);
				// The authored arrowZRotation is offset by 90 degrees.
				tArrow.transform.rotation = Quaternion.Euler(0, 0, gameChunk.chunkTexts[chunk].arrowZRotation + 90);
				tArrow.GetComponent<SpriteRenderer>().sortingOrder = 2;
				// Arrows and texts are both tracked so that OnGeorgeDeath can destroy them.
				chunkTexts.Add(tArrow);
				AddToBlock(tArrow.transform);
			}
			chunkTexts.Add(t);
			AddToBlock(t.transform);
		}

		// An obstacle chunk leaves an ObstacleCheck object at its top platform's height carrying
		// the chunk's difficulty. Each chunk type then sets its once-per-run flag.
		if (gameChunk.chunkType == Chunk.ChunkType.Obstacle)
		{
			GameObject obstacle = new GameObject();
			obstacle.name = "ObstacleCheck";
			obstacle.transform.position =
				levelChunkPlatforms[levelChunkPlatforms.Count - 1].transform.position.y * Vector3.up;
			obstacle.AddComponent<ObstacleChunkCheck> ().obstacleDifficulty = gameChunk.chunkDifficulty;
			AddToBlock (obstacle.transform);
			obstacleChunkSpawned = true;
		}

		else if (gameChunk.chunkType == Chunk.ChunkType.PowerUp)
		{
			powerUpChunkSpawned = true;
		}

		else if (gameChunk.chunkType == Chunk.ChunkType.Friend)
		{
			friendChunkSpawned = true;
		}

		if (gameType == GameType.ChunkTest)
		{
			// Create a platform if in Chunk Test mode.
			Vector3 hackPlatformPos = new Vector3(0.5f, levelChunkPlatforms[levelChunkPlatforms.Count - 1].transform.position.y + 5, 0f);
			// In ChunkTest a plain platform 5 units above the chunk's top becomes the last
			// platform, so the next call extends from it; it is not added to a block.
			GameObject hackPlatform = Instantiate(platformPrefab, hackPlatformPos, Quaternion.identity);
			hackPlatform.GetComponent<Platform>().platformIndex = instantiatedPlatforms.Count;
			instantiatedPlatforms.Add(hackPlatform);
			AddArt(hackPlatform);
		}
		// Counts toward maxChunksPerDifficulty, including the opening chunk placed from Start or
		// Reset.
		chunksDrawn++;
	}

	public void DrawWalls(float platformYPos)
	{
		// A column's top is its last segment's centre plus half its sprite height, so both lists
		// must be non-empty.
		float wallRightY = rightWall[rightWall.Count - 1].transform.position.y + rightWall[rightWall.Count - 1].GetComponent<SpriteRenderer>().bounds.extents.y;
		float wallLeftY = leftWall[leftWall.Count - 1].transform.position.y + leftWall[leftWall.Count - 1].GetComponent<SpriteRenderer>().bounds.extents.y;
		// Each pass stacks a new segment with its bottom on the old top, then re-reads both tops.
		// The right column grows while strictly below the platform; the left one also grows when
		// exactly level.
		while (platformYPos > wallLeftY || platformYPos > wallRightY)
		{
			if (platformYPos > wallRightY)
			{
				GameObject newRightWall = Instantiate(rightWallPrefab, Vector3.zero, Quaternion.identity);
				newRightWall.GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].wall;
				newRightWall.transform.position = new Vector3(cameraXSize, wallRightY +
				newRightWall.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
				if (gameArt == LevelManager.LevelArt.Thicket)
				{
					newRightWall.GetComponent<Death_Trigger>().deathVelocityThreshold = 0f;
					newRightWall.GetComponent<Death_Trigger>().isThicket = true;
				}
				// A 1.5-wide box collider is shifted inward by its half width, divided by the x
				// scale to give local units: negative x on the right wall, positive on the left.
				newRightWall.AddComponent<BoxCollider2D>();
				Vector2 size = newRightWall.GetComponent<BoxCollider2D>().size;
				size.x = 1.5f;
				newRightWall.GetComponent<BoxCollider2D>().size = size;

				newRightWall.GetComponent<BoxCollider2D>().offset = new Vector2(-newRightWall.
					GetComponent<BoxCollider2D>().bounds.extents.x / newRightWall.transform.localScale.x, 0f);
				AddToBlock(newRightWall.transform);
				rightWall.Add(newRightWall);
				AddArt(newRightWall);
				// On wide screens Waterfall adds a filler 1.5 units outside each new segment,
				// mirrored, flipped vertically and stretched 1.25 times in x.
				if (wideScreen && gameArt == LevelManager.LevelArt.Waterfall)
				{
					GameObject wallFillerLeft = Instantiate(wallFillerPrefab, newRightWall.transform.position, Quaternion.identity);
					wallFillerLeft.transform.position += 1.5f * Vector3.right;
					wallFillerLeft.transform.localScale = new Vector3(1.25f * -wallFillerLeft.transform.localScale.x,
					-wallFillerLeft.transform.localScale.y,
					wallFillerLeft.transform.localScale.z);
					AddToBlock(wallFillerLeft.transform);
					AddArt(wallFillerLeft);
				}
			}
			if (platformYPos >= wallLeftY)
			{
				GameObject newLeftWall = Instantiate(leftWallPrefab, Vector3.zero, Quaternion.identity);
				newLeftWall.GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].wall;
				newLeftWall.transform.position = new Vector3(-cameraXSize, wallLeftY +
				newLeftWall.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
				if (gameArt == LevelManager.LevelArt.Thicket)
				{
					newLeftWall.GetComponent<Death_Trigger>().deathVelocityThreshold = 0f;
					newLeftWall.GetComponent<Death_Trigger>().isThicket = true;
				}
				newLeftWall.AddComponent<BoxCollider2D>();
				Vector2 size = newLeftWall.GetComponent<BoxCollider2D>().size;
				size.x = 1.5f;
				newLeftWall.GetComponent<BoxCollider2D>().size = size;
				newLeftWall.GetComponent<BoxCollider2D>().offset = new Vector2(newLeftWall.
					GetComponent<BoxCollider2D>().bounds.extents.x / newLeftWall.transform.localScale.x, 0f);
				AddToBlock(newLeftWall.transform);
				leftWall.Add(newLeftWall);
				AddArt(newLeftWall);
				if (wideScreen && gameArt == LevelManager.LevelArt.Waterfall)
				{
					GameObject wallFillerRight = Instantiate(wallFillerPrefab, newLeftWall.transform.position, Quaternion.identity);
					wallFillerRight.transform.position -= 1.5f * Vector3.right;
					wallFillerRight.transform.localScale = new Vector3(1.25f * -wallFillerRight.transform.localScale.x,
					-wallFillerRight.transform.localScale.y,
					wallFillerRight.transform.localScale.z);
					AddToBlock(wallFillerRight.transform);
					AddArt(wallFillerRight);
				}               
			}
			wallRightY = rightWall[rightWall.Count - 1].transform.position.y + rightWall[rightWall.Count -
				1].GetComponent<SpriteRenderer>().bounds.extents.y;
			wallLeftY = leftWall[leftWall.Count - 1].transform.position.y + leftWall[leftWall.Count -
				1].GetComponent<SpriteRenderer>().bounds.extents.y;
		}
	}

	public void DrawBackground(float platformYPos)
	{
		// Stacks centre tiles until the top of the last one is above platformYPos.
		float backgroundY = backgrounds[backgrounds.Count - 1].transform.position.y + backgrounds[backgrounds.Count - 1].GetComponent<SpriteRenderer>().bounds.extents.y;
		while (platformYPos > backgroundY)
		{
			GameObject newBackground = Instantiate(backgroundPrefab, Vector3.zero, Quaternion.identity);
			// Tiles alternate: after a backgroundBottom comes a backgroundTop, and after anything
			// else a bottom.
			if (backgrounds[backgrounds.Count - 1].GetComponent<SpriteRenderer>().sprite == LevelManager.Instance.sprites[(int)gameArt].backgroundBottom)
			{
				newBackground.GetComponent<SpriteRenderer>().sprite =
				LevelManager.Instance.sprites[(int)gameArt].backgroundTop;
			}
			else
			{
				newBackground.GetComponent<SpriteRenderer>().sprite =
				LevelManager.Instance.sprites[(int)gameArt].backgroundBottom;
			}
			// The new tile's bottom edge rests on the previous top.
			newBackground.transform.position = new Vector3(0f, backgroundY +
			newBackground.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
			if (gameArt == LevelManager.LevelArt.Thicket)
			{
				newBackground.transform.localScale = new Vector3(.7377779f, .7377779f, .7377779f);
			}
			AddToBlock(newBackground.transform);
			backgrounds.Add(newBackground);
			AddArt(newBackground);
			backgroundY = backgrounds[backgrounds.Count - 1].transform.position.y + backgrounds[backgrounds.Count - 1].GetComponent<SpriteRenderer>().bounds.extents.y;
			// Wide screens add copies one tile width to each side; they are not stored in
			// backgrounds, and during a transition they draw one sorting step lower.
			if (wideScreen)
			{
				GameObject leftBackground = Instantiate(newBackground, new Vector3(-backgrounds[backgrounds.Count - 1].GetComponent<SpriteRenderer>().bounds.size.x, newBackground.transform.position.y, 0f), Quaternion.identity);
				GameObject rightBackground = Instantiate(newBackground, new Vector3(backgrounds[backgrounds.Count - 1].GetComponent<SpriteRenderer>().bounds.size.x, newBackground.transform.position.y, 0f), Quaternion.identity);
				if (gameArt == LevelManager.LevelArt.Sideways)
				{
					leftBackground.transform.localScale = new Vector3(-leftBackground.transform.localScale.x, leftBackground.transform.localScale.y, leftBackground.transform.localScale.z);
					rightBackground.transform.localScale = new Vector3(-rightBackground.transform.localScale.x, rightBackground.transform.localScale.y, rightBackground.transform.localScale.z);
				}
				if (transitionReady)
				{
					SpriteRenderer leftS = leftBackground.GetComponent<SpriteRenderer>();
					leftS.sortingOrder = leftS.sortingOrder - 1;
					SpriteRenderer rightS = rightBackground.GetComponent<SpriteRenderer>();
					rightS.sortingOrder = rightS.sortingOrder - 1;
				}
				AddToBlock(leftBackground.transform);
				AddArt(leftBackground);
				AddToBlock(rightBackground.transform);
				AddArt(rightBackground);
			}
		}
	}

	public void DrawStreaks(float platformYPos)
	{
		// Uses the last streak's centre, not its top, as the running height.
		float lightStreakY = lightStreaks[lightStreaks.Count - 1].transform.position.y;
		while (platformYPos > lightStreakY)
		{
			// While a transition is pending, no streak is added once the last one is above
			// transitionHeight - 8.
			if (performTransition && lightStreakY > transitionHeight - 8f)
			{
				break;
			}

			// Each new streak rises 0.31 to 0.59 times the prefab's sprite half height, and gets a
			// random y scale and a z angle of 38.01 to 50.26 degrees.
			float streakAdd = rand.RandomFloat(0.31f, 0.59f);
			Vector3 lightStreakPos = new Vector3(0f, lightStreakY + streakAdd * lightStreakPrefab.
				GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
			GameObject newStreak = Instantiate(lightStreakPrefab, lightStreakPos, Quaternion.identity);
			if (gameArt == LevelManager.LevelArt.Thicket)
			{
				// Keeps the new streak's own alpha but replaces its color with the Thicket tint.
				thicketStreakColor.a = newStreak.GetComponent<SpriteRenderer>().color.a;
				newStreak.GetComponent<SpriteRenderer>().color = thicketStreakColor;
			}
			Vector3 streakScale = new Vector3(newStreak.transform.localScale.x, rand.RandomFloat(0.15f, 0.5f),
				newStreak.transform.localScale.z);
			newStreak.transform.localScale = streakScale;
			newStreak.transform.localEulerAngles = new Vector3(newStreak.transform.rotation.x,
				newStreak.transform.rotation.x, rand.RandomFloat(38.01f, 50.26f));
			AddToBlock(newStreak.transform);
			lightStreaks.Add(newStreak);
			AddArt(newStreak);
			lightStreakY = lightStreaks[lightStreaks.Count - 1].transform.position.y;
		}
	}

	public void DrawParallaxing(float platformYPos)
	{
		// Adds parallax objects 3 units apart, alternating sides, until the last one's y is above
		// platformYPos.
		Vector3 parallaxPos = parallaxObjects[parallaxObjects.Count - 1].transform.position;
		while (platformYPos > parallaxPos.y)
		{
			// Same transition limit as DrawStreaks.
			if (performTransition && parallaxPos.y > transitionHeight - 8)
			{
				break;
			}

			parallaxPos = parallaxObjects[parallaxObjects.Count - 1].transform.position;
			int index = rand.RandomInt(0, LevelManager.Instance.sprites[(int)gameArt].parallaxing.Count - 1);
			GameObject newParallaxObject = Instantiate(parallaxPrefab, Vector3.zero, Quaternion.identity);
			newParallaxObject.GetComponent<SpriteRenderer>().sprite =
			LevelManager.Instance.sprites[(int)gameArt].parallaxing[index];
			// After an object at exactly x -5.5 the next goes to 5.5; any other x sends it to
			// -5.5, mirrored.
			if (parallaxPos.x == -5.5f)
			{
				newParallaxObject.transform.position = new Vector3(5.5f, parallaxPos.y + 3, 0f);
			}
			else
			{
				newParallaxObject.transform.position = new Vector3(-5.5f, parallaxPos.y + 3, 0f);
				Vector3 newLocalScale = newParallaxObject.transform.localScale;
				Vector3 flippedLocalScale = new Vector3(-newLocalScale.x, newLocalScale.y, newLocalScale.z);
				newParallaxObject.transform.localScale = flippedLocalScale;
			}
			// Speed is random between BackgroundParallax's min and max, one rand draw per object.
			float speed = rand.RandomFloat(newParallaxObject.GetComponent<BackgroundParallax>().minSpeed,
				newParallaxObject.GetComponent<BackgroundParallax>().maxSpeed);
			newParallaxObject.GetComponent<BackgroundParallax>().speed = speed;
			AddToBlock(newParallaxObject.transform);
			parallaxObjects.Add(newParallaxObject);
			AddArt(newParallaxObject);
			parallaxPos = parallaxObjects[parallaxObjects.Count - 1].transform.position;
		}
	}

	public void AddArt(GameObject worldObject)
	{
		// Skins the object by tag for the current gameArt and time of day; tags with no case are
		// left unchanged. For platforms it also draws sprite indices from rand, so it takes part
		// in the seeded sequence.
		bool setDay = false;
		if (GameManager.Instance.timeMode == GameManager.TimeMode.Day)
		{
			setDay = true;
		}
		else
		{
			setDay = false;
		}

		switch(worldObject.tag)
		{
		case "Platform":
			// Platforms need Bounce_Platform_Property, Moving_Platform_Property and
			// Sliding_Platform on their first child, and children named Graphic, BackGraphic,
			// BugGraphic, NightHighlight and Bat.
			if (worldObject.transform.GetChild(0).GetComponent<Bounce_Platform_Property>().enabled)
			{
				worldObject.transform.FindChild("Graphic").GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].bounce;
				worldObject.transform.FindChild("NightHighlight").GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].bounceHighlight;
			}
			else
			{
				worldObject.transform.FindChild("Graphic").GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].normal;
				worldObject.transform.FindChild("NightHighlight").GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].normalHighlight;
			}
			bool isRotated = false;
			bool isLeftRot = false;
			// Any z rotation counts as tilted, and exactly 330 degrees (a -30 tilt as
			// localEulerAngles reports it) marks a left tilt.
			if (worldObject.transform.localEulerAngles.z != 0)
			{
				isRotated = true;
				if (worldObject.transform.localEulerAngles.z == (360 - 30))
				{
					isLeftRot = true;
				}
			}
			bool flip = false;
			bool flipped = false;
			bool st = false;
			Sprite s = null;
			// Outer lanes: a tilted platform gets an outer sliding sprite, mirrored on lane 0 and
			// marked flipped on lane 3; an untilted one gets an outer stationary sprite, mirrored
			// on lane 0.
			if (worldObject.transform.position.x == platformLanes[0].xPosition || worldObject.transform.position.x == platformLanes[3].xPosition)
			{
				if (isRotated)
				{
					int index = rand.RandomInt(0, LevelManager.Instance.sprites[(int)gameArt].
						outerSlidingLeft.Count - 1);
					s = LevelManager.Instance.sprites[(int)gameArt].outerSlidingLeft[index];
					if (worldObject.transform.position.x == platformLanes[0].xPosition)
					{
						flip = true;
						flipped = false;
					}
					else
					{
						flip = false;
						flipped = true;
					}
				}
				else
				{
					int index = rand.RandomInt(0, LevelManager.
						Instance.sprites[(int)gameArt].outerStationary.Count - 1);
					s = LevelManager.Instance.sprites[(int)gameArt].outerStationary[index];
					if (worldObject.transform.position.x == platformLanes[0].xPosition)
					{
						flip = true;
					}
				}
			}
			else if ((worldObject.transform.position.x > platformLanes[0].xPosition &&
				worldObject.transform.position.x <= platformLanes[1].xPosition) ||
				(worldObject.transform.position.x >= platformLanes[2].xPosition &&
				worldObject.transform.position.x < platformLanes[3].xPosition))
			{
				// Inner band: from just right of lane 0 through lane 1, or from lane 2 to just
				// left of lane 3. Tilted platforms pick inner sliding sprites by tilt direction
				// and side; untilted ones take an inner stationary sprite, mirrored on the left
				// side.
				if (isRotated)
				{
					if (!isLeftRot)
					{
						if (worldObject.transform.position.x > platformLanes[0].xPosition &&
							worldObject.transform.position.x <= platformLanes[1].xPosition)
						{
							int index = rand.RandomInt(0, LevelManager.Instance.sprites[(int)gameArt].innerSlidingRight.Count - 1);
							s = LevelManager.Instance.sprites[(int)gameArt].innerSlidingRight[index];
							flip = true;
							flipped = true;
						}
						else
						{
							int index = rand.RandomInt(0, LevelManager.Instance.sprites[(int)gameArt].
								innerSlidingLeft.Count - 1);
							s = LevelManager.Instance.sprites[(int)gameArt].innerSlidingLeft[index];
							flip = false;
							flipped = true;
						}
					}
					else if (isLeftRot)
					{
						if (worldObject.transform.position.x > platformLanes[0].xPosition &&
							worldObject.transform.position.x <= platformLanes[1].xPosition)
						{
							int index = rand.RandomInt(0, LevelManager.Instance.sprites[(int)gameArt].innerSlidingLeft.Count - 1);
							s = LevelManager.Instance.sprites[(int)gameArt].innerSlidingLeft[index];
							flip = true;
							flipped = false;
						}
						else
						{
							int index = rand.RandomInt(0, LevelManager.Instance.sprites[(int)gameArt].innerSlidingRight.Count - 1);
							s = LevelManager.Instance.sprites[(int)gameArt].innerSlidingRight[index];
							flip = false;
							flipped = false;
						}
					}
				}
				else
				{
					int index = rand.RandomInt(0, LevelManager.Instance.sprites[(int)gameArt].innerStationary.Count - 1);
					s = LevelManager.Instance.sprites[(int)gameArt].innerStationary[index];
					if (worldObject.transform.position.x > platformLanes[0].xPosition &&
						worldObject.transform.position.x <= platformLanes[1].xPosition)
					{
						flip = true;
					}
				}
			}
			else
			{
				// Anything else lies strictly between lanes 1 and 2, such as an off-lane chunk
				// platform at x 0. Unless it moves, it shows an animated propelling bug with a
				// looping sound instead of a static sprite.
				if (!worldObject.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
				{
					st = true;
					worldObject.transform.FindChild("BackGraphic").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
					worldObject.transform.FindChild("BackGraphic").GetComponent<Animator>().enabled = true;
					worldObject.transform.FindChild("BugGraphic").GetComponent<Animator>().enabled = true;
					worldObject.transform.FindChild("BackGraphic").gameObject.AddComponent<PropelBug>();
					if (worldObject.GetComponent<LoopSoundCheck>() == null)
					{
						worldObject.AddComponent<LoopSoundCheck>();
					}
					worldObject.transform.FindChild("BackGraphic").GetComponent<AudioSource>().enabled = true;
					worldObject.GetComponent<LoopSoundCheck>().loopSources.Add(worldObject.transform.FindChild("BackGraphic").GetComponent<AudioSource>());
				}
			}

			// A static back sprite goes only on platforms that neither move nor show the
			// propelling bug; for those, s was chosen above.
			if (!worldObject.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled && !st)
			{
				worldObject.transform.FindChild("BackGraphic").GetComponent<Animator>().enabled = false;
				worldObject.transform.FindChild("BugGraphic").GetComponent<Animator>().enabled = false;
				worldObject.transform.FindChild("BackGraphic").GetComponent<SpriteRenderer>().sprite = s;
			}


			// Mirroring flips the x scale of Graphic, BackGraphic and NightHighlight together.
			if (flip)
			{
				Vector3 graphicScale = worldObject.transform.FindChild("Graphic").transform.localScale;
				Vector3 newGraphicScale = new Vector3(-graphicScale.x, graphicScale.y, graphicScale.z);
				worldObject.transform.FindChild("Graphic").transform.localScale = newGraphicScale;
				Vector3 backScale = worldObject.transform.FindChild("BackGraphic").transform.localScale;
				Vector3 newBackScale = new Vector3(-backScale.x, backScale.y, backScale.z);
				worldObject.transform.FindChild("BackGraphic").transform.localScale = newBackScale;
				Vector3 nightScale = worldObject.transform.FindChild("NightHighlight").transform.localScale;
				Vector3 newNightScale = new Vector3(-nightScale.x, nightScale.y, nightScale.z);
				worldObject.transform.FindChild("NightHighlight").transform.localScale = newNightScale;
			}
			// flipped reverses the direction of the back graphic's 30 degree turn.
			if (isRotated)
			{
				float direction = 1f;
				if (flipped)
				{
					direction = direction * -1f;
				}
				// The back graphic is turned unless both slide and move are enabled.
				if (!worldObject.transform.GetChild(0).GetComponent<Sliding_Platform>().enabled ||
					!worldObject.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
				{
					worldObject.transform.FindChild("BackGraphic").transform.Rotate(0f, 0f, direction * 30f);
				}
				// The bug graphic and bat are set upright in world space, and a power-up is turned
				// back by the opposite angle.
				worldObject.transform.FindChild("BugGraphic").transform.rotation = Quaternion.identity;
				worldObject.transform.FindChild("Bat").transform.rotation = Quaternion.identity;

				if (worldObject.transform.GetChild(0).GetComponent<Activate_Powerup_Property>() != null)
				{
					worldObject.transform.FindChild("PowerUpPrefab(Clone)").transform.Rotate(0f, 0f, -direction * 30f);
				}
			}

			if(gameArt == LevelManager.LevelArt.Waterfall)
			{
				worldObject.transform.FindChild("Foam").gameObject.SetActive(true);
			}

			// Day uses the art's shared day material. Night swaps in the art's night materials and
			// shows NightHighlight. The bug graphic is restyled only on moving platforms.
			if (setDay)
			{
				worldObject.transform.FindChild("BackGraphic").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
				if (worldObject.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
				{
					worldObject.transform.FindChild("BugGraphic").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
				}
			}
			else
			{
				worldObject.transform.FindChild("Graphic").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].platformNightMat;
				worldObject.transform.FindChild("BackGraphic").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].platformBackNightMat;
				if (worldObject.transform.GetChild(0).GetComponent<Moving_Platform_Property>().enabled)
				{
					worldObject.transform.FindChild("BugGraphic").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].platformBackNightMat;
				}
				worldObject.transform.FindChild("NightHighlight").gameObject.SetActive(true);
			}

			break;
		case "Vine":
			// Vines take the branch sprite, mirrored on the left half, and the same day or night
			// material on both the branch and the VineArt under LandableTrigger.
			worldObject.transform.FindChild("BackGraphic").GetComponent<SpriteRenderer>().sprite = LevelManager.Instance.sprites[(int)gameArt].vineBranch;
			if (worldObject.transform.position.x < 0f)
			{
				Vector3 graphicScale = worldObject.transform.FindChild("BackGraphic").transform.localScale;
				Vector3 newGraphicsScale = new Vector3(-graphicScale.x, graphicScale.y, graphicScale.z);
				worldObject.transform.FindChild("BackGraphic").transform.localScale = newGraphicsScale;
			}
			if (setDay)
			{
				worldObject.transform.FindChild("BackGraphic").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
				worldObject.transform.FindChild("LandableTrigger").transform.FindChild("VineArt").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
			}
			else
			{
				worldObject.transform.FindChild("BackGraphic").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].platformBackNightMat;
				worldObject.transform.FindChild("LandableTrigger").transform.FindChild("VineArt").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].platformBackNightMat;
			}
			break;
		case "Trunk":
			if (setDay)
			{
				worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
			}
			else
			{
				worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].wallNightMat;
			}
			break;
		case "Background":
			if (setDay)
			{
				worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
			}

			else
			{
				worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].backgroundNightMat;
			}

			break;
		case "Parallax":
			if (setDay)
			{
				worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
			}

			else
			{
				worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].parallaxNightMat;
			}

			break;
		case "LightStreak":
			if (setDay)
			{
				worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
			}
			else
			{
				worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].lightStreakNightMat;
			}

			break;
		case "Obstacle":
			{
				if (setDay)
				{
					worldObject.transform.FindChild("BugGraphic").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
				}

				else
				{
					worldObject.transform.FindChild("BugGraphic").GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].platformBackNightMat;
				}
			} 

			break;
		case "PlatformBack":
			{
				if (setDay)
				{
					worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].dayMaterial;
				}

				else
				{
					worldObject.GetComponent<SpriteRenderer>().material = LevelManager.Instance.sprites[(int)gameArt].platformBackNightMat;
				}
			} 

			break;
		default:
			break;	
		}
	}

	public void OnGeorgeDeath()
	{
		// Destroys every text and arrow that GenerateChunk recorded.
		if (chunkTexts.Count > 0)
		{
			for (int i = 0; i < chunkTexts.Count; i++)
			{
				Destroy(chunkTexts[i]);
			}
		}
	}

	public void Reset()
	{
		// Rebuilds the level in place for a new run: destroys every tracked object and all blocks,
		// resets the counters and once-per-run flags, and repeats Start's free-play setup. With
		// isRandom off, the same seed gives the same level again.
		lastGameResetTime = Time.timeSinceLevelLoad;
		WaterfallBubbleGenerator.Instance.Stop();
		// Unity destroys these at the end of the frame, so they still exist while the new level is
		// built below.
		for (int i = 0; i < instantiatedPlatforms.Count; i++)
		{
			Destroy(instantiatedPlatforms[i]);
		}
		instantiatedPlatforms.Clear();
		for (int i = 0; i < rightWall.Count; i++)
		{
			Destroy(rightWall[i]);
		}
		rightWall.Clear();

		for (int i = 0; i < leftWall.Count; i++)
		{
			Destroy(leftWall[i]);
		}
		leftWall.Clear();

		for (int i = 0; i < backgrounds.Count; i++)
		{
			Destroy(backgrounds[i]);
		}
		backgrounds.Clear();

		for (int i = 0; i < lightStreaks.Count; i++)
		{
			Destroy(lightStreaks[i]);
		}
		lightStreaks.Clear();
		for (int i = 0; i < parallaxObjects.Count; i++)
		{
			Destroy(parallaxObjects[i]);
		}
		parallaxObjects.Clear();
		for (int i = 0; i < bugs.Count; i++)
		{
			Destroy(bugs[i]);
		}
		bugs.Clear();

		// Destroying a block also destroys every object parented to it, which covers obstacles,
		// texts and other pieces no list tracks.
		for (int i = 0; i < gameBlocks.Count; i++)
		{
			Destroy(gameBlocks[i]);
		}
		gameBlocks.Clear();
		lastHitBlock = 0;

		GeorgePlatform = 0;
		lastBugPos = 0f;
		lastPowerUpPos = 0f;
		chunksDrawn = 0;
		friendChunkSpawned = false;
		powerUpChunkSpawned = false;
		obstacleChunkSpawned = false;
		friendSaved = false;
		// Difficulty returns to Easy within the same levelDifficulty set.
		currentDifficulty = LevelDifficulty.Difficulty.Easy;
		difficultyInfo = levelDifficulty.difficultyLevels[(int)currentDifficulty];
		transitionReady = false;
		transitionOffset = 0;
		transitionHeight = minTransitionDist;
		WaterfallBubbleGenerator.Instance.transitionHeight = transitionHeight;
		// New blocks are created before anything is added again.
		InitializeBlocks(initialCamY);

		if (isRandom)
		{
			this.seed = (uint)System.DateTime.Now.Ticks;
		}
		rand.SetSeed(seed);

		if (LevelManager.Instance.currentArt == LevelManager.LevelArt.Mystery)
		{
			performTransition = true;
			gameArt = (LevelManager.LevelArt)rand.RandomInt(0, 2);
		}

		else
		{
			// Unlike Start, a non-Mystery level clears performTransition here.
			performTransition = false;
			gameArt = LevelManager.Instance.currentArt;
		}

		if (gameArt == LevelManager.LevelArt.Waterfall)
		{
			WaterfallBubbleGenerator.Instance.InitializeWaterfall(1f, 3f, 5);
			WaterfallBubbleGenerator.Instance.Move();
		}

		// Make sure our ray opacity is the opacity of whatever time of day our platform should be.
		GameManager.Instance._playerState.GetComponent<PlayerData>().SetTrajectoryColor(GameManager.Instance.timeMode);
		if (GameManager.Instance.timeMode == GameManager.TimeMode.Day)
		{
			// A light that a night run destroyed is recreated from lightPrefab, with the rotation
			// saved in Start.
			if (!levelLight)
			{
				levelLight = Instantiate(lightPrefab, lightPrefab.transform.position,
				initialLightRotation);
			}
			if (!GameManager.saveData.FirstPlayDay[(int)LevelManager.Instance.currentArt])
			{
				heightMarkerClone = Instantiate(heightMarker,
				new Vector3(0,
					GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].dHeight /
					GameManager.Instance.heightPerWorldUnit * 30f, 0),
					Quaternion.identity);
				AddToBlock(heightMarkerClone.transform);
			}
		}
		else
		{
			if (levelLight)
			{
				Destroy(levelLight);
				levelLight = null;
			}

			if (!GameManager.saveData.FirstPlayNight[(int)LevelManager.Instance.currentArt])
			{
				heightMarkerClone = Instantiate(heightMarker,
				new Vector3(0,
					GameManager.saveData.LevelData[(int)LevelManager.Instance.currentArt].
					nHeight / GameManager.Instance.heightPerWorldUnit *
					30f, 0), Quaternion.identity);
				AddToBlock(heightMarkerClone.transform);
			}
		}

		// The same fixed-seed start scene and reseed as in Start.
		rand.SetSeed(10);
		this.InitializeScene();
		rand.SetSeed(seed);

		if (heightMarkerClone != null && wideScreen)
			heightMarkerClone.transform.localScale = new Vector3(heightMarkerClone.transform.localScale.x *
				((float)Screen.width / (float)Screen.height) / (9f/16f), heightMarkerClone.transform.localScale.y,
				heightMarkerClone.transform.localScale.z);

		float heightDif =
		2 * cameraYSize * ChunkContainer.Instance.
			levelChunks [0].platforms [ChunkContainer.Instance.levelChunks [0].platforms.Count - 1].normalizedStart.y * (GameManager.Instance.heightPerWorldUnit / 30f);
		// Same opening choice as Start; here the SuperBounce bounce height is multiplied by 0.05.
		if ((GameManager.Instance.timeMode == GameManager.TimeMode.Day && (GameManager.saveData.FirstPlayDay[0] || GameManager.saveData.LevelData[0].dHeight < heightDif)) || (GameManager.Instance.timeMode == GameManager.TimeMode.Night && (GameManager.saveData.FirstPlayNight[0] || GameManager.saveData.LevelData[0].nHeight < heightDif)))
		{
			GameManager.Instance._playerState.gameObject.GetComponent<SuperBounce>().bounceHeight *=
			0.05f;

			Chunk tutIntroChunk = ChunkContainer.Instance.levelChunks [0];
			GenerateChunk(instantiatedPlatforms[0], tutIntroChunk);
		}
		else
		{
			// Otherwise the random opening run plus look-ahead, as in Start.
			for (int i = 0; i < initialPlatformCount + platformsAhead; i++)
			{
				this.MaximumYFromForce(instantiatedPlatforms[instantiatedPlatforms.Count - 1]);
			}
		}
	}
}
