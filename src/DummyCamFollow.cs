/*
 * Moves this object upward after George. Whenever George is more than 2 units above it, any
 * running move is stopped and a new one begins, easing from the current position to (0, George's
 * y, -10).
 */
using UnityEngine;
using System.Collections;

public class DummyCamFollow : MonoBehaviour
{
    public GameObject George;
    private IEnumerator cameraMoveRoutine;

    void Start()
    {
    }

    private IEnumerator MoveCamera(Vector3 nextCamPos)
    {
        Vector3 currentCamPos = transform.position;
        float moveTimer = 0;

        // Lerp reaches the target after 2 s, because moveTimer / 2 hits 1, so the loop ends once
        // the gap falls to 0.1 or less.
        while (nextCamPos.y - transform.position.y > 0.1f)
        {
            moveTimer += Time.deltaTime;
            transform.position = Vector3.Lerp(currentCamPos, nextCamPos, moveTimer / 2);
            yield return null;
        }
    }

    void Update()
    {
        // While George stays over 2 units ahead, the move restarts every frame from wherever the
        // object stands.
        if (George.transform.position.y - transform.position.y > 2)
        {
            if (cameraMoveRoutine != null)
                StopCoroutine(cameraMoveRoutine);
            cameraMoveRoutine = MoveCamera(new Vector3(0, George.transform.position.y, -10));
            StartCoroutine(cameraMoveRoutine);
        }

    }
}
