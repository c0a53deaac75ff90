/*
 * Event pairing a level name with a poster sprite, both read-only after construction.
 */
using UnityEngine;

public class E_Poster : BaseEvent
{
	public string LevelName {get; private set;}
	public Sprite PosterImage{get; private set;}

    public E_Poster(string levelName, Sprite posterImage)
	{
		this.LevelName = levelName;
		this.PosterImage = posterImage;
	}
}
