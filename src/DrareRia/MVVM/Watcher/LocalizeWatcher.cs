/*
 * Sets the Localize key from a string, or from a Lua array table whose first element is the key
 * and the rest format arguments.
 */
using System.Collections.Generic;
using DrareRia.Locale;
using UnityEngine;
using XLua;
using System;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Localize))]
    public class LocalizeWatcher : ComponentWatcher<Localize>, INotifyModelChanged<string>, INotifyModelChanged<LuaTable>
    {
        public void OnModelChanged(string value)
        {
            Target.Key = value;
        }

        public void OnModelChanged(LuaTable value)
        {
            if (value == null) return;

            var buff = new List<string>();
            value.IPairs<string>((index, val) => buff.Add(val));
            var count = buff.Count;
            if (count == 0) return;
            if (count == 1)
            {
                Target.Key = buff[0];
                return;
            }
            // Example: {"score", "3", "5"} gives key score with args ["3", "5"]; an empty or null
            // table changes nothing, and one element keeps the current Args.
            var args = new string[count - 1];
            Array.Copy(buff.ToArray(), 1, args, 0, args.Length);
            Target.Format(buff[0], args);
        }
    }
}
