/*
 * Builds the round-selection panel for one level. Open receives the level name, picks the matching
 * character sprite, gathers every LevelData with that name and spawns one UIRoundCard per entry
 * under panel. Close destroys those cards, so each Open starts from an empty set and cards do not
 * pile up across visits.
 */
using System.Collections.Generic;
using UnityEngine;
using UI = UnityEngine.UI;

public class UIRoundSelection : Panel
{
    #region PUBLIC_VARIABLES

    public UIRoundCard roundPrefab;

    public Transform panel;

    public UI.Image character;

    public Sprite[] characterSprites;

    #endregion

    #region PRIVATE_VARIABLES

    private List<UIRoundCard> spawnedCards;

    #endregion

    public override void Open(string parameter)
    {
        base.Open(parameter);

        SetCharacter(parameter);

        List<LevelData> list = LevelDataLoader.LevelList.FindAll(item => item.LevelName == parameter);

        // Indexing list[0] needs at least one round matching the parameter; with none it throws
        // before any card is spawned.
        EventBuilder.Build(AnalyticsHelper.GetRoundSelectScreen(list[0].sceneName));

        SpawnRoundCards(list);
    }

    public override void Close()
    {
        base.Close();

        DestroyCards();
    }

    private void SetCharacter(string parameter)
    {
        // Names other than the three listed leave the previous sprite in place; characterSprites
        // needs at least three entries.
        switch (parameter)
        {
            case "LABS":
                {
                    character.sprite = characterSprites[0];
                    break;
                }
            case "SEWERS":
                character.sprite = characterSprites[1];
                break;
            case "GAMES CONVENTION":
                character.sprite = characterSprites[2];
                break;
        }
    }

    private void SpawnRoundCards(List<LevelData> rounds)
    {
        spawnedCards = new List<UIRoundCard>();

        foreach(LevelData roundInfo in rounds)
        {
            UIRoundCard card = Instantiate(roundPrefab);
            card.transform.SetParent(panel);
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // after parenting under the panel.
            card.transform.localScale = Vector3.one;
            card.Init(roundInfo);
            spawnedCards.Add(card);
        }
    }

    private void DestroyCards()
    {
        if(spawnedCards != null && spawnedCards.Count > 0)
        {
            for(int i = 0; i < spawnedCards.Count; i++)
            {
                Destroy(spawnedCards[i].gameObject);
            }
            spawnedCards.Clear();
        }
    }
}
