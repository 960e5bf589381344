/*
 * Table row for a task: its type, finish and stack counts, a description, and a list of award
 * integers.
 */
using System;
using System.Collections.Generic;

namespace table
{
    public class TaskDefine
    {
        public int Type;

        public int FinishCount;

        public int StackCount;

        public string Desc = "";

        public List<int> Award = new List<int>();
    }
}
