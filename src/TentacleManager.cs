/*
 * Pool of child tentacles. SpawnTentacle activates a random one, retrying up to five times to find
 * one that is inactive. After five misses it returns a tentacle that may already be active. The
 * pool must hold at least one tentacle.
 */
using UnityEngine;

public class TentacleManager : MonoBehaviour
{
    private CaptainTentacle[] tentacles;
    
    
    private void Awake()
    {
         tentacles = GetComponentsInChildren<CaptainTentacle>(true);
    }

    public void SpawnTentacle()
    {
        CaptainTentacle newTentacle = GetTentacle();
        newTentacle.gameObject.SetActive(true);
    }

    private CaptainTentacle GetTentacle()
    {
        int id = Random.Range(0, tentacles.Length);
        
        // Random.Range with ints excludes the upper bound, so every index is valid. At most six
        // picks are made in total.
        for (int num = 0; tentacles[id].gameObject.activeSelf && num < 5; num++)
        {
             id = Random.Range(0, tentacles.Length);
        }
        
        return tentacles[id];
    }
}
