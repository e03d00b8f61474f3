/*
 * While Editable, prunes from FFDCtrls the entries whose transforms were destroyed, each frame and
 * also in edit mode.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Puppet2D_FFDStoreData : MonoBehaviour {
    public List<Transform> FFDCtrls = new List<Transform>();
    public List<int> FFDPathNumber = new List<int>();
    [HideInInspector]public bool Editable = true;
    
    void Update () {
        if (Editable){
            // Walks backwards so that RemoveAt doesn't shift the items not yet visited.
            for (int i = FFDCtrls.Count - 1; i >= 0 ; i--) {
                if (FFDCtrls[i] == null){
                    FFDCtrls.RemoveAt(i);
                }
            }
        }
    }
}
