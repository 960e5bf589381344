/*
 * Table row for one skill whose Cfg names a JSON config file. Reading either property checks the
 * file extension first (.abi for active, .pbi for passive). On the first read it loads and
 * deserializes the file into the matching config type, then binds the config's Variable fields to
 * its blackboard through a field tree built once per type. Both properties share one cached config
 * per row.
 */
using System.IO;
using DrareRia.Package;
using Newtonsoft.Json;
using TDBattle;

namespace table
{
    public class SkillDefine
    {
        public int Id;

        public string Name = "";

        public string Icon = "";

        public string Cfg = "";

        public int Level;

        public string Sfx = "";

        /// <summary>
        /// Cache for both properties; a given Cfg can pass only one extension check, so only one
        /// kind is ever stored.
        /// </summary>
        private SpellCfg spellCfg;

        /// <summary>
        /// Built once per config type and shared by every row.
        /// </summary>
        private static Util.FieldInfoTree activeSkillFieldInfoTree;
        private static Util.FieldInfoTree passiveSkillFieldInfoTree;

        public ActiveSkillCfg ActiveSkillCfg
        {
            get
            {
                //check extension name
                if (Path.GetExtension(Cfg) != ".abi")
                {
                    UnityEngine.Debug.LogError("cfg extension is wrong" + Cfg);
                    return null;
                }

                if (spellCfg == null)
                {
                    // The path is resolved through PackageLoader and the file is read once per
                    // row.
                    var txt = File.ReadAllText(PackageLoader.ResolvePath(Cfg));
                    spellCfg = JsonConvert.DeserializeObject<ActiveSkillCfg>(txt);
                    if (activeSkillFieldInfoTree == null)
                    {
                        activeSkillFieldInfoTree =
                            TDBattle.Util.CacheType(typeof(ActiveSkillCfg), typeof(Variable));
                    }

                    // Variables are bound right after loading, so the cached config is returned
                    // already bound.
                    Util.SetVariableBlackboard(spellCfg, activeSkillFieldInfoTree, spellCfg.blackboard);
                }

                return spellCfg as ActiveSkillCfg;
            }
        }

        public PassiveSkillCfg PassiveSkillCfg
        {
            get
            {
                //check extension name
                if (Path.GetExtension(Cfg) != ".pbi")
                {
                    UnityEngine.Debug.LogError("cfg extension is wrong" + Cfg);
                    return null;
                }

                if (spellCfg == null)
                {
                    var txt = File.ReadAllText(PackageLoader.ResolvePath(Cfg));
                    spellCfg = JsonConvert.DeserializeObject<PassiveSkillCfg>(txt);
                    if (passiveSkillFieldInfoTree == null)
                    {
                        passiveSkillFieldInfoTree =
                            TDBattle.Util.CacheType(typeof(PassiveSkillCfg), typeof(Variable));
                    }

                    Util.SetVariableBlackboard(spellCfg, passiveSkillFieldInfoTree, spellCfg.blackboard);
                }

                return spellCfg as PassiveSkillCfg;
            }
        }
    }
}
