/*
 * Collectible power-up that keeps a reference to the last tree trigger.
 */
using UnityEngine;

public class TreeHugger : CollectiblePowerUps
{
    public Landable_Trigger lastTree;
      
}
