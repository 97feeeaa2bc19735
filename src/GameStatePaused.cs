using ByTheTale.StateMachine;

/// <summary>
/// GameManager's paused state, left by Resume.
/// </summary>
public class GameStatePaused : State
{
}
