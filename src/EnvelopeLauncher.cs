/*
 * Places every child Envelope at a random drop point, one at a time, with a wait between them,
 * after Init is called. Each point is taken in the band near the camera's x limit and inside the
 * active area's player y bounds. It is rerolled a few times when it lies too close to a point
 * already used in the same run. The list of used points is emptied once every envelope has been
 * placed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EnvelopeLauncher : MonoBehaviour
{
    #region Variables

    #region Private Variables

    /// <summary>
    /// Seconds to wait after each envelope is placed.
    /// </summary>
    public float delay = 0.5f;

    public float Xoffset = 3;

    public float Yoffset = 1;

    /// <summary>
    /// Smallest spacing the rerolls try to keep between drop points in one run.
    /// </summary>
    public float envelopeDistance = 5;

    /// <summary>
    /// Points chosen in the current run; emptied when the coroutine ends.
    /// </summary>
    List<Vector2> dropPositions = new List<Vector2>();

    #endregion

    #region Public Variables

    public Envelope[] envelopes;

    #endregion

    #endregion

    #region Controller Methods

    private void Awake()
    {
        // Includes inactive children and replaces whatever the array held before.
        envelopes = GetComponentsInChildren<Envelope>(true);
    }

    private void Start()
    {
        // Moves the launcher to the scene root, so it no longer follows its former parent.
        transform.SetParent(null);
    }

    public void Init()
    {
        StartCoroutine(SpawnWithDelay(delay));
    }

    #endregion

    Vector3 DropPosition()
    {
        // The x value falls within Xoffset of CamFollow.Min.x on either side; with Min.x 10 and
        // Xoffset 3 it lies between 7 and 13.
        var xRange = UnityEngine.Random.Range(MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x + Xoffset, MonoSingleton<GameSceneManager>.Instance.CamFollow.Min.x - Xoffset);
        var yRange = UnityEngine.Random.Range(MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.min.y + Yoffset, MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.max.y);
        Vector2 vec = new Vector2(xRange, yRange);

        // Each earlier point is checked in turn. While the new point is closer than
        // envelopeDistance, it is rerolled around CamFollow.Max.x. tries++ < 5 passes for tries 0
        // to 4, which allows five rerolls per earlier point.
        foreach (var item in dropPositions)
        {
            int tries = 0;
            var dist = Vector2.Distance(item, vec);
            while (dist < envelopeDistance && tries++ < 5)
            {
                xRange = UnityEngine.Random.Range(MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x + Xoffset, MonoSingleton<GameSceneManager>.Instance.CamFollow.Max.x - Xoffset);
                yRange = UnityEngine.Random.Range(MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.min.y + Yoffset, MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds.max.y);

                vec = new Vector2(xRange, yRange);
                dist = Vector2.Distance(item, vec);
            }
            
        }
        // Recorded even when the last reroll is still too close.
        dropPositions.Add(vec);

        return vec;
    }

    IEnumerator SpawnWithDelay(float del)
    {
        // The wait also follows the last envelope, so the list is cleared one delay after the
        // final placement.
        foreach (var env in envelopes)
        {
            Vector3 dropPosition = DropPosition();

            env.InitEnvelope(dropPosition);

            yield return new WaitForSeconds(del);
        }
        dropPositions.Clear();
    }
}
