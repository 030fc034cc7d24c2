/*
 * Defines the serializable shapes for map, enemy and player point data, and gives them one static
 * access point. MapData groups lists of player points, characters, enemy start points, paths,
 * split points, enemy points and path links. DataController keeps one static MapData plus two
 * tables that are loaded from Resources through JsonBuilder the first time they are read: enemy
 * stats and player point parameters. CreateEnemy looks up a named enemy's stats, spawns the shared
 * base enemy prefab at a position and passes those stats and an optional path to Init. GetParams
 * looks up a parameter set by name. Because the fields are static, every caller shares the same
 * data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Outback.TestGamePlay 
{
    /// <summary>
    /// Every list field starts null. A MapData made by the getter or by GetCurrentMapData holds no
    /// lists, so callers must create each list before adding to it.
    /// </summary>
    [System.Serializable]
    public class MapData
    {
        public List<PlayerPointData> PlayerPoints;
        public List<CharacterData> CharactersData;
        public List<EnemiesStartPointData> EnemiesStartPoints;
        public List<PathData> Paths;
        public List<EnemySplitPointData> EnemySplitPoints;
        public List<EnemyPointData> EnemyPoints;
        public List<PathFindData> PathFind;
    }

    [System.Serializable]
    public class PlayerPointData
    {
        public Vector3 Position;
        public string ParamsName;

        public PlayerPointData(Vector3 position, string paramsName)
        {
            Position = position;
            ParamsName = paramsName;
        }
    }

    [System.Serializable]
    public class EnemiesStartPointData
    {
        public Vector3 Position;
        public List<EnemyParam> Enemies;
        public int SequenceIndex;

        public EnemiesStartPointData(Vector3 position, List<EnemyParam> enemies, int sequenceIndex)
        {
            Position = position;
            Enemies = enemies;
            SequenceIndex = sequenceIndex;
        }
    }

    [System.Serializable]
    public class PathData
    {
        public string Name;
        public Vector3[] Waypoints;
        public Color Color1;
        public Color Color2;

        public PathData(string name, Vector3[] waypoints, Color color1, Color color2)
        {
            Name = name;
            Waypoints = waypoints;
            Color1 = color1;
            Color2 = color2;
        }
    }

    [System.Serializable]
    public class CharacterData
    {
        public string Name;
        public Vector3 Position;

        public CharacterData(string name, Vector3 position)
        {
            Name = name;
            Position = position;
        }
    }

    [System.Serializable]
    public class EnemySplitPointData
    {
        public Vector3 Position;
        public bool IsRandom;

        public EnemySplitPointData(Vector3 position, bool isRandom)
        {
            Position = position;
            IsRandom = isRandom;
        }
    }

    [System.Serializable]
    public class EnemyPointData
    {
        public Vector3 Position;

        public EnemyPointData(Vector3 position)
        {
            Position = position;
        }
    }

    [System.Serializable]
    public class PathFindData
    {
        public string FromPathName;
        public string ToPathName;
        public string PathName;

        public PathFindData(string fromPathName, string toPathName, string pathName)
        {
            FromPathName = fromPathName;
            ToPathName = toPathName;
            PathName = pathName;
        }
    }

    
    public class DataController : MonoBehaviour
    {
        /// <summary>
        /// Static, so one map instance is shared by all DataController components and by static
        /// callers, and it persists across scene loads.
        /// </summary>
        private static MapData mapData;
        private static EnemyEditorData enemyEditorData;
        private static PlayerPointParamsData paramsData;

        /// <summary>
        /// Read from the "PlayerPointParamsData" resource on first access and cached. While the
        /// field stays set it is never reloaded.
        /// </summary>
        private static PlayerPointParamsData ParamsData
        {
            get
            {
                if(paramsData == null)
                {
                    paramsData = JsonBuilder.LoadDataFromResources<PlayerPointParamsData>(paramsData, "PlayerPointParamsData");
                }
                return paramsData;
            }
        }

        /// <summary>
        /// The getter never returns null: a missing instance is replaced by an empty MapData whose
        /// lists are still null. Assigning null is allowed, and the next read then creates a fresh
        /// empty one.
        /// </summary>
        public static MapData MapData
        {
            get
            {
                if(mapData == null)
                {
                    mapData = new MapData();
                }
                return mapData;
            }
            set
            {
                mapData = value;
            }
        }

        /// <summary>
        /// Loaded lazily and cached like ParamsData, but from the "EnemyEditorData" resource.
        /// CreateEnemy depends on it.
        /// </summary>
        public static EnemyEditorData EnemyEditorData
        {
            get
            {
                if (enemyEditorData == null)
                {
                    enemyEditorData = JsonBuilder.LoadDataFromResources<EnemyEditorData>(enemyEditorData, "EnemyEditorData");
                }
                return enemyEditorData;
            }
         }

        /// <summary>
        /// Generate TestEnemy with name from Resources 
        /// </summary>
        public static TestEnemy CreateEnemy(string enemyName, Vector3 pos, SWS.PathManager path = null)
        {
            // Find returns the first entry whose EnemyName matches exactly, so a later duplicate
            // name is never used. The loaded Enemies list must be non-null.
            EnemyEditor data = EnemyEditorData.Enemies.Find(x => x.EnemyName == enemyName);

            // An unknown name spawns nothing and returns null, so callers must check the result.
            if (data == null) return null;

            // Every data-driven enemy is spawned from the same Base_Enemy prefab. Each enemy
            // differs only by the EnemyEditor record and path handed to Init, and path may be
            // null.
            GameObject go = MonoBehaviour.Instantiate(Resources.Load<GameObject>("TestGamePlay/Base_Enemy"), pos, Quaternion.identity);
            TestEnemy enemy = go.GetComponent<TestEnemy>();
            enemy.Init(data, path);
            return enemy;
        }

        /// <summary>
        /// Generate enemy with NavMesh
        /// </summary>
        public static TestEnemy CreateNavMeshEnemy(string enemyName, Vector3 pos)
        {
            // Unlike CreateEnemy, the prefab here is picked by name under TestGamePlay in
            // Resources. No lookup in EnemyEditorData and no Init call happen, and a missing
            // component yields null.
            GameObject go = MonoBehaviour.Instantiate(Resources.Load<GameObject>("TestGamePlay/" + enemyName), pos, Quaternion.identity);
            return go.GetComponent<TestEnemy>();
        }

        /// <summary>
        /// Reset the map data to an empty set
        /// </summary>
        public static MapData GetCurrentMapData()
        {
            // Replaces the shared instance. Any reference to the previous MapData held elsewhere
            // is no longer what MapData returns.
            mapData = new MapData();
            return mapData;
        }

        public static PlayerPointParams GetParams(string paramsName)
        {
            // Returns the first entry with this exact Name, or null when none matches.
            return ParamsData.Params.Find(x => x.Name == paramsName);
        }
    }
}

/// <summary>
/// Top-level shape of the EnemyEditorData resource. Its list order decides which entry wins when
/// two enemies share a name.
/// </summary>
[System.Serializable]
public class EnemyEditorData
{
    public List<EnemyEditor> Enemies;
}

[System.Serializable]
public class EnemyEditor
{
    public string EnemyName;
    public float Speed;
    public float Health;
    public float Damage;
    public float Armor;
    public EnemyColor Color;
    public List<SniperCriticalPointEditor> SniperCriticalPoints;

    public EnemyEditor(string name, float speed, float health, float damage, float armor, EnemyColor color, List<SniperCriticalPointEditor> sniperCriticalPoints)
    {
        EnemyName = name;
        Speed = speed;
        Health = health;
        Damage = damage;
        Armor = armor;
        Color = color;
        SniperCriticalPoints = sniperCriticalPoints;
    }

    public EnemyEditor() { }

    /// <summary>
    /// Copies the number, string and enum fields, but SniperCriticalPoints is the same list object.
    /// Adding to the clone's list, or editing one of its points, also changes the source enemy.
    /// </summary>
    public static EnemyEditor EnemyClone(EnemyEditor enemy)
    {
        return new EnemyEditor(enemy.EnemyName, enemy.Speed, enemy.Health, enemy.Damage, enemy.Armor, enemy.Color, enemy.SniperCriticalPoints);
    }
}

[System.Serializable]
public class SniperCriticalPointEditor
{
    public Outback.Core.SniperTarget SniperTarget;
    public string Name;
    public float DamageMultiplier;
    public float AccuracyMultiplier;
    public float Armor;
    public float EnemyDamage;
    public float Speed;

    public SniperCriticalPointEditor(Outback.Core.SniperTarget sniperTarget, string name, float damageMultiplier, float accuracyMultiplier, float armor, float enemyDamage, float speed)
    {
        SniperTarget = sniperTarget;
        Name = name;
        DamageMultiplier = damageMultiplier;
        AccuracyMultiplier = accuracyMultiplier;
        Armor = armor;
        EnemyDamage = enemyDamage;
        Speed = speed;
    }

    public SniperCriticalPointEditor() { }
}

[System.Serializable]
public class PlayerPointParamsData
{
    public List<PlayerPointParams> Params;
}

[System.Serializable]
public class PlayerPointParams
{
    public string Name;
    public float Armor;
    public float Damage;
    public float Rage;
    public float Accuracy;

    public PlayerPointParams(string name, float armor, float damage, float rage, float accuracy) 
    {
        Name = name;
        Armor = armor;
        Damage = damage;
        Rage = rage;
        Accuracy = accuracy;
    }

    public PlayerPointParams() { }

    /// <summary>
    /// Every field is a number or a string, so the clone shares no mutable state with param.
    /// </summary>
    public static PlayerPointParams CloneParams(PlayerPointParams param)
    {
        return new PlayerPointParams(param.Name, param.Armor, param.Damage, param.Rage, param.Accuracy);
    }
}
