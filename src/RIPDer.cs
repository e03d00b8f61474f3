/*
 * Freezes the dead player once it comes to rest on this object. A collision from the player's
 * rigidbody while the player is Dead starts a timer. Once the timer passes maxTime, the player's
 * collider loses its physics material, its rigidbody turns kinematic and RIPD is set. Any other
 * player state clears RIPD and resets the timer.
 */
using UnityEngine;

    public class RIPDer : MonoBehaviour
    {
        bool go = false;
        public float maxTime = 3f;
        float timer;
        
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            if (go)
            {
                timer += Time.deltaTime;
            }

            // The timer keeps growing past maxTime, so these three assignments repeat every frame
            // until the state changes.
            if (timer > maxTime && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead)
            {
            GameManager.Instance._playerState.GetComponent<PlayerData>().mainCol.sharedMaterial = null;
            GameManager.Instance._playerState.GetComponent<PlayerData>().rb.isKinematic = true;

            GameManager.Instance._playerState.RIPD = true;
                
            }
            
            if (GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead)
            {
                GameManager.Instance._playerState.RIPD = false;
                timer = 0;
                go = false;
            }
        }

        void OnCollisionEnter2D(Collision2D col)
        {
            if (col.collider.attachedRigidbody && col.collider.attachedRigidbody.GetComponent<PlayerData>() && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead)
            {
               
                go = true;
            }
            
            
            
        }
    }
