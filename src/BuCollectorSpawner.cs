/*
 * Instantiates a number of copies of pref, either at this object or at a given point; the
 * positioned version flags the last copy's MoveToUi as LastOne.
 */
using UnityEngine;

public class BuCollectorSpawner : MonoBehaviour {
    public GameObject pref;

    public void Spawn(int _no) {
        for (int i = 0; i < _no; i++) {
            Instantiate(pref, gameObject.transform.position, Quaternion.identity);
        }
    }

    public void Spawn(int _no, Vector3 pos) {
        for (int i = 0; i < _no; i++) {
            GameObject _go = Instantiate(pref, pos, Quaternion.identity);
            if (i == (_no - 1)) {
                _go.GetComponent<MoveToUi>().LastOne = true;
            }
        }
    }
}
