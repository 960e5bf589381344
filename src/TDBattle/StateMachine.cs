/*
 * Builds a finite state machine from an enum type: for each enum value it creates an instance of
 * the class "TDBattle.<value>State" from the Assembly-CSharp assembly, hands it the machine and
 * the init args, and indexes it both by the value's int and by instance. A transition calls OnExit
 * on the old state and OnEnter on the new one, records the previous state and raises
 * OnStateChanged; the public ChangeState first lets the target veto through TryEnter. Named
 * triggers added by Configure map a set of source states to one target and are run with Fire.
 * Update forwards to the current state's OnUpdate, optionally throttled per state. While Pause is
 * set, transitions and updates are skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TDBattle
{
    public class StateMachine : IDisposable
    {
        /// <summary>
        /// Loaded on the first Create and then shared by every machine.
        /// </summary>
        static System.Reflection.Assembly assembly;

        /// <summary>
        /// Kept in step with classStateMap: Create adds each value/instance pair to both, so
        /// lookups work in either direction.
        /// </summary>
        private Dictionary<int, IState> stateClassMap = new Dictionary<int, IState>();
        private Dictionary<IState, int> classStateMap = new Dictionary<IState, int>();
        /// <summary>
        /// Trigger name to the states it may fire from and the single state it leads to.
        /// </summary>
        public Dictionary<string, TriggerState> triggerMap;
        /// <summary>
        /// Keyed by state int; states with no entry get OnUpdate on every Update call.
        /// </summary>
        private Dictionary<int, UpdateRate> updateRateMap;
        private IState currentState;
        public bool Pause;

        public class Trigger
        {
            public string name;
            public object from;
            public object to;
        }

        public class TriggerState
        {
            public List<int> fromStates;
            public int toState;
        }

        public class UpdateRate
        {
            public int state;
            public float time;
            public float nowTime;
        }

        public event Action<int> OnStateChanged;

        public IState CurrentClassState { get { return currentState; } }
        /// <summary>
        /// The lookup fails before any state has been entered, since currentState is still null.
        /// </summary>
        public int CurrentState { get { return classStateMap[currentState]; } }
        /// <summary>
        /// The object is unboxed to int, so callers pass an int-backed enum value or an int.
        /// </summary>
        public IState GetState(object state) { return stateClassMap[(int)state]; }
        public T GetState<T>(object state) where T : IState { return stateClassMap[(int)state] as T; }
        public IState PrevState { get; private set; }

        public static StateMachine CreateWithInitState(Type type, object startState, params object[] args)
        {
            var fsm = Create(type, args);

            fsm.ChangeState(startState);

            return fsm;
        }

        public static StateMachine Create(Type type, params object[] args)
        {
            if (assembly == null)
                assembly = System.Reflection.Assembly.Load("Assembly-CSharp");

            var fsm = new StateMachine();

            // Each value's name forms the class name, e.g. a value Idle resolves to
            // TDBattle.IdleState.
            foreach (var value in Enum.GetValues(type))
            {
                var stateTypeName = string.Format("TDBattle.{0}State", value);
                // If the class exists but does not implement IState, the as-cast yields null and
                // the check below throws with the class name.
                IState state = Activator.CreateInstance(assembly.GetType(stateTypeName)) as IState;

                if (state == null)
                {
                    throw new KeyNotFoundException(stateTypeName);
                }

                state.fsm = fsm;
                // Every state receives the same args, and OnInit runs before the state is
                // registered in the maps.
                state.OnInit(args);

                // Dictionary.Add throws if two enum members share the same int value.
                fsm.stateClassMap.Add((int)value, state);
                fsm.classStateMap.Add(state, (int)value);
            }

            return fsm;
        }

        public void ForceChangeState(object state, params object[] args)
        {
            ChangeState(state, true, args);
        }

        public bool ChangeState(object state, params object[] args)
        {
            // TryEnter on the target decides; a refusal returns false and leaves the current state
            // untouched.
            if (stateClassMap[(int)state].TryEnter(args))
            {
                ChangeState(state, false, args);
                return true;
            }

            return false;
        }

        void ChangeState(object state, bool force = false, params object[] args)
        {
            if (Pause)
                return;

            if (!stateClassMap.ContainsKey((int)state))
                throw new Exception("no state with name " + state.ToString());

            var newState = stateClassMap[(int)state];

            // Re-entering the current state is ignored unless forced; a forced re-entry runs
            // OnExit and then OnEnter on the same object, and PrevState becomes that same state.
            if (newState == currentState && !force)
                return;

            // PrevState is null after the first transition, because nothing was current before it.
            PrevState = currentState;

            if (currentState != null)
                currentState.OnExit();

            currentState = newState;
            currentState.OnEnter(args);

            DispatchStateChanged((int)state);
        }


        public void Update()
        {
            if (Pause)
                return;

            // Needs a state to have been entered first.
            int state = classStateMap[currentState];
            if (updateRateMap != null && updateRateMap.ContainsKey(state))
            {
                var updateRate = updateRateMap[state];
                // Accumulates one fixed frame per call. For example, if FrameLen were 0.25 and
                // time 0.5, OnUpdate would run on every second call. The counter then resets to 0,
                // so any overshoot is dropped.
                updateRate.nowTime += BattleDefine.FrameLen;

                if (updateRate.nowTime < updateRate.time)
                    return;
                else
                    updateRate.nowTime = 0;
            }

            currentState.OnUpdate();
        }

        /// <summary>
        /// Merges into an existing map: a name listed with several from states collects all of
        /// them, duplicate sources are added once, and the last entry's to state wins.
        /// </summary>
        public void Configure(Trigger[] triggers)
        {
            if (triggerMap == null)
                triggerMap = new Dictionary<string, TriggerState>();

            foreach (var item in triggers)
            {
                TriggerState triggerState;
                if (!triggerMap.TryGetValue(item.name, out triggerState))
                {
                    triggerState = new TriggerState();
                    triggerState.fromStates = new List<int>();
                    triggerMap.Add(item.name, triggerState);
                }
                if (!triggerState.fromStates.Contains((int)item.from))
                    triggerState.fromStates.Add((int)item.from);
                triggerState.toState = (int)item.to;
            }
        }

        /// <summary>
        /// Add throws for a state that is already configured, also across separate calls.
        /// </summary>
        public void Configure(UpdateRate[] updateRates)
        {
            if (updateRateMap == null)
                updateRateMap = new Dictionary<int, UpdateRate>();

            foreach (var item in updateRates)
            {
                updateRateMap.Add(item.state, item);
            }
        }

        /// <summary>
        /// An unknown name, or a current state that is not among the trigger's sources, is ignored
        /// without error. Otherwise the transition goes through the TryEnter-checked ChangeState.
        /// </summary>
        public void Fire(string triggerName, params object[] args)
        {
            if (triggerMap == null)
                return;

            if (!triggerMap.ContainsKey(triggerName))
                return;
            
            var triggerState = triggerMap[triggerName];
            var curState = classStateMap[currentState];
            if (!triggerState.fromStates.Contains(curState))
                return;

            ChangeState(triggerState.toState, args);
        }
            
        /// <summary>
        /// Only exits the current state, so a state must have been entered.
        /// </summary>
        public void Dispose()
        {
            currentState.OnExit();
        }

        /// <summary>
        /// The int passed on is the state's enum value, as cast in ChangeState.
        /// </summary>
        public void DispatchStateChanged(int state)
        {
            if (OnStateChanged != null)
            {
                OnStateChanged(state);
            }
        }

    }
}
