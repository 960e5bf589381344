/*
 * Base for states run by a StateMachine: every hook does nothing unless overridden, and TryEnter
 * allows entry.
 */
using UnityEngine;

namespace TDBattle
{
public abstract class IState {
    public StateMachine fsm;
    public virtual void OnInit(params object[] args){}
    public virtual void OnEnter(params object[] args){}
    public virtual void OnExit(){}
    public virtual void OnUpdate(){}
    public virtual bool TryEnter(params object[] args) { return true; }
}
}
