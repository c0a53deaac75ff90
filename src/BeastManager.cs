/*
 * Spawns the equipped beast when a round starts. Awake subscribes SpawnBeast to E_RoundState
 * through Eve. On GAME_STARTED, the name in GameDataLoader.GameData.EquipedBeast picks a prefab
 * under Resources/Prefabs/Beasts, which is instantiated and kept in spawnedBeast.
 */
using UnityEngine;


public class BeastManager : MonoBehaviour, EventListener {

    private GameObject spawnedBeast;

    private void Awake()
    {
        Eve.Listen<E_RoundState>(SpawnBeast, this);
    }

    private void LoadBeastFromResources(string beastName)
    {
        if (!string.IsNullOrEmpty(beastName))
        {
            // If no prefab has that name, Load returns null, so nothing spawns and no error is
            // raised.
            var obj = Resources.Load<GameObject>("Prefabs/Beasts/" + beastName);
            if (obj != null)
            {
                spawnedBeast = Instantiate(obj);
            }
        }
    }


    private void SpawnBeast(BaseEvent bEvent)
    {
        E_RoundState roundManager = (bEvent as E_RoundState);
        string equippedBeast = GameDataLoader.GameData.EquipedBeast;

        switch (roundManager.State)
        {
            case RoundState.GAME_STARTED:
                if (!string.IsNullOrEmpty(equippedBeast))
                {
                    LoadBeastFromResources(equippedBeast);
                }

                break;
        }

    }
}
