using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static cache of the arena list asset, filled once on first access through either property.
/// </summary>
public class ArenaDataLoader 
{
	#region properties
	private static bool _isDatabaseLoaded;

	private static List<ArenaItem> arenaList = null;
	public static List<ArenaItem> ArenaItemList
	{
		get 
		{
			// Builds the lists on first read, so callers never see null.
			ValidateDatabase();
			return arenaList; 
		}
	}

	private static List<EnemyBase> enemiesList = null;
	public static List<EnemyBase> EnemiesList
	{
		get 
		{
			ValidateDatabase();
			return enemiesList; 
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// This will load database and add all necessary items to ArenaItemList and EnemiesList
	/// </summary>
	public static void LoadDatabase()
	{
		if(_isDatabaseLoaded == false)
		{
			LoadDataBaseForce();
			_isDatabaseLoaded = true;
		}
	}

    public static void ClearDatabase()
    {
        // The next read makes the lists anew and loads them.
        arenaList = null;
        enemiesList = null;
        _isDatabaseLoaded = false;
    }

	/// <summary>
	/// This will load database and add all necessary items to ArenaItemList and EnemiesList
	/// </summary>
	private static void LoadDataBaseForce()
	{
		// Creates the lists first, which can re-enter LoadDatabase while _isDatabaseLoaded is
		// still false.
		ValidateDatabase();

		ArenaList databaseList = Resources.Load<ArenaList>("Arena/ArenaList");

		foreach (var enemy in databaseList.enemiesList) 
		{
			// Contains skips repeated entries and the flag filters excluded ones, so indexes in
			// arenaList and enemiesList stay paired.
			if(arenaList.Contains(enemy) == false && enemy.isIncludedOnTheArena) 
			{
				arenaList.Add(enemy);
				enemiesList.Add(enemy.enemy);
			}

		}
	}

	/// <summary>
	/// Will revalidate database if lists are null
	/// </summary>
	private static void ValidateDatabase()
	{
		// Lists are created before LoadDatabase runs, so LoadDataBaseForce can add to them.
		if(arenaList == null || enemiesList == null)
		{
			arenaList = new List<ArenaItem>();
			enemiesList = new List<EnemyBase>();

			if(_isDatabaseLoaded == false)
			{
				LoadDatabase();
			}
		}
	}
	#endregion
}
