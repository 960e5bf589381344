/*
 * Feeds format arguments to the Localize component: an int or string becomes a single argument,
 * and a Lua array table supplies one argument per element in order. A null table is ignored,
 * keeping the previous args.
 */
using System.Collections.Generic;
using DrareRia.Locale;
using UnityEngine;
using XLua;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Localize))]
    public class LocalizeArgsWatcher : ComponentWatcher<Localize>, INotifyModelChanged<int>, INotifyModelChanged<string>, INotifyModelChanged<LuaTable>
    {
        public void OnModelChanged(int value)
        {
            Target.Args = new string[] { value.ToString() };
        }

        public void OnModelChanged(string value)
        {
            Target.Args = new string[] { value };
        }

        public void OnModelChanged(LuaTable value)
        {
            if (value == null) return;

            var args = new List<string>();
            value.IPairs<string>((index, arg) => args.Add(arg));
            Target.Args = args.ToArray();
        }
    }
}
