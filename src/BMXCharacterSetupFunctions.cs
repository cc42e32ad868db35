/*
 * Builds three lookup tables of prefab paths (characters, bikes, gliders) and serves them to other
 * code through a static Instance. The first class holds the path strings as constants. The
 * manager's Initialize, run from Awake, wraps each path in a BMXCharacterAssetData and stores it
 * in a list of arrays: the list index is the item's position and the array index is its costume.
 * The getters read these tables by position and costume. The Clear methods call Unload on every
 * entry but leave the tables in place, so entries stay reachable after clearing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds only compile-time path constants; each value is a slash-separated path whose first segment
/// groups the asset kind. The order of the manager's tables comes from Initialize, not from the
/// order declared here.
/// </summary>
public class BMXBikeCharacterPrefabPaths : MonoBehaviour
{
	/// <summary>
	/// These board paths fill the bike table, in the order graffiti, flame, cat, jellyfish, skull,
	/// rainbow as set in Initialize.
	/// </summary>
	public const string GRAFFITI_BOARD    = "Skateboards/GraffitiBoard";
	public const string CAT_BOARD        = "Skateboards/CatBoard";
	public const string FLAME_BOARD    = "Skateboards/FlameBoard";
	public const string JELLYFISH_BOARD    = "Skateboards/JellyfishBoard";
	public const string RAINBOW_BOARD    = "Skateboards/RainbowBoard";
	public const string SKULL_BOARD    = "Skateboards/SkullsBoard";

	/// <summary>
	/// Initialize puts sixteen of these glider paths into positions 0 to 15, in its own insertion
	/// order.
	/// </summary>
	public const string BMX_BOY_GLIDER         = "Gliders/Handglider_Boy";
	public const string BMX_GIRL_GLIDER        = "Gliders/Handglider_Girl";
    public const string BMX_CHEETAH_GLIDER    = "Gliders/Handglider_Cheetah";
    public const string BMX_DAREDEVIL_GLIDER    = "Gliders/Handglider_Daredevil";
    public const string BMX_ERIC_GLIDER     = "Gliders/Handglider_Eric";
    public const string BMX_NINJA_GLIDER     = "Gliders/Handglider_Ninja";
    public const string BMX_HIPSTER_GLIDER     = "Gliders/Handglider_Hipster";
    public const string BMX_ROBOT_GLIDER     = "Gliders/Handglider_Robot";
    public const string BMX_KATNISS_GLIDER     = "Gliders/Handglider_Sam";
    public const string BMX_MONKEY_GLIDER     = "Gliders/Handglider_Monkey";
    public const string BMX_ERICA_GLIDER     = "Gliders/Handglider_Sasha";
    public const string BMX_COREY_GLIDER     = "Gliders/Handglider_Corey";
    public const string BMX_WRESTLER_GLIDER     = "Gliders/Handglider_Wrestler";
    public const string BMX_BABYMETAL_GLIDER     = "Gliders/Handglider_Babymetal";
    public const string BMX_FOOTBALLER_GLIDER     = "Gliders/Handglider_Footballer";
    public const string BMX_SANTA_GLIDER     = "Gliders/Handglider_Santa";
	/// <summary>
	/// Initialize puts six of these character paths into positions 0 to 5.
	/// </summary>
	public const string BMX_BOY                = "Characters/Skate Characters/Johnny Bravo";
	public const string BMX_BOY_DINO           = "Characters/MaxCostume1";
	public const string ERIC                     = "Characters/Skate Characters/Basketball Kid";
	public const string TRENDY_BOY             = "Characters/Skate Characters/Surfer Dude";
	public const string BMX_GIRL_2_CHAR        = "Characters/Skate Characters/Skater Girl";
	public const string BMX_GIRL_CHAR          = "Characters/Skate Characters/West Indies";
	public const string BMX_GIRL_CHAR_UNICORN  = "Characters/AmyUnicorn";
    public const string NINJA                = "Characters/Ninja";
    public const string DAREDEVIL                = "Characters/Daredevil";
    public const string CHEETAH                = "Characters/Cheetah";
    public const string ROBOT                = "Characters/Robot";
    public const string KATNISS                = "Characters/Skate Characters/Bomber Girl";
    public const string MONKEY                = "Characters/Monkey";
    public const string ERICA                = "Characters/Sasha";
    public const string COREY                 = "Characters/Corey";
    public const string WRESTLER        = "Characters/Wrestler";
    public const string BABYMETAL        = "Characters/BabyMetal";
    public const string FOOTBALLER        = "Characters/Footballer";
    public const string SANTA        = "Characters/Santa";

}

public class BMXCharaceBikeManager : MonoBehaviour
{
    /// <summary>
    /// Points at the most recently initialized manager; with more than one in a scene, the last
    /// Awake wins.
    /// </summary>
    public static BMXCharaceBikeManager Instance;

	/// <summary>
	/// The outer index is the position passed to the getters, and the inner array holds that
	/// position's costumes. Every row built here has exactly one costume, so only costume 0 is
	/// valid. The list is null until Initialize runs, and its being non-null is what marks the
	/// tables as built.
	/// </summary>
	private List<BMXCharacterAssetData[]> m_CharacterAssetData;
	/// <summary>
	/// Holds the six board paths in the same position-then-costume layout as the character table.
	/// </summary>
	private List<BMXCharacterAssetData[]> m_BikeAssetData;
 	/// <summary>
 	/// Holds sixteen rows of one costume each, in the same layout as the character table.
 	/// </summary>
 	private List<BMXCharacterAssetData[]> m_GliderAssetData;

    /// <summary>
    /// The tables are built as soon as the component wakes, so the getters work from other
    /// components' Start onward. A call from another component's Awake may run before this one and
    /// hit null lists.
    /// </summary>
    private void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// Calls Unload on every costume of every character row. The rows stay in the list, so
    /// GetCharacter returns the same objects afterwards. Throws if Initialize has not run, because
    /// the list is then null.
    /// </summary>
    public void ClearCharacters()
    {
        for (int iCharSet = 0; iCharSet < m_CharacterAssetData.Count; iCharSet++)
        {
            for (int iCostume = 0; iCostume < m_CharacterAssetData[iCharSet].Length; iCostume++)
            {
                m_CharacterAssetData[iCharSet][iCostume].Unload();
            } 
        }
    }

    /// <summary>
    /// Walks the bike table the same way ClearCharacters walks the character table.
    /// </summary>
    public void ClearBikes()
    {
        for (int iBikeSet = 0; iBikeSet < m_BikeAssetData.Count; iBikeSet++)
        {
            for (int iCostume = 0; iCostume < m_BikeAssetData[iBikeSet].Length; iCostume++)
            {
                m_BikeAssetData[iBikeSet][iCostume].Unload();
            } 
        }
    }

    /// <summary>
    /// Walks all sixteen glider rows the same way.
    /// </summary>
    public void ClearGliders()
    {
        for (int iGliderSet = 0; iGliderSet < m_GliderAssetData.Count; iGliderSet++)
        {
            for (int iCostume = 0; iCostume < m_GliderAssetData[iGliderSet].Length; iCostume++)
            {
                m_GliderAssetData[iGliderSet][iCostume].Unload();
            } 
        }
    }

    /// <summary>
    /// Unloads entries in character, bike, glider order. Nothing is removed, so the tables can be
    /// used again without rebuilding.
    /// </summary>
    public void DestroyAll()
    {
        ClearCharacters();
        ClearBikes();
        ClearGliders();
    }

	/// <summary>
	/// Only checks that pos is below the row count. Position 6 or higher returns null, but a
	/// negative pos or any costume other than 0 throws, since each row holds one entry. Example:
	/// GetCharacter(2, 0) returns the third row's entry; GetCharacter(2, 1) throws
	/// IndexOutOfRangeException.
	/// </summary>
	public BMXCharacterAssetData GetCharacter(int pos, int costume)
	{
		if (m_CharacterAssetData.Count > pos)
		{
			return m_CharacterAssetData[pos][costume];
		}

		return null;
	}

    /// <summary>
    /// Returns 1 for positions 0 to 5 and 0 for any position at or past the end, so callers can
    /// loop costumes up to this count. A negative pos still throws.
    /// </summary>
    public int GetCharacterCostumeCount(int pos)
    {
        if (m_CharacterAssetData.Count > pos)
        {
            return m_CharacterAssetData[pos].Length;
        }

        return 0;
    }

	/// <summary>
	/// Applies the same bounds rule as GetCharacter to the six bike rows.
	/// </summary>
	public BMXCharacterAssetData GetBike(int pos, int costume)
	{
		if (m_BikeAssetData.Count > pos)
		{
			return m_BikeAssetData[pos][costume];
		}
		
		return null;
	}

	/// <summary>
	/// Applies the same bounds rule to the sixteen glider rows; pos 16 and above returns null.
	/// </summary>
	public BMXCharacterAssetData GetGlider(int pos, int costume)
	{
		if (m_GliderAssetData.Count > pos)
		{
			return m_GliderAssetData[pos][costume];
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Instance is set before the guard, so a repeat call points Instance at this component without
	/// rebuilding the tables.
	/// </summary>
	private void Initialize()
	{
		Instance = this;
		
		// All three lists are created together below, so a non-null character list means every
		// table already exists.
		if (m_CharacterAssetData != null)
		{
			return;
		}

		
		m_CharacterAssetData = new List<BMXCharacterAssetData[]>();
		m_BikeAssetData = new List<BMXCharacterAssetData[]>();
		m_GliderAssetData = new List<BMXCharacterAssetData[]>();
		
		
		// Each Insert uses an index equal to the current count, which makes it an append. An index
		// past the count throws ArgumentOutOfRangeException. Reusing a smaller index shifts later
		// rows up by one, which changes every position callers pass to GetCharacter.
		m_CharacterAssetData.Insert(
			0,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					// Path is the only field set; nothing here loads the asset.
					Path = BMXBikeCharacterPrefabPaths.BMX_BOY,
				},
			});

		m_CharacterAssetData.Insert(
			1,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.ERIC,
				},
			});

		m_CharacterAssetData.Insert(
			2,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.TRENDY_BOY,
				},
			});

		m_CharacterAssetData.Insert(
			3,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_CHAR,
				},
			});

		m_CharacterAssetData.Insert(
			4,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.KATNISS,
				},
			});

		m_CharacterAssetData.Insert(
			5,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_2_CHAR,
				},
			});
		
		// Bike rows 0 to 5 take the board constants in this insertion order, which differs from
		// their declaration order.
		m_BikeAssetData.Insert(
			0,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.GRAFFITI_BOARD,
				},
			});
		m_BikeAssetData.Insert(
			1,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.FLAME_BOARD,
				},
			});
		m_BikeAssetData.Insert(
			2,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.CAT_BOARD,
				},
			});
		m_BikeAssetData.Insert(
			3,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.JELLYFISH_BOARD,
				},
			});
		m_BikeAssetData.Insert(
			4,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.SKULL_BOARD,
				},
			});
        m_BikeAssetData.Insert(
            5,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.RAINBOW_BOARD,
                },
            });
		
		
		// Glider rows 0 to 15 follow this insertion order. A new glider goes at index 16, the next
		// count, so earlier positions stay stable.
		m_GliderAssetData.Insert(
			0,
			new BMXCharacterAssetData[]
			{
				new BMXCharacterAssetData ()
				{
					Path = BMXBikeCharacterPrefabPaths.BMX_BOY_GLIDER,
				},
			});
        m_GliderAssetData.Insert(
            1,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_ERIC_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            2,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            3,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_NINJA_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            4,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_CHEETAH_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            5,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_DAREDEVIL_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            6,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_HIPSTER_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            7,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_ROBOT_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            8,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_KATNISS_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            9,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_MONKEY_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            10,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_ERICA_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            11,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_COREY_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            12,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_WRESTLER_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            13,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_BABYMETAL_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            14,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_FOOTBALLER_GLIDER,
                },
            });
        m_GliderAssetData.Insert(
            15,
            new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData ()
                {
                    Path = BMXBikeCharacterPrefabPaths.BMX_SANTA_GLIDER,
                },
            });
    }
}
