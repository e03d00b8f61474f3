/*
 * Adds one million bugs to the game manager's balance when called.
 */
using UnityEngine;

public class GiveMoolah : MonoBehaviour {

    public void GiveBugs()
    {
        GameManager.Instance.EarnBugs(1000000);
    }
}
