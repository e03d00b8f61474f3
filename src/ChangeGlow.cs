/*
 * On start, shows the blue glow sprite in day mode and the green one at night; other modes keep
 * the current sprite.
 */
using UnityEngine;

public class ChangeGlow : MonoBehaviour {
    public Sprite blueGlow;
    public Sprite greenGlow;

    // Use this for initialization
    void Start() {
        if (GameManager.Instance.timeMode == GameManager.TimeMode.Day) {
            GetComponent<SpriteRenderer>().sprite = blueGlow;
        } else if (GameManager.Instance.timeMode == GameManager.TimeMode.Night) {
            GetComponent<SpriteRenderer>().sprite = greenGlow;
        }
    }
}
