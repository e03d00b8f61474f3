/*
 * Spawns and recycles the scrolling waterfall bubbles and streaks, each moved by its
 * BackgroundScroll, at heights taken from the player transform. Init must run first: it makes the
 * spawn coroutines and reads the camera size and player transform that everything else uses.
 * InitializeWaterfall lays out an initial column of objects, Move starts the bubble and streak
 * spawn loops, and Stop halts them and returns every object to the pools. The bubbles and streaks
 * lists keep every instance ever made, while the two queues hold the idle ones that are reused
 * before any new instantiation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class WaterfallBubbleGenerator : MonoBehaviour
{
    public GameObject waterfallBubble;
    public GameObject waterfallStreak;

    public float bubbleSpeed;
    public float streakSpeed;

    Transform georgeTrans;

    /// <summary>
    /// Idle bubbles ready for reuse; dequeued before anything new is instantiated.
    /// </summary>
    public Queue<GameObject> bubbleQueue = new Queue<GameObject> ();
    /// <summary>
    /// Every bubble created, active or idle, so Stop can return them all.
    /// </summary>
    List<GameObject> bubbles = new List<GameObject>();

    Queue<GameObject> streakQueue = new Queue<GameObject>();
    List<GameObject> streaks = new List<GameObject>();

    [HideInInspector]
    public bool isRunning = false;
    [HideInInspector]
    public IEnumerator bubbleSpawn;
    public IEnumerator streakSpawn;

    float cameraYSize;
    /// <summary>
    /// Copied into BackgroundScroll.minimumPos for objects made by the spawn loops;
    /// InitializeWaterfall sets its own minimum instead.
    /// </summary>
    public float minimumPos = 3.0f;
    /// <summary>
    /// Three times the camera's orthographic size: size 5 gives 15.
    /// </summary>
    float maxOffset;
    private static WaterfallBubbleGenerator instance = null;
    public static WaterfallBubbleGenerator Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// When a transition is running, spawns are clamped to this far below transitionHeight.
    /// </summary>
    float transitionOffset = 5f;
    public float transitionHeight = 0f;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    public void Init()
    {
        bubbleSpawn = SpawnBubbles();
        streakSpawn = SpawnStreaks();
        // Caches the player transform; every spawn and wrap height is measured from it, so Init
        // must run before any other method here.
        georgeTrans = GameManager.Instance._playerState.transform;


        cameraYSize = Camera.main.orthographicSize;
        maxOffset = 3f * cameraYSize;
    }

    /// <summary>
    /// Places objectStartCount - 1 bubbles and as many streaks, since i starts at 1; a count of 0
    /// or 1 places none.
    /// </summary>
    public void InitializeWaterfall(float dir, float startPoint, int objectStartCount)
    {
        for (int i = 1; i < objectStartCount; ++i)
        {
            GameObject newBubble;

            // Spacing grows with speed: startPoint 0, dir 1, bubbleSpeed 2 and i 3 give y 9; dir
            // -1 stacks them downward.
            float startYPos = startPoint + dir * i * 1.5f * bubbleSpeed;
            float minY = 0f;
            // Only an exact dir of 1 keeps the floor at startPoint; any other dir puts it at the
            // object's own end position.
            if (dir == 1f)
            {
                minY = startPoint;
            }
            else
            {
                minY = startYPos - 2f * maxOffset;
            }
            

            if (bubbleQueue.Count == 0)
            {
                newBubble = Instantiate(waterfallBubble, new Vector3(0, startYPos, 0), Quaternion.identity);
                // Ticks plus i gives each instance made in the same frame a different seed.
                newBubble.GetComponent<BackgroundScroll>().rand.SetSeed((uint) (System.DateTime.Now.Ticks + i));
                newBubble.GetComponent<BackgroundScroll>().maxOffset = maxOffset;
                newBubble.GetComponent<BackgroundScroll>().georgeStartYPos = georgeTrans.position.y;
                newBubble.GetComponent<BackgroundScroll>().speed = bubbleSpeed;
                newBubble.GetComponent<BackgroundScroll>().endPos = startYPos - 2f * maxOffset;
                newBubble.GetComponent<BackgroundScroll>().minimumPos = minY;
                newBubble.GetComponent<BackgroundScroll>().VaryOrientation();


                bubbles.Add(newBubble);
            }
            else
            {
                // Pooled objects keep the seed, speed and maxOffset from their creation, so only
                // position and travel limits are reset before SetToMove.
                newBubble = bubbleQueue.Dequeue();
                newBubble.transform.position = new Vector3(0, startYPos, 0);
                newBubble.GetComponent<BackgroundScroll>().georgeStartYPos = georgeTrans.position.y;
                newBubble.GetComponent<SpriteRenderer>().enabled = true;
                newBubble.GetComponent<BackgroundScroll>().endPos = startYPos - 2f * maxOffset;
                newBubble.GetComponent<BackgroundScroll>().minimumPos = minY;
                newBubble.GetComponent<BackgroundScroll>().VaryOrientation();
                newBubble.GetComponent<BackgroundScroll>().SetToMove();
            }
        }

        for (int i = 1; i < objectStartCount; ++i)
        {
            GameObject newStreak;

            // Streaks use a spacing of one streakSpeed per step instead of 1.5 bubbleSpeed.
            float startYPos = startPoint + dir * i * 1f * streakSpeed;
            float minY = 0f;
            if (dir == 1f)
            {
                minY = startPoint;
            }
            else
            {
                minY = startYPos - 2f * maxOffset;
            }

            

            if (streakQueue.Count == 0)
            {
                newStreak = Instantiate(waterfallStreak, new Vector3(0, startYPos, 0), Quaternion.identity);
                newStreak.GetComponent<BackgroundScroll>().rand.SetSeed((uint)(System.DateTime.Now.Ticks + i));
                newStreak.GetComponent<BackgroundScroll>().maxOffset = maxOffset;
                newStreak.GetComponent<BackgroundScroll>().georgeStartYPos = georgeTrans.position.y;
                newStreak.GetComponent<BackgroundScroll>().speed = streakSpeed;
                newStreak.GetComponent<BackgroundScroll>().endPos = startYPos - 2f * maxOffset;
                newStreak.GetComponent<BackgroundScroll>().minimumPos = minY;
                newStreak.GetComponent<BackgroundScroll>().VaryPosition();

                streaks.Add(newStreak);
            }
            else
            {
                newStreak = streakQueue.Dequeue();
                newStreak.transform.position = new Vector3(0, startYPos, 0);
                newStreak.GetComponent<BackgroundScroll>().georgeStartYPos = georgeTrans.position.y;
                newStreak.GetComponent<SpriteRenderer>().enabled = true;
                newStreak.GetComponent<BackgroundScroll>().endPos = startYPos - 2f * maxOffset;
                newStreak.GetComponent<BackgroundScroll>().minimumPos = minY;
                newStreak.GetComponent<BackgroundScroll>().VaryPosition();
                newStreak.GetComponent<BackgroundScroll>().SetToMove();
            }
        }
    }

    public void Stop()
    {
        isRunning = false;

        // Halts both spawn loops before pooling so no new object is handed out while the queues
        // are refilled.
        StopAllCoroutines();

        // The queue is emptied first because the list holds every object, already-idle ones
        // included; re-adding all of them leaves each queued exactly once.
        bubbleQueue.Clear();
        for (int i = 0; i < bubbles.Count; ++i)
        {
            bubbles[i].GetComponent<BackgroundScroll>().Stop();

            bubbleQueue.Enqueue(bubbles[i]);
        }

        streakQueue.Clear();
        for (int i = 0; i < streaks.Count; ++i)
        {
            streaks[i].GetComponent<BackgroundScroll>().Stop();

            streakQueue.Enqueue(streaks[i]);
        }
    }

    /// <summary>
    /// StopAllCoroutines first keeps a second Move from running two copies of each spawn loop.
    /// </summary>
    public void Move()
    {
        StopAllCoroutines();
        isRunning = true;
        StartCoroutine(bubbleSpawn);
        StartCoroutine(streakSpawn);
    }

    IEnumerator SpawnBubbles()
    {
        while (true)
        {
            GameObject bubble;

            float yPosition = 0f;
            // Spawns maxOffset above the player unless a transition is running and that height
            // reaches transitionHeight: player y 10 and maxOffset 15 give 25, but with
            // transitionHeight 20 and a transition on, y becomes 15.
            if (TerrainGeneration.Instance.performTransition == false || ((georgeTrans.position.y + maxOffset) < transitionHeight))
            {
                yPosition = georgeTrans.position.y + maxOffset;
            }
            else
            {
                yPosition = transitionHeight - transitionOffset;
            }

            if (bubbleQueue.Count == 0)
            {
                bubble = Instantiate(waterfallBubble, new Vector3(0, yPosition, 0), Quaternion.identity);
                bubble.GetComponent<BackgroundScroll>().seed = (uint) System.DateTime.Now.Ticks;
                bubble.GetComponent<BackgroundScroll>().maxOffset = maxOffset;
                bubble.GetComponent<BackgroundScroll>().speed = bubbleSpeed;
                bubble.GetComponent<BackgroundScroll>().georgeStartYPos = georgeTrans.position.y;
                // Travel ends two maxOffsets below the spawn point: 25 - 30 gives -5.
                bubble.GetComponent<BackgroundScroll>().endPos = yPosition - 2f * maxOffset;
                bubble.GetComponent<BackgroundScroll>().minimumPos = minimumPos;

                bubbles.Add(bubble);
            }
            else
            {
                bubble = bubbleQueue.Dequeue();
                bubble.transform.position = new Vector3(0, yPosition, 0);
                bubble.GetComponent<SpriteRenderer>().enabled = true;
                bubble.GetComponent<BackgroundScroll>().georgeStartYPos = georgeTrans.position.y;
                bubble.GetComponent<BackgroundScroll>().endPos = yPosition - 2f * maxOffset;
                bubble.GetComponent<BackgroundScroll>().minimumPos = minimumPos;
                bubble.GetComponent<BackgroundScroll>().VaryOrientation();
                bubble.GetComponent<BackgroundScroll>().SetToMove();
            }

            
            // One bubble every 1.5 seconds, against one streak every 0.4 seconds below.
            yield return new WaitForSeconds(1.5f);
        }
    }

    IEnumerator SpawnStreaks()
    {
        while (true)
        {
            GameObject streak;

            float yPosition = 0f;
            if (TerrainGeneration.Instance.performTransition == false || ((georgeTrans.position.y + maxOffset) < transitionHeight))
            {
                yPosition = georgeTrans.position.y + maxOffset;
            }
            else
            {
                yPosition = transitionHeight - transitionOffset;
            }

            if (streakQueue.Count == 0)
            {
                streak = Instantiate(waterfallStreak, new Vector3(0, yPosition, 0), Quaternion.identity);
                streak.GetComponent<BackgroundScroll>().seed = (uint) System.DateTime.Now.Ticks;
                streak.GetComponent<BackgroundScroll>().maxOffset = maxOffset;
                streak.GetComponent<BackgroundScroll>().speed = streakSpeed;
                streak.GetComponent<BackgroundScroll>().georgeStartYPos = georgeTrans.position.y;
                streak.GetComponent<BackgroundScroll>().endPos = yPosition - 2f * maxOffset;
                streak.GetComponent<BackgroundScroll>().minimumPos = minimumPos;
                streak.GetComponent<BackgroundScroll>().VaryPosition();


                streaks.Add(streak);
            }
            else
            {
                streak = streakQueue.Dequeue();
                streak.transform.position = new Vector3(0, yPosition, 0);
                streak.GetComponent<BackgroundScroll>().georgeStartYPos = georgeTrans.position.y;
                streak.GetComponent<SpriteRenderer>().enabled = true;
                streak.GetComponent<BackgroundScroll>().endPos = yPosition - 2f * maxOffset;
                streak.GetComponent<BackgroundScroll>().minimumPos = minimumPos;
                streak.GetComponent<BackgroundScroll>().VaryPosition();
                streak.GetComponent<BackgroundScroll>().SetToMove();
            }

            yield return new WaitForSeconds(.4f);
        }
    }

    public void ExtendMovement(GameObject bubble)
    {
        bubble.GetComponent<BackgroundScroll>().georgeStartYPos = bubble.transform.position.y;
        // Resets the object's start to where it is now and its end one maxOffset lower, letting it
        // keep travelling from its current height.
        bubble.GetComponent<BackgroundScroll>().endPos = bubble.transform.position.y - maxOffset;
    }
    /// <summary>
    /// Moves the object below the player by maxOffset plus how far it sits above its start: player
    /// y 10, maxOffset 15, object and start both at 8 give y -5.
    /// </summary>
    public void Wrap(GameObject bubble)
    {
        bubble.transform.position = new Vector3(bubble.transform.position.x,
                georgeTrans.position.y - (maxOffset + (bubble.transform.position.y - bubble.GetComponent<BackgroundScroll>().georgeStartYPos)), 0);
        // After the jump, the start is set one maxOffset and the end two maxOffsets below the new
        // height.
        bubble.GetComponent<BackgroundScroll>().georgeStartYPos = bubble.transform.position.y - maxOffset;
        bubble.GetComponent<BackgroundScroll>().endPos = bubble.transform.position.y - 2f * maxOffset;
    }


    /// <summary>
    /// Sorts by instance name: Unity names instantiated copies after their prefab with "(Clone)"
    /// appended, so only a streak prefab named WaterfallStreak lands in the streak queue and every
    /// other object, renamed ones included, joins the bubble queue.
    /// </summary>
    public void SendToQueue(GameObject obj)
    {
        if (obj.name == "WaterfallStreak(Clone)")
        {
            streakQueue.Enqueue(obj);
        }
        else
        {
            bubbleQueue.Enqueue(obj);
        }
    }
}
