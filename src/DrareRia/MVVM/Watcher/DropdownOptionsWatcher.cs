/*
 * Replaces the dropdown's options with the strings of a Lua array table, in order; a null table
 * leaves the options empty.
 */
using UnityEngine;
using XLua;
using UnityEngine.UI;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Dropdown))]
    public class DropdownOptionsWatcher : ComponentWatcher<Dropdown>, INotifyModelChanged<LuaTable>
    {
        public void OnModelChanged(LuaTable value)
        {
            Target.options.Clear();

            if (value == null) return;

            value.IPairs<string>((index, option) => Target.options.Add(new Dropdown.OptionData(option)));
        }
    }
}
