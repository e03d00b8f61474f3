/*
 * Load replaces the current scene with the scene at build index sceneNo.
 */
using UnityEngine;

public class SwitchScene : MonoBehaviour
{
    public int sceneNo;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Load()
    {
        Application.LoadLevel(sceneNo);
    }
}
