/*
 * On start, asks the hosting web page to run HashPass; SetHash shows a given string in the text
 * field.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetrieveIDTest : MonoBehaviour
{
    public Text hash;

    // Use this for initialization
    void Start()
    {
        Application.ExternalCall("HashPass");
    }

    public void SetHash(string value)
    {
        hash.text = value;
    }
}
