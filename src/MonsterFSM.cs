/// <summary>
/// Drives a monster through eight states, each added as a component on the monster's object and
/// registered under its STATE_NAME. change ignores names it does not know. Otherwise it runs exit
/// on the current state and disables it, then enables the new state. It sets the new state's
/// this_fsm back-reference before calling enter, so enter can already reach this machine. pause and
/// resume only disable and re-enable the current state component, and leave which state is current
/// unchanged. findState returns a registered state by name.
/// </summary>
public class MonsterFSM : FSM
{
    public MonsterControl cntl;
    public bool hasAi = true;
    public MonsterFSM(MonsterControl cntl):base()
    {
        this.cntl=cntl;
        states.Add(MonsterFSMStandState.STATE_NAME, cntl.gameObject.AddComponent<MonsterFSMStandState>());
        states.Add(MonsterFSMWalkState.STATE_NAME, cntl.gameObject.AddComponent<MonsterFSMWalkState>());
        states.Add(MonsterFSMAttackState.STATE_NAME, cntl.gameObject.AddComponent<MonsterFSMAttackState>());
        states.Add(MonsterFSMDeadState.STATE_NAME, cntl.gameObject.AddComponent<MonsterFSMDeadState>());
        states.Add(MonsterFSMWaitState.STATE_NAME, cntl.gameObject.AddComponent<MonsterFSMWaitState>());
        states.Add(MonsterFSMHurtBackState.STATE_NAME, cntl.gameObject.AddComponent<MonsterFSMHurtBackState>());
        states.Add(MonsterFSMFloatState.STATE_NAME, cntl.gameObject.AddComponent<MonsterFSMFloatState>());
        states.Add(MonsterFSMFallState.STATE_NAME, cntl.gameObject.AddComponent<MonsterFSMFallState>());
    }
    public override void change(string name)
    {
        if (states.ContainsKey(name))
        {
            
            if (currentState!=null)
            {
                currentState.exit(this);
                currentState.enabled = false;
            }
            currentState = states[name];
            currentState.enabled = true;
            ((MonsterFSMState)currentState).this_fsm = this;
            currentState.enter(this);
        }
    }
    public FSMState findState(string name)
    {
        return states[name];
    }
    public void pause()
    {
        currentState.enabled = false;
    }
    public void resume()
    {
        currentState.enabled = true;
    }
    
}
