/*
 * On Awake, registers this transform as the manager's bug line indicator.
 */
using UnityEngine;

public class BugLineSetter : MonoBehaviour {
    void Awake() {
        if (GameManager.Instance != null) {
            GameManager.Instance.bugLineIndicator = transform;
        }
    }
}
