/*
 * Turns one JSON text into every config table and the lookups over them: Load deserializes the row
 * lists, builds one dictionary per key column, and fills each TowerUpgrade row's MLevels from its
 * numbered MLevel columns. Instance runs Load once on the package file found by PackageLoader and
 * keeps the result for every later read. Each getter reads only its dictionary, so rows added to a
 * list after Load are not found by key. Duplicate keys are reported through TableLogger during
 * Load, which is why its targets must be in place before the first Instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using DrareRia.Package;
using Newtonsoft.Json;

namespace table
{
    /// <summary>
    /// All config tables, tabtoy style: one list per table as loaded from table/Config.json, one
    /// index per key, and a getter per index that gives the passed default for a missing key.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Relative to StreamingAssets; PackageLoader.ResolvePath joins it with that folder before
        /// the file is read.
        /// </summary>
        public const string ConfigFile = "table/Config.json";

        /// <summary>
        /// Reports what goes wrong while loading; attach targets before the first Instance.
        /// </summary>
        public static tabtoy.Logger TableLogger = new tabtoy.Logger();

        /// <summary>
        /// Null until the first Instance read that succeeds; nothing resets it, so every later read
        /// gets the same tables.
        /// </summary>
        private static Config instance;

        /// <summary>
        /// The tables of the shipped package, loaded on first use.
        /// </summary>
        public static Config Instance
        {
            get
            {
                if (instance == null)
                {
                    // A missing file makes ResolvePath log and return null, and File.ReadAllText
                    // throws ArgumentNullException for null, so instance stays null and the next
                    // read tries again.
                    instance = Load(File.ReadAllText(PackageLoader.ResolvePath(ConfigFile)));
                }
                return instance;
            }
        }

        /// <summary>
        /// Filled by JsonConvert from the JSON property of the same name; a table absent from the
        /// text keeps the empty list made here.
        /// </summary>
        public List<TowerDefine> Tower = new List<TowerDefine>();
        public List<TowerUpgradeDefine> TowerUpgrade = new List<TowerUpgradeDefine>();
        public List<TowerAdditionLevelDefine> TowerAdditionLevel = new List<TowerAdditionLevelDefine>();
        public List<TowerAdditionAllDefine> TowerAdditionAll = new List<TowerAdditionAllDefine>();
        public List<SkillDefine> Skill = new List<SkillDefine>();
        public List<ModelDefine> Model = new List<ModelDefine>();
        public List<MonsterDefine> Monster = new List<MonsterDefine>();
        public List<LevelWorldDefine> LevelWorld = new List<LevelWorldDefine>();
        public List<LevelWorldMapDefine> LevelWorldMap = new List<LevelWorldMapDefine>();
        public List<EnemyGroupDefine> EnemyGroup = new List<EnemyGroupDefine>();
        public List<BulletDefine> Bullet = new List<BulletDefine>();
        public List<BuffDefine> Buff = new List<BuffDefine>();
        public List<EffectDefine> Effect = new List<EffectDefine>();
        public List<RuneDefine> Rune = new List<RuneDefine>();
        public List<TechDefine> Tech = new List<TechDefine>();
        public List<CommonDefine> Common = new List<CommonDefine>();
        public List<ModularUnlockDefine> ModularUnlock = new List<ModularUnlockDefine>();

        /// <summary>
        /// Set only by Load; Json.NET skips private fields by default, so a Config built any other
        /// way has null indexes and its getters throw.
        /// </summary>
        private Dictionary<int, TowerDefine> towerByType;
        private Dictionary<int, TowerUpgradeDefine> towerUpgradeByLevel;
        private Dictionary<int, TowerAdditionAllDefine> towerAdditionAllById;
        private Dictionary<int, SkillDefine> skillById;
        private Dictionary<string, ModelDefine> modelByModel;
        private Dictionary<int, MonsterDefine> monsterById;
        private Dictionary<int, LevelWorldDefine> levelWorldById;
        private Dictionary<int, LevelWorldMapDefine> levelWorldMapById;
        private Dictionary<int, EnemyGroupDefine> enemyGroupById;
        private Dictionary<int, BulletDefine> bulletById;
        private Dictionary<int, BuffDefine> buffById;
        private Dictionary<int, EffectDefine> effectById;
        private Dictionary<int, RuneDefine> runeById;
        private Dictionary<int, TechDefine> techByType;
        private Dictionary<UnlockType, ModularUnlockDefine> modularUnlockByUnlockType;

        /// <summary>
        /// Reads the tables from JSON text (an object with one array of rows per table) and builds
        /// the indexes. A key that two rows share is logged and the first row keeps it.
        /// </summary>
        public static Config Load(string json)
        {
            var config = JsonConvert.DeserializeObject<Config>(json);
            // The first argument labels the indexed column in the duplicate-key lines that Index
            // logs.
            config.towerByType = Index("Tower.Type", config.Tower, r => r.Type);
            config.towerUpgradeByLevel = Index("TowerUpgrade.Level", config.TowerUpgrade, r => r.Level);
            config.towerAdditionAllById = Index("TowerAdditionAll.Id", config.TowerAdditionAll, r => r.Id);
            config.skillById = Index("Skill.Id", config.Skill, r => r.Id);
            config.modelByModel = Index("Model.Model", config.Model, r => r.Model);
            config.monsterById = Index("Monster.Id", config.Monster, r => r.Id);
            config.levelWorldById = Index("LevelWorld.Id", config.LevelWorld, r => r.Id);
            config.levelWorldMapById = Index("LevelWorldMap.Id", config.LevelWorldMap, r => r.Id);
            config.enemyGroupById = Index("EnemyGroup.Id", config.EnemyGroup, r => r.Id);
            config.bulletById = Index("Bullet.Id", config.Bullet, r => r.Id);
            config.buffById = Index("Buff.Id", config.Buff, r => r.Id);
            config.effectById = Index("Effect.Id", config.Effect, r => r.Id);
            config.runeById = Index("Rune.Id", config.Rune, r => r.Id);
            config.techByType = Index("Tech.Type", config.Tech, r => r.Type);
            config.modularUnlockByUnlockType = Index("ModularUnlock.UnlockType", config.ModularUnlock, r => r.UnlockType);

            // MLevels takes the MLevelN columns in order from MLevel1, up to the first empty or
            // missing one; each must hold a number.
            foreach (var row in config.TowerUpgrade)
            {
                // No upper bound: the loop stops only at the first MLevelN field that
                // TowerUpgradeDefine lacks or that holds null or an empty string; e.g. MLevel1
                // "100", MLevel2 "250", MLevel3 "" gives MLevels [100, 250], and any later column
                // is ignored.
                for (var n = 1; ; n++)
                {
                    // The field is found by reflection on its public name, and the cast below
                    // throws InvalidCastException if that field holds something other than a
                    // string.
                    var column = typeof(TowerUpgradeDefine).GetField("MLevel" + n);
                    var text = column == null ? "" : (string)column.GetValue(row);
                    if (string.IsNullOrEmpty(text))
                    {
                        break;
                    }
                    // No format provider is passed, so separators follow the current culture; text
                    // it cannot read throws FormatException, which ends Load with no Config
                    // returned.
                    row.MLevels.Add(BigInteger.Parse(text, NumberStyles.Any));
                }
            }
            return config;
        }

        private static Dictionary<TKey, T> Index<TKey, T>(string name, List<T> rows, Func<T, TKey> key)
        {
            var index = new Dictionary<TKey, T>();
            foreach (var row in rows)
            {
                // TryAdd keeps the first row and rejects later ones, so each extra row logs one
                // line: three rows with Id 5 give two lines and the index holds the first; a null
                // key, possible only for Model, throws instead.
                if (!index.TryAdd(key(row), row))
                {
                    TableLogger.ErrorLine("{0}: duplicate key {1}", name, key(row));
                }
            }
            return index;
        }

        private static T Get<TKey, T>(Dictionary<TKey, T> index, TKey key, T def)
        {
            T row;
            // The fallback is returned as passed and never stored, so a shared default row or null
            // can be used freely.
            return index.TryGetValue(key, out row) ? row : def;
        }

        /// <summary>
        /// The tower types whose UpgradeType is the given one, in table order.
        /// </summary>
        public List<int> GetTowerTypeList(int upgradeType)
        {
            // Scans the whole list on each call rather than an index; an upgradeType no tower has
            // gives an empty list.
            return Tower.Where(t => t.UpgradeType == upgradeType).Select(t => t.Type).ToList();
        }

        /// <summary>
        /// def defaults to null, so a missing Type gives null unless a fallback row is passed;
        /// every getter below works the same way on its own index.
        /// </summary>
        public TowerDefine GetTowerByType(int Type, TowerDefine def = default)
        {
            return Get(towerByType, Type, def);
        }

        public TowerUpgradeDefine GetTowerUpgradeByLevel(int Level, TowerUpgradeDefine def = default)
        {
            return Get(towerUpgradeByLevel, Level, def);
        }

        public TowerAdditionAllDefine GetTowerAdditionAllById(int Id, TowerAdditionAllDefine def = default)
        {
            return Get(towerAdditionAllById, Id, def);
        }

        public SkillDefine GetSkillById(int Id, SkillDefine def = default)
        {
            return Get(skillById, Id, def);
        }

        public ModelDefine GetModelByModel(string Model, ModelDefine def = default)
        {
            return Get(modelByModel, Model, def);
        }

        public MonsterDefine GetMonsterById(int Id, MonsterDefine def = default)
        {
            return Get(monsterById, Id, def);
        }

        public LevelWorldDefine GetLevelWorldById(int Id, LevelWorldDefine def = default)
        {
            return Get(levelWorldById, Id, def);
        }

        public LevelWorldMapDefine GetLevelWorldMapById(int Id, LevelWorldMapDefine def = default)
        {
            return Get(levelWorldMapById, Id, def);
        }

        public EnemyGroupDefine GetEnemyGroupById(int Id, EnemyGroupDefine def = default)
        {
            return Get(enemyGroupById, Id, def);
        }

        public BulletDefine GetBulletById(int Id, BulletDefine def = default)
        {
            return Get(bulletById, Id, def);
        }

        public BuffDefine GetBuffById(int Id, BuffDefine def = default)
        {
            return Get(buffById, Id, def);
        }

        public EffectDefine GetEffectById(int Id, EffectDefine def = default)
        {
            return Get(effectById, Id, def);
        }

        public RuneDefine GetRuneById(int Id, RuneDefine def = default)
        {
            return Get(runeById, Id, def);
        }

        public TechDefine GetTechByType(int Type, TechDefine def = default)
        {
            return Get(techByType, Type, def);
        }

        /// <summary>
        /// Enum keys match by value, so an UnlockType number with no row, including one outside the
        /// enum's names, gives def.
        /// </summary>
        public ModularUnlockDefine GetModularUnlockByUnlockType(UnlockType UnlockType, ModularUnlockDefine def = default)
        {
            return Get(modularUnlockByUnlockType, UnlockType, def);
        }
    }
}
