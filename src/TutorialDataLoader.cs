/// <summary>
/// Static holder of the tutorial progress, saved under FileNames.TutorialData; each step is saved
/// as soon as it is seen.
/// </summary>
public class TutorialDataLoader
{
    #region Properties
    private static TutorialData _tutorialData;

    public static TutorialData TutorialData
    {
        get
        {
            if (_tutorialData == null)
            {
                // Loaded on first read; if LoadData gives null or anything other than a
                // TutorialData, a fresh record with every flag false is used, so this getter never
                // returns null.
                _tutorialData = MobileSaveLoadManager.LoadData<TutorialData>(FileNames.TutorialData) as TutorialData ?? new TutorialData();
            }
            return _tutorialData;
        }
    }
    #endregion

    #region Public Methods
    public static void TutorialPartOneCompleted()
    {
        // Going through the property loads the record first, so _tutorialData is filled by the
        // time Save runs.
        TutorialData.tutorialPartOneCompleted = true;
        Save();
    }

    public static void TutorialPartTwoCompleted()
    {
        TutorialData.tutorialPartTwoCompleted = true;
        Save();
    }

    public static void HasShowedLabTutorial()
    {
        TutorialData.hasShowedLabTutorial = true;
        Save();
    }

    public static void BeastButtonInfoShowed()
    {
        TutorialData.hasShowedBeastButtonInfo = true;
        Save();
    }

    public static void BeastUnleashedInfoShowed()
    {
        TutorialData.hasShowUnleashedBarInfo = true;
        Save();
    }

    public static void EnemiesChargeInfoShowed()
    {
        TutorialData.enemiesHasFirstTimeCharged = true;
        Save();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Writes the whole record, so each setter saves every flag, not only its own.
    /// </summary>
    private static void Save()
    {
        // Uses the field rather than the property, which is safe only because every caller has
        // read TutorialData just before.
        MobileSaveLoadManager.SaveData(FileNames.TutorialData, _tutorialData);
    }
    #endregion
}
