/*
 * Sets up the scene for the selected daily challenge: in Awake it applies the challenge's
 * background sprites, adds a timer when the card info asks for one, then instantiates the
 * challenge prefab and its enemies.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeSceneManager : GameSceneManager
{
    public SpriteRenderer LeftBackground;
    public SpriteRenderer RightBackground;
    public ChallengeTimer timerPrefab;

    protected override void Awake()
    {
        base.Awake();
        InitChallenge();
    }

    private void InitChallenge()
    {
        // With no selected ID nothing is set up and no start event is built.
        if (!string.IsNullOrEmpty(ChallengeCard.SelectedChalengeID))
        {
            var challengeBackgrounds = ChallengeDataLoader.GetCardChallengeBackground(ChallengeCard.SelectedChalengeID);
            if (challengeBackgrounds != null)
            {
                this.LeftBackground.sprite = challengeBackgrounds.leftBackground;
                this.RightBackground.sprite = challengeBackgrounds.rightBackground;
            }
            var info = ChallengeDataLoader.GetCardChallengeInfo(ChallengeCard.SelectedChalengeID);
            // The timer is instantiated before the challenge prefab, so the challenge's Start can
            // find it with FindObjectOfType.
            if (info != null && info.hasTimer && timerPrefab != null)
            {
                Instantiate(timerPrefab);
            }
            var core = ChallengeDataLoader.GetChallenge(ChallengeCard.SelectedChalengeID);
            if (core != null)
            {
                SpawnChallenge(core);
            }
            //Event Builder
            EventBuilder.Build(ScreenNames.IS.DAILY_START_GP);
        }
    }

    /// <summary>
    /// A null challenge prefab still lets the enemies spawn.
    /// </summary>
    private void SpawnChallenge(ChallengeCore core)
    {
        if (core.challenge != null)
        {
            Instantiate(core.challenge);
        }


        if (core.enemyPrefabs != null)
        {
            List<EnemyBase> enemies = this.SetupEnemies(core.enemyPrefabs.ToArray());
            this.SpawnEnemies(enemies);
        }
    }

      /// <summary>
      /// Expands each entry by its count; e.g. entries A×2 and B×1 give the list A, A, B.
      /// </summary>
      private List<EnemyBase> SetupEnemies(EntityLevelData[] enemies)
    {
        List<EnemyBase> enemyList = null;

        enemyList = new List<EnemyBase>();
        foreach (var data in enemies)
        {
            for (int i = 0; i < data.count; i++)
            {
                enemyList.Add(data.Entity);
            }
        }
        return enemyList;
    }

}
