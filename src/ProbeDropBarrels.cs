using System;
using UnityEngine;

/// <summary>
/// The professor's barrel drop: each barrel lands at the edge of the camera's view on the
/// professor's side (edgeOffset inside it), at a random height of the player's area.
/// </summary>
[Serializable]
public class ProbeDropBarrels
{
    public ExplodingBarrel barrelPrefab;
    public float edgeOffset = 2;

    private ProffesorProbe probe;

    public void Init(ProffesorProbe Probe)
    {
        probe = Probe;
    }

    public void DropBarrel()
    {
        GameSceneManager manager = MonoSingleton<GameSceneManager>.Instance;
        float x = Mathf.Clamp(probe.transform.position.x, manager.CamFollow.Min.x + edgeOffset, manager.CamFollow.Max.x - edgeOffset);
        float y = UnityEngine.Random.Range(manager.ActiveArea.PlayerBounds.min.y, manager.ActiveArea.PlayerBounds.max.y);

        UnityEngine.Object.Instantiate(barrelPrefab, new Vector3(x, y, 0), Quaternion.identity);
    }
}
