using ByTheTale.StateMachine;

/// <summary>
/// GameManager's title state: Play is accepted only here.
/// </summary>
public class GameStateTitle : State
{
}
