// Stand-in for XLua's ObjectTranslatorPool: finds the translator of a Lua state.
using System;
using System.Collections.Generic;

namespace XLua
{
    /// <summary>
    /// The translator of each open LuaEnv, found from its main state or any of its threads.
    /// </summary>
    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();

        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        public void Add(IntPtr L, ObjectTranslator translator)
        {
            lock (translators)
            {
                translators[L] = translator;
            }
        }

        /// <summary>
        /// The translator of the state L belongs to, or null.
        /// </summary>
        public ObjectTranslator Find(IntPtr L)
        {
            IntPtr main = LuaDLL.Lua.State(L).MainThread.Handle;
            lock (translators)
            {
                ObjectTranslator translator;
                return translators.TryGetValue(main, out translator) ? translator : null;
            }
        }

        public void Remove(IntPtr L)
        {
            lock (translators)
            {
                translators.Remove(L);
            }
        }
    }
}
