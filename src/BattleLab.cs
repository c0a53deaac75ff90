/*
 * Drives a carousel of selectable arena characters and the list of enemies picked from it.
 * SpawnCharacters builds one UI card per arena item and a set of layout points sorted left to
 * right. MoveLeft and MoveRight rotate the card list so a different card sits at the center index,
 * and each rotation opens a one-second window in which AnimateCharacters, run from Update, tints
 * the cards, reorders their siblings and records the centered card's name. Add puts that recorded
 * name into the EnemySelection, Remove and ClearEnemiesList take entries out, and the next button
 * is shown only while the selection is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;

public class BattleLab : Panel 
{
    const int totalPoints = 5;
    const int _centerCharacter = 2; //Index of the character that will be animated to center, specifically for 5 characters
	public float _animationSpeed = 0.1f; //0.1000
	/// <summary>
	/// Horizontal gap between neighbouring layout points; stepping by it gives x values of -300,
	/// -150, 150 and 300 around the center.
	/// </summary>
	const int _xPositionScale = 150;
	/// <summary>
	/// Width and height shrink by this much per step away from the center, from 500x600 to 400x500
	/// and then 300x400.
	/// </summary>
	const int _scaleDifference = 100;
    /// <summary>
    /// Seconds after a rotation during which AnimateCharacters keeps restyling the cards.
    /// </summary>
    const float timerDuration = 1f;

    public Text nameText;

	/// <summary>
	/// Set by the first BattleLab to wake; UIEnemyEntry reaches Remove through it.
	/// </summary>
	private static BattleLab instance; //Singleton Instance
	public static BattleLab Instance { get { return instance; } } 

    public RectTransform handler;
    public Button nextButton;

    public UICharacterCustom character; //main prefab
	public EnemySelection _enemySelection; 

    /// <summary>
    /// Filled by AnimateCharacters from the centered card's GameObject name and read by Add; it
    /// stays null until the first animation frame runs.
    /// </summary>
    private string _enemyName; //Ascii name of the selected character
    /// <summary>
    /// Kept sorted by x after SpawnCharacters, so index 2 is the center point when all five points
    /// exist.
    /// </summary>
    List<UIPoint> _points = new List<UIPoint>();
    /// <summary>
    /// A card's place in this list decides its role, with index 2 being the centered, selectable
    /// card.
    /// </summary>
    List<UICharacterCustom> _spawnedCharacters = new List<UICharacterCustom>(); //HandlesCharacters spawned
    public Color unSelectedCharactersShade;

    public List<EnemyEntry> Enemies { get { return _enemySelection.GetEnemyList; } }

    private bool animate; //Start Animation
    private float timer;
    /// <summary>
    /// Counts accepted Add calls, capped at 15; it is tracked apart from the EnemySelection list,
    /// which Add and Remove change by name.
    /// </summary>
    private int enemyCounter = 0;

    protected void Awake()
    {
        // Only the first panel to wake becomes the instance; a later one keeps the earlier
        // instance but still spawns its own cards.
        if (instance == null)
        {
            instance = this;
        }
        
        SpawnCharacters();

    }

	protected override void OnEnable()
	{
		base.OnEnable();
		// An empty selection hides the next button on enable; a non-empty one leaves the button as
		// it was.
		if(_enemySelection.GetEnemyList.Count<=0)
        {
            nextButton.gameObject.SetActive(false);
        }
		EventBuilder.Build (ScreenNames.IS.BATTLELAB_MM);
	}

    void Update()
    {
		AnimateCharacters();
    }


	
	public void WeaponSelectionPanel ()
	{
		
	}

    /// <summary>
    /// Rotates the first card to the end: [A,B,C,D,E] becomes [B,C,D,E,A], so D, formerly at index
    /// 3, becomes the centered card. Resetting the timer restarts the one-second animation window.
    /// </summary>
    public void MoveLeft()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Arrow, false);

        if (_spawnedCharacters.Count > 0)
        {
            var item = _spawnedCharacters.First();
            _spawnedCharacters.RemoveAt(0);
            _spawnedCharacters.Add(item);

            animate = true;
            timer = 0f;
        }
    }

    /// <summary>
    /// Rotates the last card to the front: [A,B,C,D,E] becomes [E,A,B,C,D], putting B at the center
    /// index.
    /// </summary>
    public void MoveRight()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Arrow, false);

        if (_spawnedCharacters.Count > 0)
        {
            var item = _spawnedCharacters.Last();
            _spawnedCharacters.Remove(_spawnedCharacters.Last());
            _spawnedCharacters.Insert(0,item);

            animate = true;
            timer = 0f;
        }
    }

    public void Add()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);

        // Once enemyCounter reaches 15 the call only plays the sound.
        if (enemyCounter < 15)
        {
            enemyCounter++;

            // Adds whichever name AnimateCharacters last recorded for the center card.
            _enemySelection.AddEntry(_enemyName);

            if (_enemySelection.GetEnemyList.Count > 0)
            {
                nextButton.gameObject.SetActive(true);
            }
        }
    }

    public void Remove(string enemyName)
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);

        // The counter floors at zero, but the entry is still removed by name below.
        if (enemyCounter > 0)
        {
            enemyCounter--;
        }

        _enemySelection.RemoveEntry(enemyName);

        if (_enemySelection.GetEnemyList.Count < 1)
        {
            nextButton.gameObject.SetActive(false);
        }
    }

	public void FeedSelection()
	{
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Positive, false);

		MonoSingleton<GameSceneManager>.Instance.FeedEnemySelection (Enemies);
    }

    public void ClearEnemiesList()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);

        _enemySelection.ClearList();
        enemyCounter = 0;
        nextButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Creates one card per arena item under handler, named after the item so AnimateCharacters can
    /// read the name back. The center point at (0,0), 500x600, is added only when there are items,
    /// while the four side points are always added; sorting by x then orders them -300, -150, 0,
    /// 150, 300.
    /// </summary>
    public void SpawnCharacters()
    {
        if (ArenaDataLoader.ArenaItemList.Count > 0)
        {
            for (int i = 0; i < ArenaDataLoader.ArenaItemList.Count; i++)
            {
                UICharacterCustom spawnCharacter = Instantiate(character);
                // Passing false keeps the prefab's local layout values rather than its world
                // position under the new parent.
                spawnCharacter.transform.SetParent(handler.transform, false);

                spawnCharacter.name = ArenaDataLoader.ArenaItemList[i].Name;
                spawnCharacter.SetDetails(ArenaDataLoader.ArenaItemList[i].sprite, ArenaDataLoader.ArenaItemList[i].Name);
                _spawnedCharacters.Add(spawnCharacter);
            }

            UIPoint newPoint = new UIPoint(new Vector2(0, 0), new Vector2(500, 600));
            _points.Add(newPoint);
        }

        SetRightCharacters(_centerCharacter);
        SetLeftCharacters(_centerCharacter);

        _points = _points.OrderBy(item => item.Position.x).ToList();
        animate = true;
    }

	public void ShowInfo()
	{
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
	}

    /// <summary>
    /// Adds one point per index after the selected one up to totalPoints; with 2 that is indices 3
    /// and 4, giving (150, 400x500) and (300, 300x400).
    /// </summary>
    private void SetRightCharacters(int selectedCharacter)
    {
        int positionX = 0;
        int selectedCharacterWidth = 500;
        int selectedCharacterHeight = 600;

        for (int i = selectedCharacter+1; i < totalPoints; i++)
        {
            positionX += _xPositionScale;
            selectedCharacterWidth -= _scaleDifference;
            selectedCharacterHeight -= _scaleDifference;

            Vector2 position = new Vector2(positionX, 0);
            Vector2 scale = new Vector2(selectedCharacterWidth, selectedCharacterHeight);

            UIPoint newPoint = new UIPoint(position, scale);
            _points.Add(newPoint);
        }
    }

    /// <summary>
    /// Adds one point per index from the selected one down to 1; with 2 that is (-150, 400x500) and
    /// (-300, 300x400), mirroring the right side.
    /// </summary>
    private void SetLeftCharacters(int selectedCharacter)
    {
        int positionX = 0;
        int selectedCharacterWidth = 500;
        int selectedCharacterHeight = 600;

        for (int i = selectedCharacter; i > 0; i--)
        {
            positionX -= _xPositionScale;
            selectedCharacterWidth -= _scaleDifference;
            selectedCharacterHeight -= _scaleDifference;

            Vector2 position = new Vector2(positionX, 0);
            Vector2 scale = new Vector2(selectedCharacterWidth, selectedCharacterHeight);

            UIPoint newPoint = new UIPoint(position, scale);
            _points.Add(newPoint);
        }
    }
            
    /// <summary>
    /// For one second after each rotation, restyles every card each frame by its list index. Index
    /// 2 gets a white tint, is drawn on top as the last sibling, and supplies _enemyName and the
    /// shown name. Other indices within the point count get the unselected tint, with the outer
    /// ones sent behind. Cards past the point count go to the back. When timer reaches
    /// timerDuration, the flag and timer are reset.
    /// </summary>
    private void AnimateCharacters()
    {
        if (animate)
        {
            timer = timer + Time.deltaTime;

            if (timer < timerDuration)
            {
                for (int i = 0; i < _spawnedCharacters.Count; i++)
                {
                    if (i < _points.Count)
                    {
                        if (i == _centerCharacter)
                        {
                            _enemyName = _spawnedCharacters[i].name;
                            nameText.text = _spawnedCharacters[i].screenName;

                            _spawnedCharacters[i].ChangeShade(Color.white);
                            _spawnedCharacters[i].MyRectTransform.SetAsLastSibling();
                        }
                        else
                        {
                            _spawnedCharacters[i].ChangeShade(unSelectedCharactersShade);

                            // _centerCharacter + _centerCharacter is 4, the rightmost index of a
                            // five-card layout.
                            if (i == 0 || i == _centerCharacter + _centerCharacter)
                            {
                                _spawnedCharacters[i].MyRectTransform.SetAsFirstSibling();
                            }
                        }
                    }
                    else
                    {
                        _spawnedCharacters[i].MyRectTransform.SetAsFirstSibling();
                    }              
                }
            }
            else
            {
                animate = false;
                timer = 0f;
            }
        }
    }
}
